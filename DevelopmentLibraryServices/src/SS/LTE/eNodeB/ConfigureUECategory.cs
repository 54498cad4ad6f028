/*
 * Limits IMCS on one eNodeB of the E2010 network emulator according to a UE category. Setting
 * UECategoryForIMCS marks it dirty. Commit writes the value to the instrument's eNodeB property
 * only while that flag is set. The Commit overload with an argument sets the value and commits it
 * in one call. A new step is dirty, so its first Commit sends NoRestriction.
 */
using DevelopmentLibraryServices;
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccess;
using System.Windows.Forms;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    #region ConfigureUECategory class

    /// <summary>
    /// Configure IMCS limitation based on UE Category
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureUECategory : BaseConfigurationStep
    {
        [NonSerialized]
        internal eNodeB eNodeBRef = null;

        /// <summary>
        /// Numbers match the category, with 0 for NoRestriction.
        /// </summary>
        public enum UECategoryForIMCSEnum
        {
            NoRestriction = 0,
            Category1 = 1,
            Category2 = 2,
            Category3 = 3,
            Category4 = 4,

        };

        private UECategoryForIMCSEnum m_UECategoryForIMCS;
        public UECategoryForIMCSEnum UECategoryForIMCS
        {
            get { return m_UECategoryForIMCS; }
            set
            {
                m_UECategoryForIMCS = value;
                m_UECategoryForIMCS_IsDirty = true;
            }
        }


        private bool m_UECategoryForIMCS_IsDirty = false;

        public ConfigureUECategory(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
        protected override void InitializeVars()
        {
            m_UECategoryForIMCS = UECategoryForIMCSEnum.NoRestriction;
            // True so the default NoRestriction is written on the first Commit.
            SetDirtyBits(true);
        }
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_UECategoryForIMCS_IsDirty = DirtyBitState;
        }
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            // Looked up before the try block, so a missing instrument or a failed cast is not
            // wrapped in DLSException.
            eAirAccess.API.eAirAccessAPI e2010handle = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            try
            {
                #region m_UECategoryForIMCS

                if (m_UECategoryForIMCS_IsDirty)
                {
                    // The category name follows the property name with no separator, e.g.
                    // "...UECategoryForIMCSCategory2".
                    DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].UECategoryForIMCS" + m_UECategoryForIMCS);

                    e2010handle.LTE.eNodeB[eNodeBRef.eNodeBIndex].UECategoryForIMCS = m_UECategoryForIMCS;
                    // Cleared only after the assignment, so a failed one is retried by the next
                    // Commit.
                    m_UECategoryForIMCS_IsDirty = false;

                    retVal = DLSResultEnum.DLS_SUCCESS;
                }

                #endregion

            }
            catch (Exception e)
            {
                throw new DLSException(e);  // add another level of context to this exception
            }
            // DLS_SUCCESS whether or not anything was written; a failure reaches the caller only
            // as an exception.
            retVal = DLSResultEnum.DLS_SUCCESS;

            return retVal;
        }

        /// <summary>
        /// Sets the UE Category parameter and commits it.
        /// </summary>
        /// <param name="UECategoryForIMCS">UE Category used to limit the IMCS</param>
        /// <returns>DLS_SUCCESS if success</returns>
        public DLSResultEnum Commit(UECategoryForIMCSEnum UECategoryForIMCS)
        {
            // Assigning through the property raises the dirty flag, so the following Commit always
            // writes the given value.
            this.UECategoryForIMCS = UECategoryForIMCS;
            return Commit();
        }
    }

    #endregion
}
