using System;
using System.Runtime.InteropServices;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// Initiates a call close for the selected AN
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    
    public class InitiateConnectionClose : BaseStep, IActionStep
    {

        [NonSerialized()]
        private DLSMain DLSRef;
        private int m_eANIndex;

        public InitiateConnectionClose(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }
        /// <see cref="BaseStep.InitializeVars"/> 
        protected override void InitializeVars()
        {
            m_eANIndex = 1;
        }

        /// <summary>
        /// Property to Get/ Set the AN Index for the instance of AN in the 3452.
        /// </summary>
        /// <value>The eAN [1], eAN [2] are the two available instances of eANs you need to use.</value>
      
        public int ANIndex
        {
            get { return m_eANIndex; }
            set { m_eANIndex = value; }
        }

        public virtual DLSResultEnum Invoke()
        {
            DLSResultEnum RetVal = DLSResultEnum.DLS_ERROR;

            // The range 1..2 is checked before any instrument is touched. It raises a plain
            // Exception, not a DLSException.
            if (m_eANIndex < 1 || m_eANIndex > 2)
                throw new Exception("Illegal AN Index");
            
            DLSMain.InstrumentAPITrace("eAA.CDMA.eAN[" + m_eANIndex.ToString() + "].CloseConnection");
            // The B-series path reaches the AN through the E2010 wrapper's eAN collection. Other
            // platforms use the SR3452 AN collection, with the same 1-based index.
            if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess eAAWrapper = (DevelopmentLibraryServices.Instruments.CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI eAAObj = eAAWrapper.m_eAAObj;
                ((IAN)eAAObj.CDMA.eAN[m_eANIndex]).CloseConnection();
            }
            else
            {
                object eAAObj = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                ((IAN)((IAirAccessAPI)eAAObj).AN[m_eANIndex]).CloseConnection();
            }
            // This is only reached if CloseConnection returned; exceptions from the instrument
            // propagate unwrapped. The method therefore never returns DLS_ERROR.
            RetVal = DLSResultEnum.DLS_SUCCESS;
            
            return RetVal;
        
        }
    }
}
