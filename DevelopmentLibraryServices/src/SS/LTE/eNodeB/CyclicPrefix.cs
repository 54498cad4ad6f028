/*
 * Holds the uplink and downlink cyclic prefix choice for the eNodeB PHY. Each choice is Normal or
 * Extended, and both start as Normal. Either setter marks the pair dirty. The two-argument Commit
 * routes both values through the setters before calling the parameterless Commit, so the pair is
 * always marked for sending.
 */
using System;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public partial class CyclicPrefix : BaseConfigurationStep
    {
        /// <summary>
        /// Owning PHY, kept out of serialization and so left null after deserializing.
        /// </summary>
        [NonSerialized]
        internal PHY PHYRef = null;

        public enum CyclicPrefixEnum
        {
            CyclicPrefix_Normal = 0,
            CyclicPrefix_Extended
        }

        #region Cyclic Prefix
        private CyclicPrefixEnum m_ulPrefix;
        public CyclicPrefixEnum ULCyclicPrefix
        {
            get
            {
                return m_ulPrefix;
            }
            set
            {
                m_ulPrefix = value;
                IsCyclicPrefix_Dirty = true;
            }
        }

        private CyclicPrefixEnum m_dlPrefix;
        public CyclicPrefixEnum DLCyclicPrefix
        {
            get
            {
                return m_dlPrefix;
            }
            set
            {
                m_dlPrefix = value;
                IsCyclicPrefix_Dirty = true;
            }
        }
        /// <summary>
        /// One flag covers both directions, so changing either prefix marks the pair for sending.
        /// </summary>
        private bool IsCyclicPrefix_Dirty;
       
        #endregion

        public CyclicPrefix(PHY instance)
        {
            PHYRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_ulPrefix = CyclicPrefixEnum.CyclicPrefix_Normal;
            m_dlPrefix = CyclicPrefixEnum.CyclicPrefix_Normal;

            // Starting dirty means the default Normal/Normal pair counts as pending before any
            // property is assigned.
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            IsCyclicPrefix_Dirty = DirtyBitState;
        }

        /// <summary>
        /// The downlink value comes first in the argument list, the reverse of the field order.
        /// </summary>
        public DLSResultEnum Commit(CyclicPrefixEnum DLPrefix, CyclicPrefixEnum ULPrefix)
        {
            DLCyclicPrefix = DLPrefix;
            ULCyclicPrefix = ULPrefix;
            return Commit();
        }

    }

    /// <summary>
    /// COM-visible subclass with an auto-dual interface. The base constructor has already set
    /// PHYRef and the defaults.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ConfigureCyclicPrefix : CyclicPrefix
    {
        public ConfigureCyclicPrefix(PHY instance)
            : base(instance)
        {
            PHYRef = instance;
        }
    }
}
