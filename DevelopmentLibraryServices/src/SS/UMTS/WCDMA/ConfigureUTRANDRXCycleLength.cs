/*
 * Holds the UTRAN DRX cycle length for the network emulator's RNC and sends it to the instrument
 * on Commit. The constructor and the setter mark the value dirty, and Commit sends it only while
 * it is dirty, clearing the flag once the RNC call returns. Before the call, the wrapper enum is
 * translated to the AirAccessHSLib enum member by member. In validation control mode Commit only
 * writes a trace and leaves the flag set.
 */
using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    [Serializable,Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class ConfigureUTRANDRXCycleLength : BaseConfigurationStep
    {
        
		/// <summary>
		/// The members are numbered 0 to 6 while their names run from 3 to 9. The mapper matches by
		/// member, not by number, so UTRAN_DRX_LEN_6 (value 3) is sent as
		/// AAHS_UTRAN_DRX_CYCLE_LEN_6.
		/// </summary>
		public enum UTRAN_DRX_CYCLE_LEN_ENUM
        {
            UTRAN_DRX_LEN_3 = 0,
            UTRAN_DRX_LEN_4 = 1,
            UTRAN_DRX_LEN_5 = 2,
            UTRAN_DRX_LEN_6 = 3,
            UTRAN_DRX_LEN_7 = 4,
            UTRAN_DRX_LEN_8 = 5,
            UTRAN_DRX_LEN_9 = 6
        }

             /// <summary>
             /// Binary serialization skips this reference; Commit reaches the instrument through
             /// it, via UMTSRef and DLSRef.
             /// </summary>
             [NonSerialized]
        internal WCDMA WCDMARef;

        /// <summary>
        /// True while the stored length has not been sent to the RNC. The constructor and the
        /// setter set it, and it is cleared only by a send that returns or by SetDirtyBits(false).
        /// </summary>
        private bool m_SetUTRANDRXCycleLength_IsDirty;

        
		private UTRAN_DRX_CYCLE_LEN_ENUM m_UTRANDRXCycleLength;
		public UTRAN_DRX_CYCLE_LEN_ENUM UTRANDRXCycleLength
        {
            get { return m_UTRANDRXCycleLength;}
            set
            {
				// Assigning the same value again still marks the step dirty, so the next Commit
				// resends it.
				m_UTRANDRXCycleLength = value;
                m_SetUTRANDRXCycleLength_IsDirty = true;
            }
        }
        
        //===============================================
        //Constructor
        public ConfigureUTRANDRXCycleLength(WCDMA instance)
        {
            WCDMARef = instance;
			InitializeVars();
            // Because the default is marked dirty, the first Commit outside validation mode sends
            // UTRAN_DRX_LEN_6 even if the caller never set a length.
            SetDirtyBits(true);
        }
        //Variable Defaults
        protected override void InitializeVars()
        {
			m_UTRANDRXCycleLength = UTRAN_DRX_CYCLE_LEN_ENUM.UTRAN_DRX_LEN_6;
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
           m_SetUTRANDRXCycleLength_IsDirty = DirtyBitState;
        }
        
        //Overriden Base Abstract Function
        public override DLSResultEnum Commit()
        {
            // The end of the try block sets retVal to DLS_SUCCESS; every failure leaves through
            // the DLSException below.
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                // The handle and RNC are fetched before the control-mode check, so a failed lookup
                // or cast raises a DLSException even in validation mode.
                AAHSWrapper _aah = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSLib.IAirAccessHSRNCAPI RNC = (AirAccessHSLib.IAirAccessHSRNCAPI)_aah.RNC;
              if (WCDMARef.UMTSRef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                  
                    //To Set UTRAN DRX Cycle Length
                    if (m_SetUTRANDRXCycleLength_IsDirty)
                    {
                        AirAccessHSLib.AAHS_UTRAN_DRX_CYCLE_LEN_ENUM _UTRANDRXCycleLength = mapUTRANDRXCycleLengthEnum(m_UTRANDRXCycleLength);
                        DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SetUTRANDRXCycleLength ", new object[] { m_UTRANDRXCycleLength });
						RNC.SetUTRANDRXCycleLength(_UTRANDRXCycleLength);
                        // The flag is cleared only after SetUTRANDRXCycleLength returns; if that
                        // call throws, it stays set and the next Commit tries again.
                        m_SetUTRANDRXCycleLength_IsDirty = false;
                    }
                }

                else
                {
                    //Hardware not present, silently consume api calls.
                    DLSMain.InstrumentAPITrace(" Hardware not Present, Skipping SetUTRANDRXCycleLength()");
                }
                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            
            catch (Exception exp)
            {
                // Every exception from the try block is rethrown as a DLSException, including the
                // DLSWarning from the mapper. A message containing E_ACCESS_DENIED gets the busy
                // text and keeps the original as the inner exception; any other gets its message
                // and stack trace appended.
                if (exp.Message.Contains("E_ACCESS_DENIED"))
                {
                    throw new DLSException("Error occurred during UMTS.WCDMA.CN.SetUTRANDRXCycleLength.Commit() -- Network Emulator busy", exp);
                }
                else
                {
                    throw new DLSException("Error occurred during UMTS.WCDMA.CN.SetUTRANDRXCycleLength.Commit()" + exp.Message + "\nSource :" + exp.StackTrace);
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Other Commit overloads
        /// </summary>
        /// <returns></returns>
        public DLSResultEnum Commit(UTRAN_DRX_CYCLE_LEN_ENUM UTRANDRXCycleLength)
        {
            // Setting the value through the property marks it dirty before Commit runs.
            this.UTRANDRXCycleLength = UTRANDRXCycleLength;
            return Commit();
        }

		//==========================================================================
        //Mapper Functions
        private AirAccessHSLib.AAHS_UTRAN_DRX_CYCLE_LEN_ENUM mapUTRANDRXCycleLengthEnum(UTRAN_DRX_CYCLE_LEN_ENUM UTRANDRXCycleLength)
        {
            switch (UTRANDRXCycleLength)
            {
                case UTRAN_DRX_CYCLE_LEN_ENUM.UTRAN_DRX_LEN_3:
                    return AirAccessHSLib.AAHS_UTRAN_DRX_CYCLE_LEN_ENUM.AAHS_UTRAN_DRX_CYCLE_LEN_3;
                case UTRAN_DRX_CYCLE_LEN_ENUM.UTRAN_DRX_LEN_4:
                    return AirAccessHSLib.AAHS_UTRAN_DRX_CYCLE_LEN_ENUM.AAHS_UTRAN_DRX_CYCLE_LEN_4;
                case UTRAN_DRX_CYCLE_LEN_ENUM.UTRAN_DRX_LEN_5:
                    return AirAccessHSLib.AAHS_UTRAN_DRX_CYCLE_LEN_ENUM.AAHS_UTRAN_DRX_CYCLE_LEN_5;
                case UTRAN_DRX_CYCLE_LEN_ENUM.UTRAN_DRX_LEN_6:
                    return AirAccessHSLib.AAHS_UTRAN_DRX_CYCLE_LEN_ENUM.AAHS_UTRAN_DRX_CYCLE_LEN_6;
                case UTRAN_DRX_CYCLE_LEN_ENUM.UTRAN_DRX_LEN_7:
                    return AirAccessHSLib.AAHS_UTRAN_DRX_CYCLE_LEN_ENUM.AAHS_UTRAN_DRX_CYCLE_LEN_7;
                case UTRAN_DRX_CYCLE_LEN_ENUM.UTRAN_DRX_LEN_8:
                    return AirAccessHSLib.AAHS_UTRAN_DRX_CYCLE_LEN_ENUM.AAHS_UTRAN_DRX_CYCLE_LEN_8;
                case UTRAN_DRX_CYCLE_LEN_ENUM.UTRAN_DRX_LEN_9:
                    return AirAccessHSLib.AAHS_UTRAN_DRX_CYCLE_LEN_ENUM.AAHS_UTRAN_DRX_CYCLE_LEN_9;

                // This branch is reached for a value outside the enum, for example
                // (UTRAN_DRX_CYCLE_LEN_ENUM)7. The DLSWarning then passes through Commit's catch
                // and arrives as a DLSException.
                default:
                    throw new DLSWarning("Invalid UTRANDRXCycleLength  :" + UTRANDRXCycleLength.ToString());
            }
        }

    }
}
