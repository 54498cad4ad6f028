using System;
using AirAccessHSLib;
using System.Diagnostics;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;

namespace DevelopmentLibraryServices.SS.UMTS.GSM
{
    /// <summary>
    /// <para>Base query step that retrieves the currently active GSM cell from the network emulator.</para>
    /// <para></para>
    /// <para>The following parameters are updated on successful calling of Query:</para>
    /// <para></para>
    /// <list type="bullet">
    /// <item>CurrentActiveSet</item>
    /// </list>
    /// <para></para>
    /// </summary>
    /// <remarks>Testers::Access: Method exposed on Open QueryStep</remarks>
    [System.Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class ActiveSet
        : BaseQueryStep
    {

        #region Constructors
        /// <summary>
        /// The class instance constructor
        /// </summary>
        /// <param name="instance">The Network Instance</param>
        public ActiveSet(GSM instance)
        {
            // GSMRef must be set before InitializeVars. Both CurrentActiveSet and Query
            // dereference it.
            GSMRef = instance;
            InitializeVars();
        }
        #endregion

        #region privates
        [NonSerialized]
        internal GSM GSMRef = null;
        #endregion privates

        /// <summary>
        /// Holds the bitmap from the last successful Query. A Query that throws leaves the previous
        /// value in place.
        /// </summary>
        int m_ActiveSet = 0;

        #region publics
        /// <summary>
        /// The active GSM cell as a bitmap integer; 0 in validation mode
        /// </summary>
        public int CurrentActiveSet
        {
            get
            {
                // In validation mode this always reports 0, whatever the last Query stored.
                if (GSMRef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return 0;
                else
                {
                    return m_ActiveSet;
                }
            }
        }
        #endregion publics

        #region properties
        /// <summary>
        /// Returns error state
        /// </summary>
        public override bool Error
        {
            get
            {
                // Error stays true until a Query completes. Query clears Synced first, so a failed
                // Query also leaves Error true.
                return Synced == true ? false : true;
            }
        }
        #endregion properties

        #region methods

        protected override void InitializeVars()
        {
            Synced = false;
            // Query only contacts the instrument while m_SyncTimeOut is 0. Any other value makes
            // Query return DLS_ERROR at once.
            m_SyncTimeOut = 0;
            m_ActiveSet = 0;
        }

        #endregion methods

        #region CALLABLEMETHODS
        /// <summary>
        /// Queries the active GSM cell
        /// </summary>
        /// <returns>DLS_SUCCESS if the active cell was retrieved else DLS_ERROR</returns>
        public override DLSResultEnum Query()
        {
            DLSResultEnum _stat = DLSResultEnum.DLS_ERROR;
            // Cleared up front so that an exception anywhere below leaves Error reporting true.
            Synced = false;
            GSM.GERAN_CELLID_ENUM CellId = GSM.GERAN_CELLID_ENUM.GERAN_NULL_CELL_ID;
            if (m_SyncTimeOut == 0)
            {
                try
                {
                    UMTS.UMTS_RAN_STATE_ENUM state = GSMRef.UMTSRef.GetUMTSRANState();
                    // With only UTRAN enabled there is no GSM active cell to read. The DLSError
                    // thrown here is wrapped again by the catch below.
                    if (state == UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_ENABLED)
                    {
                        throw new DLSError("Unable to retrieve GSM active cell when in WCDMA only mode!");
                    }
                    AAHSWrapper aahsHnd = (AAHSWrapper)GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                    GERANNEAPI GeranneAPIObj = (GERANNEAPI)aahsHnd.GERANNE;
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AirAccessHSLib.GERANNEAPI.GetActiveCell");
                    CellId = (GSM.GERAN_CELLID_ENUM)GeranneAPIObj.GetActiveCell();
                    // The instrument's cell id is turned into the bitmap form exposed through
                    // CurrentActiveSet.
                    m_ActiveSet = GSMRef.ConvertCellIdToBitmapInteger(CellId);
                    Synced = true;
                    _stat = DLSResultEnum.DLS_SUCCESS;
                }//End try
                catch (Exception ex)
                {
                    throw new DLSError("Error occurred during GSM Active Cell Query", ex);
                }
                return _stat;
            }
            return _stat;
        }//End function
        #endregion CALLABLEMETHODS
    }//End Class










    /// <summary>
    /// <para>This method is used to determine the GSM Active Set (LAC/CID) configured on the GSM srv. On success, calling GetActiveSet.CurrentActiveSet returns the Active Set configured.</para>
    /// <para></para>
    /// <hr/>
    /// <para>The following parameters are updated on successful calling of Query:</para>
    /// <para></para>
    /// <list type="bullet">
    /// <item>CurrentActiveSet</item>
    /// </list>
    /// <para></para>
    /// <example>
    /// <code lang="DSL">
    /// vstat = GSM.GetActiveSet.Validate("", 10000, 0, DLSResultEnum.DLS_SUCCESS);
    /// </code>
    /// </example>
    /// <para></para>
    /// </summary>
    /// <remarks>Testers::Access: Method exposed on Open QueryStep</remarks>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class GetActiveSet 
        : ActiveSet
    {
        #region Constructors
        /// <summary>
        /// The class instance constructor
        /// </summary>
        /// <param name="instance">The Network Instance</param>
        public GetActiveSet(GSM instance)
            : base(instance)
        {
            // The base constructor has already stored the same instance, so this assignment leaves
            // GSMRef unchanged.
            GSMRef = instance;
        }
        #endregion Constructors
    }
}
