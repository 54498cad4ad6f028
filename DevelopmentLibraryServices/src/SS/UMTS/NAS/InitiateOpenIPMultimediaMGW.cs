using System;
using AirAccessHSLib;
using DevelopmentLibraryServices.Instruments;
using eAirAccess.API;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml.Schema;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.UMTS.NAS
{
    /// <summary>
    /// This is a action command class. This class will open the IP Multimedia media gateway with the public State
    /// Supported libraries: 
    ///		Aeroflex
    /// </summary>
    /// 
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Serializable()]
    public class InitiateOpenIPMultimediaMGW : BaseActionStep
    {
        [NonSerialized()]
        internal NAS NASRef;
        AAHS_BOOL m_bStat;
        public AAHS_BOOL State
        {
            get
            {
                return m_bStat;
            }
            set
            {
                m_bStat = value;
            }
        }

        protected override void InitializeVars()
        {
            m_bStat = AAHS_BOOL.AAHS_FALSE;
        }

        /// <summary>
        /// 	Initializes a new instance of the InitiateOpenIPMultimediaMGW class.
        /// </summary>
        /// <param name="instance"></param>
        public InitiateOpenIPMultimediaMGW(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Opens the IP Multimedia media gateway on the network emulator with the current State.
        /// </summary>
        /// <returns></returns>
        public override DevelopmentLibraryServices.DLSResultEnum Invoke()
        {
            DLSResultEnum RetVal = DLSResultEnum.DLS_SUCCESS;
            try
            {
                AAHS_BOOL m_en = m_bStat;
                // Uses the E2010 emulator through eAirAccess, unlike the RRC steps in this
                // namespace, which go through the SR3420 handle.
                eAirAccessAPI eAA = ((CeAirAccess)NASRef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                DLSLogging.Trace("InitiateOpenImMgw Invoke() : Stat = " + m_bStat);
                // State is read at invoke time. InitializeVars sets it to AAHS_FALSE, so State
                // must be set to true to enable the gateway.
                eAA.UTRAN.NAS.OpenImMgw(m_en);
            }
            catch (Exception Ex)
            {
                DLSLogging.Trace("InitiateOpenImMgw Exception :" + Ex.ToString());
                throw new DLSException(Ex);
            }

            return RetVal;

        }
    }  // class ends here

}
