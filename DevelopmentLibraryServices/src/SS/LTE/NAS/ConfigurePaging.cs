/*
 * Holds the paging settings for the network emulator's first MME, which are a page count and a
 * paging interval, and sends them to the instrument on Commit. Both setters check their range and
 * set one shared dirty flag. Commit sends both values in a single call only while that flag is
 * set, then clears it. Construction loads defaults of 3 pages and 6 seconds and marks the step
 * dirty, so the first Commit always sends. Commit(short, short) assigns both values through the
 * checking setters before it commits.
 */
namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    using eAirAccess;
    using eAirAccess.API;

    using Instruments;
  

    /// <summary>
    /// ConfigurePaging
    /// </summary>
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigurePaging : BaseConfigurationStep
    {

        /// <summary>
        /// Page count passed as the first argument of the MME ConfigurePaging call.
        /// </summary>
        private short m_NumofPaging;

        private short m_PagingInterval;

        /// <summary>
        /// One flag covers both properties: either setter sets it, and only a successful instrument
        /// call clears it.
        /// </summary>
        private bool m_ConfigurePaging_IsDirty;

        /// <summary>
        /// Number of Pages .
        /// </summary>
        public short NumberOfPages
        {
            get { return m_NumofPaging; }
            set
            {
                // The range is 1 to 100 inclusive, so 0 or 101 throws and leaves the old value and
                // the flag untouched.
                if (value < 1 || value > 100)
                {
                    throw new Exception("Invalid Number of Pages  range : 1 - 100) ");
                }
                m_NumofPaging = value;
                m_ConfigurePaging_IsDirty = true;
            }
        }

        /// <summary>
        /// Paging Interval .
        /// </summary>
        public short PagingInterval
        {
            get { return m_PagingInterval; }
            set
            {
                // The range is 1 to 10 seconds inclusive, checked the same way as NumberOfPages.
                if (value < 1 || value > 10)
                    throw new Exception("Invalid Paging Interval (range : 1 - 10) seconds ");
                m_PagingInterval = value;
                m_ConfigurePaging_IsDirty = true;
            }
        }


        /// <summary>
        /// Not serialized, so a deserialized instance has no NAS reference until one is assigned
        /// again.
        /// </summary>
        [NonSerialized]
        internal NAS NASRef = null;

        public ConfigurePaging(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
        

        

        protected override void InitializeVars()
        {
            m_PagingInterval = 6;
            m_NumofPaging = 3;
            // Starting dirty makes the first Commit push the defaults even if no property was set.
            SetDirtyBits( true );
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_ConfigurePaging_IsDirty = DirtyBitState;
        }

        

        public override DLSResultEnum Commit()
        {
            
            
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            // This cast is outside any try block, so a handle of another type fails here before
            // anything is sent.
            var eAirObject = (eAirAccessAPI)this.NASRef.LTERef.DLSRef.GetInstrumentHandleFromPlatform(
                DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR);

                // Only MME index 0 is addressed.
                int index = 0;

                // When nothing changed since the last Commit, nothing is sent and DLS_SUCCESS is
                // returned.
                if (m_ConfigurePaging_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("Get::eAA.CoreNetwork.MME[" + index.ToString() + "].ConfigurePaging",
                        m_NumofPaging, m_PagingInterval);
                    eAirObject.CoreNetwork.MME[index].ConfigurePaging(m_NumofPaging, m_PagingInterval);
                    // The flag is cleared after the instrument call returns, so if that call
                    // throws the flag stays set and the next Commit resends.
                    m_ConfigurePaging_IsDirty = false;
                }
                result = DLSResultEnum.DLS_SUCCESS;

            

            return result;

        }
        /// <summary>
        /// Configures the eAA device by using the values specified for the properties and commit
        /// the configuration so it is active.
        /// </summary>
        /// <param name="NumberOfPages">Number of Pages.</param>
        /// <param name="PagingInterval">Paging Interval.</param>
        public DLSResultEnum Commit(short NumberOfPages, short PagingInterval)
        {
            
            
            // NumberOfPages is set first. If it throws, nothing changes. If PagingInterval then
            // throws, the new page count is already stored and marked dirty.
            this.NumberOfPages = NumberOfPages;
            this.PagingInterval = PagingInterval;
            return Commit();
        }
    }
}
