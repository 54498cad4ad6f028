/*
 * Holds the MAC-hs HARQ retransmission settings for one WCDMA cell, namely a maximum transmission
 * count and four redundancy versions, and sends them to the network emulator's RNC for that cell's
 * NodeB. Each property setter, and InitializeVars, marks the settings dirty. Commit sends the
 * settings only while they are dirty and clears the flag after the instrument call returns.
 * Because the constructor runs InitializeVars, the first Commit always sends. A Commit with
 * nothing changed since the last one sends nothing but still returns DLS_SUCCESS.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows.Forms;
using AirAccessHSLib;
using DevelopmentLibraryServices;
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Hidden from editors and property browsers; ConfigureMAChsHARQRetransmissions derives from it
    /// with the opposite attributes.
    /// </summary>
    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class MAChsHARQRetransmissions:BaseConfigurationStep
    {
        /// <summary>
        /// Commit casts these to int, so the value sent is the count itself; for example,
        /// MACHS_HARQ_MAX_TRANSMISSIONS_4 becomes 4.
        /// </summary>
        public enum MAChsHARQMaxTransmissionsEnum
        {
            MACHS_HARQ_MAX_TRANSMISSIONS_1 = 1,
            MACHS_HARQ_MAX_TRANSMISSIONS_2 = 2,
            MACHS_HARQ_MAX_TRANSMISSIONS_3 = 3,
            MACHS_HARQ_MAX_TRANSMISSIONS_4 = 4,
        }

        /// <summary>
        /// Each version is likewise sent as its int value, 0 to 7.
        /// </summary>
        public enum MAChsRedundancyVersionEnum
        {
            
                MACHS_REDUNDANCY_VERSION_0 = 0,
                MACHS_REDUNDANCY_VERSION_1 = 1,
                MACHS_REDUNDANCY_VERSION_2 = 2,
                MACHS_REDUNDANCY_VERSION_3 = 3,
                MACHS_REDUNDANCY_VERSION_4 = 4,
                MACHS_REDUNDANCY_VERSION_5 = 5,
                MACHS_REDUNDANCY_VERSION_6 = 6,
                MACHS_REDUNDANCY_VERSION_7 = 7
        }
        [NonSerialized()]
        internal Cell CellRef = null;
        private MAChsHARQMaxTransmissionsEnum m_MaxTransmissions;

        private MAChsRedundancyVersionEnum m_RedundancyVersion_RV1;
        private MAChsRedundancyVersionEnum m_RedundancyVersion_RV2;
        private MAChsRedundancyVersionEnum m_RedundancyVersion_RV3;
        private MAChsRedundancyVersionEnum m_RedundancyVersion_RV4;

        /// <summary>
        /// Every setter sets this flag even when the new value equals the old one, so reassigning
        /// the same value still makes the next Commit send.
        /// </summary>
        private bool m_HARQRetransmission_IsDirty;

        /// <summary>
        /// Property MaxTransmissions.
        /// </summary>
        public MAChsHARQMaxTransmissionsEnum MaxTransmissions
        {
            set
            {
                m_MaxTransmissions = value;
                m_HARQRetransmission_IsDirty = true;
            }
            get
            {
                return m_MaxTransmissions;
            }
        }

        /// <summary>
        /// Property RedundancyVersion_RV1.
        /// </summary>
        public MAChsRedundancyVersionEnum RedundancyVersion_RV1
        {
            set
            {
                m_RedundancyVersion_RV1 = value;
                m_HARQRetransmission_IsDirty = true;
            }
            get
            {
                return m_RedundancyVersion_RV1;
            }
        }

        /// <summary>
        /// Property RedundancyVersion_RV2.
        /// </summary>
        public MAChsRedundancyVersionEnum RedundancyVersion_RV2
        {
            set
            {
                m_RedundancyVersion_RV2 = value;
                m_HARQRetransmission_IsDirty = true;
            }
            get
            {
                return m_RedundancyVersion_RV2;
            }
        }
        /// <summary>
        /// Property RedundancyVersion_RV3.
        /// </summary>
        public MAChsRedundancyVersionEnum RedundancyVersion_RV3
        {
            set
            {
                m_RedundancyVersion_RV3 = value;
                m_HARQRetransmission_IsDirty = true;
            }
            get
            {
                return m_RedundancyVersion_RV3;
            }
        }
        /// <summary>
        /// Property RedundancyVersion_RV4.
        /// </summary>
        public MAChsRedundancyVersionEnum RedundancyVersion_RV4
        {
            set
            {
                m_RedundancyVersion_RV4 = value;
                m_HARQRetransmission_IsDirty = true;
            }
            get
            {
                return m_RedundancyVersion_RV4;
            }
        }
       /// <summary>
       /// Internal constructor
       /// </summary>
       /// <param name="instance">The Cell object to which this object belongs to</param>
        public MAChsHARQRetransmissions(Cell instance)
        {
            CellRef = instance;
            InitializeVars();

        }
       /// <summary>
        /// Initializes all the variables to default values.
       /// </summary>
        protected override void InitializeVars()
        {
            // These defaults give four transmissions with versions 0, 2, 5 and 6, sent as the ints
            // 4, 0, 2, 5 and 6 on the next Commit.
            m_MaxTransmissions = MAChsHARQMaxTransmissionsEnum.MACHS_HARQ_MAX_TRANSMISSIONS_4;
            m_RedundancyVersion_RV1 = MAChsRedundancyVersionEnum.MACHS_REDUNDANCY_VERSION_0;
            m_RedundancyVersion_RV2 = MAChsRedundancyVersionEnum.MACHS_REDUNDANCY_VERSION_2;
            m_RedundancyVersion_RV3 = MAChsRedundancyVersionEnum.MACHS_REDUNDANCY_VERSION_5;
            m_RedundancyVersion_RV4 = MAChsRedundancyVersionEnum.MACHS_REDUNDANCY_VERSION_6;

            // Indicate that new parameters exist and have not been committed
            SetDirtyBits(true);
        }
        /// <summary>
        /// Sets the dirty bits variables on this object.
        /// </summary>
        /// <param name="DirtyBitState">Dirty Bit State.</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            // Internal callers can pass false so that the next Commit skips the instrument call
            // until a property changes.
            m_HARQRetransmission_IsDirty = DirtyBitState;
        }
/// <summary>
/// Commits the configuration to hardware..
/// </summary>
        public override DLSResultEnum Commit()
        {
            
                DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;
            try
            {
                // Retrieve Miroria Instrument
                AAHSWrapper pWrapper = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                // If the platform returns a handle of another type, the cast throws
                // InvalidCastException, which is wrapped below in DLSError.
                AirAccessHSRNCAPI pRNCApi = (AirAccessHSRNCAPI)pWrapper.RNC;

                // The NodeB index is read from the cell on every Commit, even when nothing is
                // sent.
                int nodebindex = CellRef.GetAANodeBIndex();
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "NodeBIndex is " + nodebindex);
                if (m_HARQRetransmission_IsDirty == true)
                {
                    // HS Retransmission parameters config
                    DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB["+nodebindex+"].SetMAChsHARQTransmission",m_MaxTransmissions, m_RedundancyVersion_RV1,
                                                m_RedundancyVersion_RV2, m_RedundancyVersion_RV3, m_RedundancyVersion_RV4);
                    // Arguments go in the order maximum transmissions, then RV1 through RV4.
                    pRNCApi.NodeB[nodebindex].SetMAChsHARQTransmission((int)m_MaxTransmissions, (int)m_RedundancyVersion_RV1,
                                                (int)m_RedundancyVersion_RV2, (int)m_RedundancyVersion_RV3, (int)m_RedundancyVersion_RV4);

                    // The flag is cleared only after the call returns; if the call throws, the
                    // flag stays set and the next Commit sends the same values again.
                    m_HARQRetransmission_IsDirty = false;
                }
                dlsResult = DLSResultEnum.DLS_SUCCESS;
               
            }
            catch (Exception exp)
            {
                // Every failure reaches the caller as DLSError, including a null CellRef after
                // deserialization, since CellRef is not serialized.
                throw new DLSError("Error in configuring the MAC Retransmission Parameters", exp);
            }
            return dlsResult;
        }

#region Internal Functions
/// <summary>
/// Commits the specified Parameters.
/// </summary>
/// <param name="MaxTransmission">Max Transmissions.</param>
/// <param name="RV1">RV1.</param>
/// <param name="RV2">RV2</param>
/// <param name="RV3">RV3</param>
/// <param name="RV4">RV4</param>
/// <returns>DLS Result enumeration.</returns>
        public DLSResultEnum Commit(MAChsHARQMaxTransmissionsEnum MaxTransmission,
                              MAChsRedundancyVersionEnum RV1,
                              MAChsRedundancyVersionEnum RV2,
                              MAChsRedundancyVersionEnum RV3,
                              MAChsRedundancyVersionEnum RV4)
        {
            // Export arguments to independent (gettable and settable) parameters
            MaxTransmissions = MaxTransmission;
            // Assigning through the properties marks the settings dirty, so this overload always
            // sends all five values, even when they match what was last committed.
            RedundancyVersion_RV1 = RV1;
            RedundancyVersion_RV2 = RV2;
            RedundancyVersion_RV3 = RV3;
            RedundancyVersion_RV4 = RV4;

            // Call Commit and return result

            return Commit();
        }
        #endregion

    }
}
