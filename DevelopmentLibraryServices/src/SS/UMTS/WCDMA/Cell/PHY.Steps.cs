using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    // The PHY steps DLSUtilities.GetSys_UMTS_WCDMA_Cell_PHY_API_Object hands out. No caller sets a
    // value on them, so they hold none to send and Commit commits only their elements.

    /// <summary>The step for the cell's common physical-layer settings (PHY.Common).</summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class Common : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        public Common(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }
    }

    /// <summary>The step for the dummy HS-DSCH users of the cell (PHY.DummyHSDSCHUsers).</summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class DummyHSDSCHUsers : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        public DummyHSDSCHUsers(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }
    }

    /// <summary>The step for the enabling of the cell (PHY.EnableCell).</summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class EnableCell : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        public EnableCell(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }
    }

    /// <summary>The step for the F-DPCH gains of the cell (PHY.FDPCHGains).</summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class FDPCHGains : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        public FDPCHGains(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }
    }

    /// <summary>The step for the F-DPCH channelisation codes of the cell (PHY.FDPCHChannelizationCodes).</summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class FDPCHChannelizationCodes : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        public FDPCHChannelizationCodes(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }
    }

    /// <summary>The step for the OCNS configuration of the cell (PHY.OCNSConfiguration).</summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class OCNSConfiguration : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        public OCNSConfiguration(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }
    }

    /// <summary>The step for the power control parameters of the cell (PHY.PowerControlParams).</summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class PowerControlParams : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        public PowerControlParams(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }
    }
}
