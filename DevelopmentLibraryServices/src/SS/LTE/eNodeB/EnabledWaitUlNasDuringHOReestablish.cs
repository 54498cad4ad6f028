using System;
using System.Linq;
using System.Runtime;
using System.ComponentModel;
using System.Xml.Serialization;
using eAirAccessInterfaces;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// This class sets the Enable flag for waiting UlNAS message during handover reestablish.
    /// 
    /// e.g: DLSRef.LTE.eNodeB[eNodeBIndex].WaitUlNasDuringHOReestablish.EnableWaitUlNasDuringHOReestablish = true;
    /// By default value is 'false'
    /// 
    /// To configure EnabledWaitUlNasDuringHOReestablish, we use the following code snippet : 
    /// DLSRef.LTE.eNodeB[eNodeBIndex].WaitUlNasDuringHOReestablish.Commit();
    /// </summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
    public class EnabledWaitUlNasDuringHOReestablish : BaseConfigurationStep
    {
        #region private member declaration
        /// <summary>
        /// Variable Declaration to store the Enable Status.
        /// </summary>
        [NonSerialized]
        private bool m_EnabledWaitUlNasDuringHOReestablish = false;

        /// <summary>
        /// Variable Declaration and Initialisation to store the Dirty bit Status.
        /// </summary>
        private bool m_EnabledWaitUlNasDuringHOReestablish_IsDirty = false;

        private eNodeB m_eNBRef;
        private int m_eNBIndex = 0;
        #endregion

        /// <summary>
        /// This property allows to Set/Get the EnabledWaitUlNasDuringHOReestablish flag.
        /// </summary>
        public bool EnableWaitUlNasDuringHOReestablish
        {
            get
            {
                return m_EnabledWaitUlNasDuringHOReestablish;
            }
            set
            {
                m_EnabledWaitUlNasDuringHOReestablish = value;
                m_EnabledWaitUlNasDuringHOReestablish_IsDirty = true;
            }
        }


        /// <summary>
        /// This method initializes the new instance of the EnabledWaitUlNasDuringHOReestablish class and assigns eNodeB instance to reference.
        /// </summary>
        public EnabledWaitUlNasDuringHOReestablish(eNodeB instance)
        {
            m_eNBRef = instance;
            // The index is cached at construction, but Commit reads eNodeBIndex again from the
            // reference instead of using it.
            m_eNBIndex = instance.eNodeBIndex;
            InitializeVars();
        }

        /// <summary>
        /// Initializes the instance variables.
        /// </summary>
        protected override void InitializeVars()
        {
            // false is the default; committing without setting the property sends nothing, because
            // the dirty flag is clear.
            m_EnabledWaitUlNasDuringHOReestablish = false;
            m_EnabledWaitUlNasDuringHOReestablish_IsDirty = false;
        }

        /// <summary>
        /// This method commits the EnableWaitUlNasDuringHOReestablish setting.
        /// </summary>
        /// <returns>returns Result</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                if (m_EnabledWaitUlNasDuringHOReestablish_IsDirty)
                {
                    // The dirty flag is cleared before the handle is fetched, so if the assignment
                    // fails the value is not resent on the next Commit.
                    m_EnabledWaitUlNasDuringHOReestablish_IsDirty = false;
                    DLSMain.InstrumentAPITrace("Enbale no reply to TAU from Target eNB during Handover: EnabledWaitUlNasDuringHOReestablish =" + m_EnabledWaitUlNasDuringHOReestablish.ToString());
                    eAirAccess.API.eAirAccessAPI instrumentHandle = (eAirAccess.API.eAirAccessAPI)((DevelopmentLibraryServices.Instruments.CeAirAccess)m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    instrumentHandle.LTE.eNodeB[m_eNBRef.eNodeBIndex].WaitUlNasDuringHOReestablishEnabled = m_EnabledWaitUlNasDuringHOReestablish;
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }

            // DLS_SUCCESS is returned even when nothing was dirty; every failure is thrown
            // instead.
            result = DLSResultEnum.DLS_SUCCESS;
            return result;
        }
    }
}
