/*
 * Action step that starts an FTP download, upload or two-way transfer of a fixed-size file through
 * the data client. Each buffer-size setter stores its value and sets a dirty flag. Invoke sends
 * only the values marked dirty to the data client and then clears their flags. FileSize selects a
 * size from FileSizes by index, and that size forms a file name such as Rand1500.bin. In
 * non-tethered mode Invoke returns success before sending anything.
 */
using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.UEUtils
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class StartFTPTransfer : BaseActionStep
    {
        [NonSerialized]
        DLSMain DLSRef = null;
        [NonSerialized]
        CDataClient DC = null;

        public enum DirectionType
        {
            Download,
            Upload,
            BiDirectional
        }

        /// <summary>
        /// Not initialized, so it starts as the first member, Download.
        /// </summary>
        private DirectionType m_Direction;

        /// <summary>
        /// Each member's position is the index into FileSizes. Both have 34 entries and must stay
        /// in the same order.
        /// </summary>
        public enum FileSizeType
        {
            e100KB,
            e200KB,
            e400KB,
            e500KB,
            e600KB,
            e800KB,
            e1MB,
            e1_5MB,
            e2MB,
            e2_5MB,
            e3MB,
            e5MB,
            e7_5MB,
            e10MB,
            e15MB,
            e20MB,
            e25MB,
            e30MB,
            e35MB,
            e40MB,
            e50MB,
            e60MB,
            e70MB,
            e80MB,
            e100MB,
            e120MB,
            e150MB,
            e200MB,
            e400MB,
            e800MB,
            e1GB,
            e2GB,
            e4GB,
            e8GB,
            
           
        }

        

        private FileSizeType m_FileSize = FileSizeType.e100KB;
        /// <summary>
        /// Sizes are in the units that appear in the file name. For example, e1_5MB is index 7,
        /// which maps to 1500.
        /// </summary>
        private int[] FileSizes = { 100, 200, 400, 500, 600, 800, 1000, 1500, 2000, 2500, 3000, 5000, 7500, 10000, 15000, 20000, 25000, 30000, 35000, 40000, 50000, 60000, 70000, 80000, 100000, 120000, 150000, 200000, 400000, 800000,1000000,2000000,4000000,8000000 };
        /// <summary>
        /// Each buffer size has its own dirty flag. A value reaches the data client only after its
        /// setter has been used.
        /// </summary>
        private int m_ClientLaptopFTPTxSocketBufferSize = 8192;
        private bool m_ClientLaptopFTPTxSocketBufferSize_IsDirty = false;
        private int m_ClientLaptopFTPRxSocketBufferSize = 8192;
        private bool m_ClientLaptopFTPRxSocketBufferSize_IsDirty = false;
        private int m_AppServerFTPTxSocketBufferSize = 8192;
        private bool m_AppServerFTPTxSocketBufferSize_IsDirty = false;
        private int m_AppServerFTPRxSocketBufferSize = 8192;
        private bool m_AppServerFTPRxSocketBufferSize_IsDirty = false;

        /// <summary>
        /// These two take their defaults only from InitializeVars.
        /// </summary>
        private int m_InternalTransferBufferSize;
        private bool m_InternalTransferBufferSize_IsDirty;

        private int m_SocketBufferSize;
        private bool m_SocketBufferSize_IsDirty;

        public StartFTPTransfer(DLSMain instance)            
        {
            this.DLSRef = instance;
            DC = (CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
            this.InitializeVars();
        }

        /// <summary>
        /// Restores every default and clears every dirty flag, so a freshly built step sends no
        /// buffer settings.
        /// </summary>
        protected override void InitializeVars()
        {
            FileSizes = new int[] { 100, 200, 400, 500, 600, 800, 1000, 1500, 2000, 2500, 3000, 5000, 7500, 10000, 15000, 20000, 25000, 30000, 35000, 40000, 50000, 60000, 70000, 80000, 100000, 120000, 150000, 200000, 400000, 800000, 1000000, 2000000, 4000000, 8000000 };
            m_ClientLaptopFTPTxSocketBufferSize = 8192;
            m_ClientLaptopFTPTxSocketBufferSize_IsDirty = false;
            m_ClientLaptopFTPRxSocketBufferSize = 8192;
            m_ClientLaptopFTPRxSocketBufferSize_IsDirty = false;
            m_AppServerFTPTxSocketBufferSize =8192;
            m_AppServerFTPTxSocketBufferSize_IsDirty = false;
            m_AppServerFTPRxSocketBufferSize = 8192;
            m_AppServerFTPRxSocketBufferSize_IsDirty = false;
            m_InternalTransferBufferSize = 1420;
            m_InternalTransferBufferSize_IsDirty = false;
            m_SocketBufferSize = 408800;
            m_SocketBufferSize_IsDirty = false;
        }

        public DirectionType Direction
        {
            get { return m_Direction; }
            set { m_Direction = value; }
        }

        /// <summary>
        /// This specifies the size of the file to be used in the FTP transfer.
        /// </summary>
        public FileSizeType FileSize
        {
            get { return m_FileSize; }
            set { m_FileSize = value; }
        }

        public int ClientTxSocketBufferSize
        {
            get { return m_ClientLaptopFTPTxSocketBufferSize; }
            set {
                m_ClientLaptopFTPTxSocketBufferSize = value;
                m_ClientLaptopFTPTxSocketBufferSize_IsDirty = true;
            }
        }

        public int ClientRxSocketBufferSize
        {
            get { return m_ClientLaptopFTPRxSocketBufferSize; }
            set
            {
                m_ClientLaptopFTPRxSocketBufferSize = value;
                m_ClientLaptopFTPRxSocketBufferSize_IsDirty = true;
            }
        }

        public int ServerTxSocketBufferSize
        {
            get { return m_AppServerFTPTxSocketBufferSize; }
            set {
                m_AppServerFTPTxSocketBufferSize = value;
                m_AppServerFTPTxSocketBufferSize_IsDirty = true;
            }
        }

        public int ServerRxSocketBufferSize
        {
            get { return m_AppServerFTPRxSocketBufferSize; }
            set
            {
                m_AppServerFTPRxSocketBufferSize = value;
                m_AppServerFTPRxSocketBufferSize_IsDirty = true;
            }
        }

        public int InternalTransferBufferSize
        {
            get { return m_InternalTransferBufferSize; }
            set
            {
                m_InternalTransferBufferSize = value;
                m_InternalTransferBufferSize_IsDirty = true;
            }
        }

        public int SocketBufferSize
        {
            get { return this.m_SocketBufferSize; }
            set
            { 
                this.m_SocketBufferSize = value;
                this.m_SocketBufferSize_IsDirty = true;
            }
        }

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum rc = DLSResultEnum.DLS_SUCCESS;
            try
            {
                UEUtilities utils = new UEUtilities();
                utils.InstantiateDCIfNeeded(DLSRef);
                DC = (CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];

                // This return comes before the dirty checks, so any pending buffer sizes remain
                // marked and are sent on a later tethered run.
                if (DLSRef.UEUtils.CustomizeDataClient.ConnectionMode == CustomizeDataClient.ConnectionModeType.NonTethered)
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, "CustomizeDataClient.ConnectionMode == CustomizeDataClient.ConnectionModeType.NonTethered");
                    return (DLSResultEnum.DLS_SUCCESS);
                }

                // Settings are sent in a fixed order: client Rx, client Tx, server Rx, server Tx,
                // internal buffer, socket buffer. Each flag is cleared only after its call
                // returns.
                if (m_ClientLaptopFTPRxSocketBufferSize_IsDirty)
                {
                    DC.SetClientLaptopFTPRxSocketBufferSize(m_ClientLaptopFTPRxSocketBufferSize);
                    m_ClientLaptopFTPRxSocketBufferSize_IsDirty = false;
                }

                if (m_ClientLaptopFTPTxSocketBufferSize_IsDirty)
                {
                    DC.SetClientLaptopFTPTxSocketBufferSize(m_ClientLaptopFTPTxSocketBufferSize);
                    m_ClientLaptopFTPTxSocketBufferSize_IsDirty = false;
                }

                if(m_AppServerFTPRxSocketBufferSize_IsDirty)
                {
                    DC.SetAppServerFTPRxSocketBufferSize(m_AppServerFTPRxSocketBufferSize);
                    m_AppServerFTPRxSocketBufferSize_IsDirty = false;
                }

                if (m_AppServerFTPTxSocketBufferSize_IsDirty)
                {
                    DC.SetAppServerFTPTxSocketBufferSize(m_AppServerFTPTxSocketBufferSize);
                    m_AppServerFTPTxSocketBufferSize_IsDirty = false;
                }

                if (m_InternalTransferBufferSize_IsDirty)
                {
                    DC.SetInternalTransferBufferSize(m_InternalTransferBufferSize);
                    m_InternalTransferBufferSize_IsDirty = false;
                }

                if (m_SocketBufferSize_IsDirty)
                {
                    DC.SetSocketBufferSize(m_SocketBufferSize);
                    m_SocketBufferSize_IsDirty = false;
                }

                // For FileSize e1_5MB the name is "Rand" + 1500 + ".bin", which gives
                // "Rand1500.bin".
                string fileName = "Rand" + FileSizes[(int)m_FileSize] + ".bin";

                switch (this.Direction)
                {
                    case DirectionType.Download:
                        DC.FTPDownloadTransfer(fileName);
                        break;
                    case DirectionType.Upload:
                        DC.FTPUploadTransfer(fileName);
                        break;
                    case DirectionType.BiDirectional:
                        // The same file name is used for both directions.
                        DC.FTPBidirectionalTransfer(fileName, fileName);
                        break;
                    // A Direction value outside the three members starts no transfer and still
                    // returns success.
                    default:
                        break;

                }

                return (rc);
            }
            catch {
                // Failures are replaced by a plain Exception with a fixed message, and the
                // original exception is not attached.
                throw new Exception("Error occurred during StartFTPTransfer Invoke");
            }
        }
    }
}
