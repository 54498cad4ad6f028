/*
 * Holds up to three RRC connection reject response settings and sends them to the E2010 network
 * emulator's eNodeB as a single "rejected" response configuration. Callers set ResponseNum first
 * and then the response array, because the array setter checks its entries against the current
 * ResponseNum. Commit reads both values, copies the first ResponseNum entries into the eAirAccess
 * types and calls the eNodeB selected by eNodeBRef.eNodeBIndex. The overload Commit(int, array)
 * runs those setters in the required order before committing.
 */
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
	using System;
	using eAirAccess.API;
	using System.ComponentModel;
	using eAirAccessInterfaces;
	using System.Windows.Forms;
	using DevelopmentLibraryServices;
	using DevelopmentLibraryServices.Instruments;


	/// <summary>
	/// DevLib Step for Customize RRC Connection Rejection configuration
	/// </summary>
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Serializable]
	public class CustomizeRRCConnectionRejectConfiguration : BaseConfigurationStep
	{
		/// <summary>
		/// Not serialized, so a deserialized step has no eNodeB reference until one is assigned,
		/// and Commit would fail when it reaches the emulator.
		/// </summary>
		[NonSerialized]
		internal eNodeB eNodeBRef = null;
		public CustomizeRRCConnectionRejectConfiguration(eNodeB instance)
		{
			this.eNodeBRef = instance;
            this.InitializeVars();
		}

		/// <summary>
		/// Validated values for one reject response. Each setter throws DLSException and keeps the
		/// old value when the input is out of range.
		/// </summary>
		[Serializable]
		public class RRCConnectionResponsePerCfg
		{
			private int m_ConnRespPreDelay;
			private short m_ConnRespRepetition;
			private short m_ConnRespRejWaitTime;

			public RRCConnectionResponsePerCfg()
			{
				this.m_ConnRespPreDelay = 0;
				// A repetition of -1 is the lowest value the setter allows. A repetition of 0 is
				// what the outer array check requires on every entry before the last one.
				this.m_ConnRespRepetition = -1;
				this.m_ConnRespRejWaitTime = 10;
			}

			public int ConnRespPreDelay
			{
					// range [0,100]
				get
				{
					return this.m_ConnRespPreDelay;
				}
				set
				{
					if ((value >= 0) && (value <= 100))
					{
						this.m_ConnRespPreDelay = value;
					}
					else
					{
						throw new DLSException("Range: [0, 100]");
					}
				}
			}
			public short ConnRespRepetition
			{
					// range [-1, 254]
				get
				{
					return this.m_ConnRespRepetition;
				}
				set
				{
					if ((value >= -1) && (value <= 254))
					{
						this.m_ConnRespRepetition = value;
					}
					else
					{
						throw new DLSException("Range:  [-1, 254]");
					}
				}
			}
			public short ConnRespRejWaitTime
			{
					// range [1, 16]
				get
				{
					return this.m_ConnRespRejWaitTime;
				}
				set
				{
					if ((value >= 1) && (value <= 16))
					{
						this.m_ConnRespRejWaitTime = value;
					}
					else
					{
						throw new DLSException("Range:   [1, 16]");
					}
				}
			}
		
		}
	
		/// <summary>
		/// Sets both the array size created in InitializeVars and the upper limit for ResponseNum
		/// and the array validation.
		/// </summary>
		private const int MAX_RRCReject_NUMS = 3;
		
		private int	m_ResponseNum;
		private RRCConnectionResponsePerCfg[]	m_RRCConnectionResponsePerCfg;
		
		public int ResponseNum
		{
			get
			{
				return this.m_ResponseNum;
			}
			set
			{
				// Only values above 3 are rejected here. The value sets how many entries the array
				// setter checks and how many entries Commit sends.
				if(value <= MAX_RRCReject_NUMS)
				{
					this.m_ResponseNum = value;
				}
				else
				{
					throw new DLSException("Error: support max 3 configures per time");
				}
			}
		}


		/// <summary>
		/// RRCConnection Deny Configuration
		/// </summary>
		public RRCConnectionResponsePerCfg[]	RRCConnectionResponseConfiguration
		{
			get
			{
				return this.m_RRCConnectionResponsePerCfg;
			}
			set
			{
				base.ValidateArray(value,MAX_RRCReject_NUMS);
				// interal check
				if((this.m_ResponseNum > 1))
				{
					RRCConnectionResponsePerCfg[] tempRefArray0 = value;
					for(int i=0; i< (this.m_ResponseNum -  1); i++)
					{
						if(tempRefArray0[i].ConnRespRepetition  == 0)
						{
							continue;
						}
						else
						{
							throw new DLSException("When ResponseNum > 1, ConnRespRepetition parameter before the last one, should always be 0");
						}
					}

					// passed check, then do assignment
					this.m_RRCConnectionResponsePerCfg = value;
				}
				else
				{
					this.m_RRCConnectionResponsePerCfg = value;
				}
			}
		}

		protected override void InitializeVars()
		{
			// The default is a single response. All three slots are still filled with default
			// objects, so Commit can index any slot up to ResponseNum without meeting nulls.
			this.m_ResponseNum = 1;
			
			// only 1 RRC Reject by default
			this.m_RRCConnectionResponsePerCfg = new RRCConnectionResponsePerCfg[MAX_RRCReject_NUMS];
			for(int i=0; i< MAX_RRCReject_NUMS; i++)
			{
				this.m_RRCConnectionResponsePerCfg[i] = new RRCConnectionResponsePerCfg();
			}
		}


		public override DLSResultEnum Commit()
		{
			DLSResultEnum ReturnValue = DLSResultEnum.DLS_ERROR;
			try
			{

				// Fetches the eAirAccess API object from the selected platform's network emulator
				// entry. A missing or different instrument fails here and is reported through the
				// catch below.
				eAirAccess.API.eAirAccessAPI eAA = ((CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
				DLSMain.InstrumentAPITrace("eAA.LTE.CustomizeRRCConnectionRejectConfiguration: " + "ResponseNum" + this.m_ResponseNum);
				eAARRCConnectionRequestResponseConfig objRRCConnectionRequestEventConfigure = new eAARRCConnectionRequestResponseConfig();
				// The response type is always Rejected, whatever values are configured.
				objRRCConnectionRequestEventConfigure.Response = eAARRCConnectionRequestResponseEnum.eARACRR_Rejected;
				objRRCConnectionRequestEventConfigure.ResponseNum = this.m_ResponseNum;
				// Sizing the array to ResponseNum means entries beyond that count are never sent
				// to the emulator.
				eAARRCConnectionResponsePerCfg[]tempRefArray0 = new eAARRCConnectionResponsePerCfg[this.m_ResponseNum];
				for(int i=0; i<this.m_ResponseNum; i++)
				{
					tempRefArray0[i] = new eAARRCConnectionResponsePerCfg();
				}
				for(int i=0; i<this.m_ResponseNum; i++)
				{
					tempRefArray0[i].ConnRespPreDelay = this.m_RRCConnectionResponsePerCfg[i].ConnRespPreDelay;
					tempRefArray0[i].ConnRespRepetition = this.m_RRCConnectionResponsePerCfg[i].ConnRespRepetition;
					tempRefArray0[i].ConnRespRejWaitTime = this.m_RRCConnectionResponsePerCfg[i].ConnRespRejWaitTime;
				}
				objRRCConnectionRequestEventConfigure.RRCConnectionRespPerCfg = tempRefArray0;
			
				eAA.LTE.eNodeB[this.eNodeBRef.eNodeBIndex].CustomizeRRCConnectionRequestEventConfigure(objRRCConnectionRequestEventConfigure);
				ReturnValue = DLSResultEnum.DLS_SUCCESS;
			}
			catch(Exception ex)
			{
				// Every failure is rethrown as a DLSException that keeps only the inner message,
				// so the original exception type and stack trace are lost to callers.
				throw new DLSException("Error occurred during CustomizeRRCConnectionRejectConfiguration : " + "Exception " + ex.Message);
			}
			return ReturnValue;
		}
		public virtual DLSResultEnum Commit(int iResponseNum, RRCConnectionResponsePerCfg[] iRRCConnectionResponseConfiguration)
		{
			// ResponseNum is assigned before the array so that the array setter validates against
			// the new count.
			this.ResponseNum = iResponseNum;
			this.RRCConnectionResponseConfiguration = iRRCConnectionResponseConfiguration;
	
			return this.Commit ();
		}
	}
}
