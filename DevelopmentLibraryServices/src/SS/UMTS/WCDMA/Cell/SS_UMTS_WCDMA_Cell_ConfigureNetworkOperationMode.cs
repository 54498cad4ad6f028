/*
 * Presents a cell's network operation mode as a configuration step that stores nothing itself. The
 * NetworkMode property reads and writes the value held by the WCDMA object's CNModeMgrRef, and
 * Commit asks that manager to send it. ConfigureNetworkOperationMode is the browsable, COM-visible
 * form of the same step.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters;

using LoggingFactory;
using AirAccessHSLib;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NetworkOperationMode : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        [Description("NetworkMode value of 0 will set to Mode 1 or Combined Attach Mode. In this mode during registration a Combined Attach (GPRS Attach & IMSI Attach) procedure can be performed. NetworkMode value of 1 will set to Mode 2 or Not Combined Attach Mode. In this mode the GS Interface is not present so the GMM attach procedure and the IMSI Attach (via Location Update) has to be performed separately.")]
        [Category("1 - General")]
        public int NetworkMode
        {
            // Reads and writes go through CellRef, so they need the cell's WCDMA object and mode
            // manager to exist.
            get { return CellRef.WCDMARef.CNModeMgrRef.NetworkMode; }
            set { CellRef.WCDMARef.CNModeMgrRef.NetworkMode = value; }
        }
        
        //constructor for instantiating parent instances
        public NetworkOperationMode(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Writes 1 straight into the shared mode manager, so creating this step resets any
            // mode already set there.
            NetworkMode = 1;
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            //no internal params
        }
        public override DLSResultEnum Commit()
        {
            DLSResultEnum ReturnResult = DLSResultEnum.DLS_ERROR;
            try
            {
                // Send command to configure Mode of Operation
                CellRef.WCDMARef.CNModeMgrRef.Commit();
                ReturnResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Any failure from the manager is rethrown wrapped, so Commit either returns
                // DLS_SUCCESS or throws.
                throw new DLSError("Error in configuring Network Mode Of Operation", e);
            }
            return ReturnResult;
        }


        /// <summary>
        /// The value is stored in the manager before Commit runs, so it stays there even if sending
        /// fails.
        /// </summary>
        public DLSResultEnum Commit(int NetworkOperationMode)
        {
            NetworkMode = NetworkOperationMode;
            return Commit();
        }

    }

    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureNetworkOperationMode : NetworkOperationMode
    {
        public ConfigureNetworkOperationMode(Cell instance)
            : base(instance)
        {
            CellRef = instance;
        }
    }
}
