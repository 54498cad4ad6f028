using System;
using AirAccessHSLib;
using System.Diagnostics;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /// <summary>
    /// <para>Configures CS Call Type within a GERAN Cell instance.By default 
    /// the call type is set  to GERAN_CS_CALL_FR.</para>
    /// <para></para>
    /// <hr/>
    /// <para>The following message fields are automatically configured:</para>
    /// <para></para>
    /// <list type="bullet">
    /// <item>CS call type</item>
    /// </list>
    /// <para></para>
    /// </summary>
    /// <remarks>Call Types:
    /// GERAN_CS_CALL_FR             Full Rate Call 
    /// GERAN_CS_CALL_EFR            Enhanced Full Rate Call 
    /// GERAN_CS_CALL_AMR_NB_4750    AMR Narrow Band 4750 
    /// GERAN_CS_CALL_AMR_NB_5150    AMR Narrow Band 5150 
    /// GERAN_CS_CALL_AMR_NB_5900    AMR Narrow Band 5900 
    /// GERAN_CS_CALL_AMR_NB_6700    AMR Narrow Band 6700 
    /// GERAN_CS_CALL_AMR_NB_7400    AMR Narrow Band 7400 
    /// GERAN_CS_CALL_AMR_NB_7950    AMR Narrow Band 7950 
    /// GERAN_CS_CALL_AMR_NB_10200   AMR Narrow Band 10200 
    /// GERAN_CS_CALL_AMR_NB_12200   AMR Narrow Band 12200 
    /// GERAN_CS_CALL_END            Not Supported
    /// 
    /// Testers::Access: Properties exposed on Open 
    /// </remarks>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureCSCallType
        : BaseConfigurationStep
    {
        #region Constructor

        /// <summary>
        /// The class instance constructor
        /// </summary>
        /// <param name="instance">The Cell  instance</param>
        public ConfigureCSCallType(Cell instance)
        {
            // BTSRef is assigned before InitializeVars. Only Commit uses it, so a null instance
            // surfaces there as a DLSError.
            BTSRef = instance;
            InitializeVars();
        }
        #endregion

        #region enumerates

        /// <summary>
        /// Allows user to configure the call type being set up on the cell.
        /// </summary>
        public enum GERANCSCallTypeEnum
        {
            /// <summary>
            /// Full Rate Call
            /// </summary>
            GERAN_CS_CALL_FR = 0,
            /// <summary>
            /// Enhanced Full Rate Call
            /// </summary>
            GERAN_CS_CALL_EFR = 1,
            /// <summary>
            /// AMR Narrow Band 4750
            /// </summary>
            GERAN_CS_CALL_AMR_NB_4750 = 2,
            /// <summary>
            /// AMR Narrow Band 5150
            /// </summary>
            GERAN_CS_CALL_AMR_NB_5150 = 3,
            /// <summary>
            /// AMR Narrow Band 5900
            /// </summary>
            GERAN_CS_CALL_AMR_NB_5900 = 4,
            /// <summary>
            /// AMR Narrow Band 6700
            /// </summary>
            GERAN_CS_CALL_AMR_NB_6700 = 5,
            /// <summary>
            /// AMR Narrow Band 7400
            /// </summary>
            GERAN_CS_CALL_AMR_NB_7400 = 6,
            /// <summary>
            /// AMR Narrow Band 7950
            /// </summary>
           GERAN_CS_CALL_AMR_NB_7950 = 7,
            /// <summary>
            /// AMR Narrow Band 10200
            /// </summary>
            GERAN_CS_CALL_AMR_NB_10200 = 8,
            /// <summary>
            /// AMR Narrow Band 12200
            /// </summary>
            GERAN_CS_CALL_AMR_NB_12200 = 9,
            /// <summary>
            /// Not Supported
            /// </summary>
           GERAN_CS_CALL_END = 10,
        }

        #endregion enumerates

        /// <summary>
        /// Main instance of the BTS Cell
        /// </summary>
        [System.NonSerialized]
        internal DevelopmentLibraryServices.SS.UMTS.GSM.Cell.Cell BTSRef;

        private GERANCSCallTypeEnum m_CallType;
        /// <summary>
        /// True means Commit will push m_CallType to the instrument. False means Commit does
        /// nothing and reports DLS_ERROR.
        /// </summary>
        private bool m_CallType_IsDirty;

        #region properties

        /// <summary>
        /// Configures the Call type to be used within the BTS Channel.
        /// </summary>
        public ConfigureCSCallType .GERANCSCallTypeEnum CallType
        {
            set
            {
                m_CallType = value;
                // Every assignment marks the value dirty, even when it equals the current one, so
                // the next Commit always resends.
                m_CallType_IsDirty = true;
            }
            get
            {
                return m_CallType;
            }
        }

        #endregion properties

        #region methods

        protected override void InitializeVars()
        {
            // The default is full rate, and it is marked dirty. The first Commit on a new step
            // therefore sends FR even if CallType was never set.
            m_CallType = GERANCSCallTypeEnum.GERAN_CS_CALL_FR;
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_CallType_IsDirty = DirtyBitState;
        }

	    #endregion methods

        #region CALLABLEMETHODS
        /// <summary>
        /// Commits the CS call type used on the Cell Test Channel to the cell
        /// </summary>
        /// <exception cref="DLSError">Thrown if there is a problem with the Call Type setting.</exception>
        /// <returns>DLSResultEnum</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum _stat = DLSResultEnum.DLS_ERROR;
            try
            {
                AAHSWrapper aahsHnd = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                GERANNEAPI GeranneAPIObj = (GERANNEAPI)aahsHnd.GERANNE;
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "m_CallType_IsDirty : ", m_CallType_IsDirty);
                // With nothing pending, Commit does not touch the instrument and returns
                // DLS_ERROR. A second Commit without a new CallType reports DLS_ERROR.
                if (m_CallType_IsDirty)
                {
                    // The flag is cleared before the instrument call. If SetCSCallType throws, a
                    // later Commit sends nothing until CallType is assigned again.
                    m_CallType_IsDirty = false;
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "GeranneAPIObj.SetCSCallType : ", m_CallType);                    
                    // The numeric value (0 for FR up to 10 for END) passes unchanged into the
                    // instrument's enum. Renumbering GERANCSCallTypeEnum changes what the
                    // instrument receives.
                    GeranneAPIObj.SetCSCallType((GERANNEAPI.GERAN_CS_CALL_TYPE)m_CallType);
                    _stat = DLSResultEnum.DLS_SUCCESS;
                }//End if
            }
            catch (Exception ex)
            {
                // Handle lookup, cast and instrument failures all leave as DLSError.
                throw new DLSError(ex);
            }//End try/catch
            return _stat;
        }
        #endregion CALLABLEMETHODS
    }
}
