/*
 * Keeps a packet accumulation count for one eNodeB and sends it to the network emulator's
 * eAirAccess object on Commit. Setting PktAccumCounts marks the value dirty, and Commit writes it
 * only while dirty, then clears the flag, so calling Commit again sends nothing new.
 */
using System;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
	/// <summary>
	/// Summary description for ConfigureL3LogCtrl.
	/// </summary>
	[Serializable()]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class ConfigureL3LogCtrl : BaseConfigurationStep
	{
        public short PktAccumCounts
        {
            get { return this.pkt_accumulation_count; }
            set
            {
                this.pkt_accumulation_count = value;
                this.pkt_accumulation_count_DirtyBit = true;
            }
        }
        /// <summary>
        /// Left out of serialization; only the constructor sets it.
        /// </summary>
        [NonSerialized]
		private eNodeB eNodeBRef = null;
		public ConfigureL3LogCtrl(eNodeB instance)
		{
			this.eNodeBRef = instance;
			InitializeVars();
        }
        private short pkt_accumulation_count;
        private bool pkt_accumulation_count_DirtyBit;

        internal void SetDirtyBits(bool DirtyBitState)
		{
			this.pkt_accumulation_count_DirtyBit = DirtyBitState;
        }
        protected override void InitializeVars()
		{
			this.pkt_accumulation_count = 5;
			// The default of 5 is left clean, so Commit sends nothing until PktAccumCounts is
			// assigned, even if it is assigned 5.
			SetDirtyBits(false);
        }
        public override DLSResultEnum Commit()
		{
			DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;
			try 
			{
				eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
				if (this.pkt_accumulation_count_DirtyBit)
				{
					// The flag is cleared before the instrument call, so if that call throws, the
					// value is not sent again on the next Commit unless it is set again.
					this.pkt_accumulation_count_DirtyBit = false;
					DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].SetPktAccumulationCount,", this.pkt_accumulation_count);
					eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].SetPktAccumulationCount(this.pkt_accumulation_count);

				}
				DLSResult = DLSResultEnum.DLS_SUCCESS;
			}
			catch (System.Exception exp)
			{
				// Failures are traced, then rethrown as a plain Exception that carries only the
				// message, so callers see neither the original exception type nor its stack.
				DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.ConfigureL3LogCtrl.SetPktAccumulationCount, "+exp.Message);
				throw new System.Exception(exp.Message);
			}
			return DLSResult;			
        }
    }
}
