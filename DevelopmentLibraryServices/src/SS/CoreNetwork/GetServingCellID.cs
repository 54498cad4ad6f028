/*
 * Finds which LTE eNodeBs and UMTS cells currently serve the UE on the network emulator, and
 * exposes them as handover target IDs. Query first turns the platform's network configuration into
 * a bitmap of technologies. It then reads the RRC state of each eNodeB through eAirAccess. For
 * UMTS, it runs the WCDMA GetActiveSet step and decodes the cell bitmap that step returns. Matches
 * are gathered in a list and copied into ServingCellIDSet, and Error reports whether the last
 * Query found any serving cell, so these properties are only meaningful after Query has run.
 */
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;
using DevelopmentLibraryServices.SS.LTE;
using eAirAccess.API;
using eAirAccessInterfaces;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
    public class GetServingCellID : BaseQueryStep
    {
        #region Global Variable Declarations
        [NonSerialized]
        internal CoreNetwork coreNetworkRef;
        /// <summary>
        /// Upper bound on the UMTS cell bits scanned; it agrees with the 0x3F check in Query, which
        /// allows bits 0 to 5 only.
        /// </summary>
        public const int MAX_UMTS_CELL_NUM = 6;
        /// <summary>
        /// Before any Query this holds a single Target_NotApplicable entry; after a Query that
        /// found nothing it becomes an empty array.
        /// </summary>
        private LTEDefinition.HandoverTargetIdEnum[] m_ServingCellIDSet;
        /// <summary>
        /// UMTS is examined after LTE, so when both have serving cells this ends as UTRA FDD; when
        /// no cell is found it is not assigned and keeps its previous value.
        /// </summary>
        private LTEDefinition.RadioTechnologyEnum m_ServingCellTechType;
        /// <summary>
        /// Query only ever ORs bits into this map; nothing in this class clears it.
        /// </summary>
        private int m_TechMap = 0;
        private bool m_QueryResultSet;
        /// <summary>
        /// Values are distinct powers of two so they combine in m_TechMap and test with a bitwise
        /// AND; no configuration branch in Query sets CDMA.
        /// </summary>
        private enum TechType
        {
            LTE = 1,
            UMTS = 2,
            CDMA = 4,
            GSM = 8
        }
        #endregion

        #region Global property declrations

        public LTEDefinition.HandoverTargetIdEnum[] ServingCellIDSet
        {
            get
            {
                return this.m_ServingCellIDSet;
            }
        }
        public LTEDefinition.RadioTechnologyEnum ServingCellTechType
        {
            get
            {
                return this.m_ServingCellTechType;
            }
        }

      /// <summary>
      /// True until a Query finds at least one serving cell, including before the first Query,
      /// since m_QueryResultSet starts false.
      /// </summary>
      public override bool Error
        {
            get
            {
                if (m_QueryResultSet == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Constructor method of GetServingCellID
        /// </summary>
        /// <param name="instance">Instance of CoreNetwork to which this object belongs</param>
        public GetServingCellID(CoreNetwork instance)
        {
            this.coreNetworkRef = instance;
           
            // Initialize values for class variables
            this.InitializeVars();
        }
        #endregion

        #region Methods Inherited From Base Class
        /// <summary>
        /// This method Initializes all the variables needed for this class.
        /// </summary>
        protected override void InitializeVars()
        {
            m_ServingCellIDSet = new LTEDefinition.HandoverTargetIdEnum[1];
            m_ServingCellIDSet[0] = LTEDefinition.HandoverTargetIdEnum.Target_NotApplicable;
        }

        /// <summary>
        /// Counts set bits by summing neighbouring bit groups of widening width (1, 2, 4, 8, 16).
        /// Example: 0x0B, binary 1011, gives 3. Query passes at most 0x3F, so the result is at most
        /// 6.
        /// </summary>
        private int CellCountInBitmap(int bitmap)
{

            bitmap = (int)((bitmap & 0xAAAAAAAA) >> 1) + (bitmap & 0x55555555);
            bitmap = (int)((bitmap & 0xCCCCCCCC) >> 2) + (bitmap & 0x33333333);
            bitmap = (int)((bitmap & 0xF0F0F0F0) >> 4) + (bitmap & 0x0F0F0F0F);
            bitmap = (int)((bitmap & 0xFF00FF00) >> 8) + (bitmap & 0x00FF00FF);
            bitmap = (int)((bitmap & 0xFFFF0000) >> 16) + (bitmap & 0x0000FFFF);
            return bitmap;
        }
       
         

        
        /// <summary>
        /// This method collects the IDs of the LTE and UMTS cells that currently serve the UE.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum retRes = DLSResultEnum.DLS_ERROR;
            m_QueryResultSet = false;
            List<LTEDefinition.HandoverTargetIdEnum> arl_ServingCellIDSet = new List<LTEDefinition.HandoverTargetIdEnum>();

            try
            {
                // Each supported configuration adds the technologies it contains; GSM is recorded
                // for the GERAN configurations but nothing below reads it. Any other configuration
                // throws, and the catch at the end rewraps that message.
                switch (((C8100_BSeries)this.coreNetworkRef.DLSRef.SelectedPlatform).NetworkConfiguration)
                {
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN:
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN:
                        m_TechMap = m_TechMap | (int)TechType.LTE | (int)TechType.UMTS | (int)TechType.GSM;
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN:
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN:
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN:
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN:
                        m_TechMap = m_TechMap | (int)TechType.LTE | (int)TechType.UMTS;
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB:
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB:
                        m_TechMap = m_TechMap | (int)TechType.LTE;
                        break;
                    default:
                        throw new DLSException("don't supported yet at GetServingCellID for this configuration" + ((C8100_BSeries)this.coreNetworkRef.DLSRef.SelectedPlatform).NetworkConfiguration);
                }
                
                if ((m_TechMap & (int)TechType.LTE) > 0)
                {
                    #region LTE
                    CeAirAccess obj_CeAirAccess = (CeAirAccess)this.coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccessAPI eAirAccessRef = obj_CeAirAccess.m_eAAObj;
                    LTEDefinition.HandoverTargetIdEnum eNodeBId;
                    // Every eNodeB the emulator reports is checked, not only the count implied by
                    // the configuration.
                    int eNBCount = eAirAccessRef.LTE.eNodeB.Count;
                    for (int index = 0; index < eNBCount; index++)
                    {
                        if (eAirAccessRef.LTE.eNodeB[index].RRCState == eAARRCStateEnum.eAARRCState_Connected)
                        {
                            // The ID is an offset from Target_LTE_eNodeB1, so eNodeB index 1 maps
                            // to the enum value one above eNodeB1; each connected eNodeB adds its
                            // own entry.
                            eNodeBId = (LTEDefinition.HandoverTargetIdEnum)(LTEDefinition.HandoverTargetIdEnum.Target_LTE_eNodeB1 + index);
                            arl_ServingCellIDSet.Add(eNodeBId);
                            m_QueryResultSet = true;
                            m_ServingCellTechType = LTEDefinition.RadioTechnologyEnum.RadioTechnology_eutra;
                        }
                    }
                    #endregion
                }

                // UMTS is skipped when the WCDMA layer reports no cells, even if the configuration
                // includes UTRAN.
                if ((m_TechMap & (int)TechType.UMTS) > 0 && this.coreNetworkRef.DLSRef.SS.UMTS.WCDMA.CellCount > 0)
                {
                    #region UMTS
                    GetActiveSet obj_GetActiveSet = this.coreNetworkRef.DLSRef.SS.UMTS.WCDMA.GetActiveSet;
                    obj_GetActiveSet.Query();
                    int uCurrentActiveSet = obj_GetActiveSet.CurrentActiveSet;
                    // Only the low 16 bits are kept, and any bit above bit 5 then throws, so the
                    // bitmap can name only cells 1 to 6.
                    uCurrentActiveSet &= 0xFFFF;
                    if (uCurrentActiveSet != (uCurrentActiveSet & 0x3F))
                    {
                        throw new DLSException("DevelopmentLibraryServices.SS.UMTS.WCDMA.GetActiveSet return UMTS Cell ID exceed CELL_ID_6");
                    }
                    if (uCurrentActiveSet > 0)
                    {
                        m_QueryResultSet = true;
                        // Example: active set 0x0B counts 3 cells; the loop adds CELL_ID_1 for bit
                        // 0 and CELL_ID_2 for bit 1, skips bit 2, adds CELL_ID_4 for bit 3, then
                        // stops at loop 4 since all 3 are found.
                        int activedNum = CellCountInBitmap(uCurrentActiveSet);
                        m_ServingCellTechType = LTEDefinition.RadioTechnologyEnum.RadioTechnology_utra_FDD;
                        int loop = 0, sortedCount = 0;
                        for (; loop<MAX_UMTS_CELL_NUM && sortedCount < activedNum; loop++)
                        {
                            if ((uCurrentActiveSet & 0x01) > 0)
                            {
                                arl_ServingCellIDSet.Add((LTEDefinition.HandoverTargetIdEnum)(LTEDefinition.HandoverTargetIdEnum.Target_UTRAN_CELL_ID_1 + loop));
                                sortedCount++;
                            }
                            uCurrentActiveSet >>= 1;
                        }
                    }
                    #endregion
                }

                // Entries land in a new array in list order: connected eNodeBs first, then UMTS
                // cells in ascending ID.
                m_ServingCellIDSet = new LTEDefinition.HandoverTargetIdEnum[arl_ServingCellIDSet.Count];
                int i = 0;
                foreach (LTEDefinition.HandoverTargetIdEnum target in arl_ServingCellIDSet)
                {
                    m_ServingCellIDSet[i++] = target;
                }
                // With no serving cell found the method returns DLS_ERROR instead of throwing.
                if (m_QueryResultSet)
                    retRes = DLSResultEnum.DLS_SUCCESS;
            }
            catch (DLSException err)
            {
                // Only DLSException is caught and rethrown with a context prefix; other
                // exceptions, such as a failed cast of the platform or instrument, propagate
                // unchanged.
                DLSMain.InstrumentAPITrace("Exception = ", err.Message);
                throw new DLSException("Exception during GetServingCellID query" + err.Message);
            }
            return retRes;
        }
        #endregion

    }
}
