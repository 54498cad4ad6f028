/*
 * Checks the data client's last transfer and, when it validates, collects the throughput for the
 * direction that transfer used. Query must run first, because the throughput and Error getters
 * throw while m_OnQuery is false; Query sets it before doing anything else. Both the Query result
 * and Error follow Synced, which holds the result of ValidateLastTransfer.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices.UEUtils
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ValidateTransfer : BaseQueryStep
    {
        [NonSerialized]
        private DLSMain DLSRef = null;
        [NonSerialized]
        private CDataClient DC = null;


        // Parameters for Query Methods

        private double m_DownloadThrougput = 0;

        // added upload throughput property
        private double m_UploadThroughput = 0;

        //  Query Returns

        #region Query Results return
        public double DownloadThroughput
        {
            get
            {
                // Throws before any Query; afterward it returns the last stored value, which stays
                // 0 if download statistics were never read.
                if (m_OnQuery == false)
                    throw new Exception("Cannot access DownloadThrougput property without Query");
                else
                    return m_DownloadThrougput;
            }
        }

        /// <summary>
        /// Alternate spelling of DownloadThroughput that returns the same field, hidden from XML
        /// and data-contract serialization, COM and designers.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        [ComVisibleAttribute(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public double DownloadThrougput
        {
            get
            {
                if (m_OnQuery == false)
                    throw new Exception("Cannot access DownloadThrougput property without Query");
                else
                    return m_DownloadThrougput;
            }
        }


        public double UploadThroughput
        {
            get
            {
                if (m_OnQuery == false)
                    throw new Exception("Cannot access UploadThroughput property without Query");
                else
                    return m_UploadThroughput;
            }
        }


        #endregion

        public override bool Error
        {
            get
            {
                
                if (m_OnQuery == false)
                    throw new Exception("Cannot access Error property without Query");
                
                // Error is the inverse of Synced: true when the transfer did not validate or nothing
                // was done.
                if (Synced == true)
                {
                    //can pass error assignment test or send error if nothing was done - Synced=FALSE
                    return false;
                }else
                    return true;
            }
        }

        public ValidateTransfer(DLSMain instance)
        {
            DLSRef = instance;
            DC = (CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
            InitializeVars();

        }

        /// <summary>
        /// Nothing to reset: both throughputs start at 0 and are only written by Query.
        /// </summary>
        protected override void InitializeVars()
        {

        }

        public override DLSResultEnum Query()
        {
            
            DLSResultEnum dlsReturn = DLSResultEnum.DLS_ERROR;
            // Set first, so even if the rest throws, the getters stop throwing and return whatever
            // the fields and Synced last held.
            m_OnQuery = true;
            
            try
            {
                UEUtilities mUEUtils = new UEUtilities();
                mUEUtils.InstantiateDCIfNeeded(DLSRef);

                DC = (CDataClient)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];

                // Throughput is read only for a validated transfer; otherwise the fields keep
                // their values from any earlier Query.
                Synced = DC.ValidateLastTransfer();
                if (Synced == true)
                {
                    Int64 mDLFirst = 0;
                    Int64 mDLSecond = 0;
                    Int64 mULFirst = 0;
                    Int64 mULSecond = 0;
                    double mDLTime = 0.0;  //active time (in seconds)
                    double mULTime = 0.0;  //active time (in seconds)


                    // TransferDirection chooses the statistics call; the counters and active times
                    // it fills are discarded and only the throughputs kept, and a direction
                    // matching none of the three leaves both throughputs unchanged.
                    if (DC.TransferDirection == (int)CDataClient.eTransferDirection.DOWNLOAD)
                    {
                        DC.GetDownloadTransferStatistics(ref mDLFirst, ref mDLSecond, ref mDLTime, ref m_DownloadThrougput);
                    }


                    if (DC.TransferDirection == (int)CDataClient.eTransferDirection.UPLOAD)
                    {
                        DC.GetUploadTransferStatistics(ref mDLFirst, ref mDLSecond, ref mDLTime, ref m_UploadThroughput);
                    }

                    if (DC.TransferDirection == (int)CDataClient.eTransferDirection.BIDIRECTIONAL)
                    {
                        // The bidirectional call fills both throughputs at once.
                        DC.GetBiDirectionalTransferStatistics(ref mULSecond, ref mDLFirst, ref mDLSecond, ref mULFirst, ref mDLTime, ref mULTime, ref m_DownloadThrougput, ref m_UploadThroughput);
                    }
                }

            }
            catch
            {
                // Any exception is replaced by a generic one, and the original is lost.
                throw new Exception("Error occurred during ValidateTransfer Query");
            }

            // Success only when the transfer validated.
            if (Synced == true)
                dlsReturn = DLSResultEnum.DLS_SUCCESS;
            return dlsReturn;
        }
    }
}
