/*
 * Reads the list of PDNs the UE is attached to from the E2010 network emulator and keeps it as
 * three parallel arrays indexed 0 to NumPDNs-1. Query picks one of two sources. When the LTE
 * common queue is not started, it calls the driver's results API, which returns typed values.
 * Otherwise it reads the shared event/result queue under ResQSubscriber, which returns type and id
 * as strings that are then parsed. Either path stores the count, sets Synced (which the Error
 * property reads) and copies the entries; any failure is traced and rethrown as DLSException.
 */
using System;
using Miroria.AirAccessLib30;
using DevelopmentLibraryServices.Instruments;
using Miroria.Drivers;

namespace DevelopmentLibraryServices.SS.C2K 
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.SerializableAttribute]
    public class AttachToPDNDetails : BaseQueryStep
    {
        [NonSerialized]
        DLSMain DLSRef;
        /// <summary>
        /// Count from the last query; InitializeVars sets it back to 0 but leaves the three arrays
        /// below as they were.
        /// </summary>
        private int m_NumPDNs = 0;

        /// <summary>
        /// Parallel arrays: entry i of each describes the same PDN. They stay null until a query
        /// returns a positive count.
        /// </summary>
        private PDNTypeEnum[] m_PDNTypeArray = null;
        private int[] m_PDNIdArray = null;
        private string[] m_MSIPAddrArray = null;

        private string m_ResQSubscriber;

        #region PARAMETERS

        [System.ComponentModel.Description("Get/set the subsciber of LTE DLS Result Queue")]
        [System.ComponentModel.Category("Options")]
        public string ResQSubscriber
        {
            get { return m_ResQSubscriber; }
            set { m_ResQSubscriber = value; }
        }
        #endregion

        public int NumPDNs
        {
            get { return m_NumPDNs; }
        }

        /// <summary>
        /// The getters hand out the stored arrays themselves, so a caller that changes an element
        /// changes the kept result.
        /// </summary>
        public int[] PDNIdArray
        {
            get { return m_PDNIdArray; }
        }

        public PDNTypeEnum[] PDNTypeArray
        {
            get { return m_PDNTypeArray; }
        }

        public string[] MSIPAddressArray
        {
            get { return m_MSIPAddrArray; }
        }

        public override bool Error
        {
            get
            {
                // Error is true until a Query has reached the instrument and set Synced, so a failed
                // or never-run query reports an error.
                if (Synced == true)
                    return false;
                return true;
            }
        }

        public AttachToPDNDetails(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_NumPDNs = 0;
            Synced = false;
            m_ResQSubscriber = LTE.LTEDefinition.ResQSubscriber;
        }

        /// <summary>
        /// Returns DLS_SUCCESS or throws; the catch below turns every failure, including the count
        /// check, into a DLSException, so DLS_ERROR is never returned.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum lReturnValue = DLSResultEnum.DLS_ERROR;
            AAPDNTypeEnum[] PDNTypeArray = null;
           
            int[] PDNIdArray = null;
            string[] MSIPAddrArray = null;
            int tNumPDNs = 0;

            try
            {
                CeAirAccess eA = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI eAA = eA.m_eAAObj;
                if (!eA.IsLTECommonQueueStarted)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetVSNCPNegotiationDetails");
                    eAA.ResultsQ.GetUEAttachedToPDNDetails(ref tNumPDNs, ref PDNTypeArray, ref PDNIdArray, ref MSIPAddrArray);
                    // Synced is set before the count check, so Error turns false even when the count
                    // check then throws.
                    Synced = true;
                    // The count is stored before it is checked, so a returned count of 0 leaves
                    // NumPDNs at 0 while the arrays still hold the previous query's entries.
                    m_NumPDNs = tNumPDNs;
                    if (m_NumPDNs <= 0)
                        throw new DLSException("Invalid Num PDNs returned");
                    m_PDNTypeArray = new PDNTypeEnum[m_NumPDNs];
                    m_MSIPAddrArray = new string[m_NumPDNs];
                    m_PDNIdArray = new int[m_NumPDNs];
                    for (int i = 0; i < m_NumPDNs; i++)
                    {
                        // Converted by underlying number, so a driver value of 2 becomes IPv4v6;
                        // if a returned array is shorter than the count, indexing throws and the
                        // query fails.
                        m_PDNTypeArray[i] = (PDNTypeEnum)PDNTypeArray[i];
                        m_MSIPAddrArray[i] = MSIPAddrArray[i];
                        m_PDNIdArray[i] = PDNIdArray[i];
                    }
                }
                else
                {
                    //Get results from the event/result queue
                    CLTEEventResultQueue lteResultQueue = eA.LTEEventQueue;
                    string[] ResultPDNTypeArray = null;

                    string[] ResultPDNIdArray = null;
                    lteResultQueue.GetUEAttachedToPDNDetailsFromQ(m_ResQSubscriber, out tNumPDNs, ref ResultPDNTypeArray, ref ResultPDNIdArray, ref MSIPAddrArray);
                    DLSLogging.Trace("ResultQ.GetUEAttachedToPDNDetailsFromQ, tNumPDNs=", tNumPDNs);
                    Synced = true;
                    m_NumPDNs = tNumPDNs;
                    if (m_NumPDNs <= 0)
                        throw new DLSException("Invalid Num PDNs returned");
                    m_PDNTypeArray = new PDNTypeEnum[m_NumPDNs];
                    m_MSIPAddrArray = new string[m_NumPDNs];
                    m_PDNIdArray = new int[m_NumPDNs];
                    for (int i = 0; i < m_NumPDNs; i++)
                    {
                        // The queue gives names, parsed case-sensitively: "IPv4v6" becomes IPv4v6
                        // and a numeric string such as "1" becomes IPv6; any other text throws.
                        m_PDNTypeArray[i] = (PDNTypeEnum)Enum.Parse(typeof(PDNTypeEnum), ResultPDNTypeArray[i]);
                        m_MSIPAddrArray[i] = MSIPAddrArray[i];
                        // Convert.ToInt32 turns a null id into 0 and throws on non-numeric text.
                        m_PDNIdArray[i] = System.Convert.ToInt32(ResultPDNIdArray[i]);
                    }
                }
                lReturnValue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception  = ", e.Message);
                throw new DLSException("Error occurred during VSNCPDetails query" + e.Message);
            }
            return lReturnValue;
        }

        public enum PDNTypeEnum { IPv4 = 0, IPv6 = 1, IPv4v6 = 2 };
    }
}
