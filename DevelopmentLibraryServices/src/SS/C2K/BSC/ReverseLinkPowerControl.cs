/*
 * Holds reverse-link power control test settings and the preamble digital gain switch for one BSC,
 * and pushes them to the network emulator on Commit. Property setters mark a dirty flag for their
 * group, and Commit sends only dirty groups before clearing each flag. It uses the SR3452 handle
 * on the 8100 Q-series platform and the E2010 instrument otherwise. The Commit overloads assign
 * through the properties first, so their values are marked dirty before the push.
 * ConfigureReverseLinkPowerControl is the COM-visible, browsable form of the same class.
 */
using System;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.C2K.BSC;

using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.C2K.BSC
{

    [Serializable()]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class ReverseLinkPowerControl : BaseConfigurationStep
	{
		#region Public Enumerations
		/// <summary>
		/// Values 0 to 3 are passed to the instrument by number as AAReversePCModeEnum, so they
		/// must line up with that enum's values.
		/// </summary>
		public enum ReverseBitPatternEnum  
		{ 
			AAReversePC_BitPattern_AllUp = 0,
			AAReversePC_BitPattern_AllDown = 1,
			AAReversePC_BitPattern_Alternating = 2,
			AAReversePC_BitPattern_Sawtooth = 3
		};
		#endregion

		#region Public Member 
		public bool EnableTest
		{
			get { return m_EnableTest;}
			// EnableTest and BitPattern share one dirty flag, so both values are sent together on
			// the next Commit even if only one changed.
			set { m_EnableTest = value;
				m_ReverseLinkPower_IsDirty = true;
			}		
		}
		 
		public ReverseBitPatternEnum BitPattern
		{
			get { return m_RevBitPattern;}
			set { m_RevBitPattern = value;
					m_ReverseLinkPower_IsDirty = true;
			}
		}

		public bool RxDigitalGainEnable
		{
			get { return m_RxDigGainEnable;}
			set 
			{ m_RxDigGainEnable = value;
				// The gain switch has its own dirty flag, so Commit can send it without resending
				// the power-control test settings.
				m_RxDigGainEnable_IsDirty = true;
			}
		}
		#endregion

		#region Internal Members
		[NonSerialized] internal BSC BSCRef = null;
		#endregion

		#region Private Members
		private  bool m_EnableTest;
		private  ReverseBitPatternEnum m_RevBitPattern;
		bool m_ReverseLinkPower_IsDirty;
		private bool m_RxDigGainEnable;
		bool m_RxDigGainEnable_IsDirty;
		#endregion //Private Members


		public ReverseLinkPowerControl(BSC instance)
		{
			BSCRef = instance;			
			InitializeVars();
		}

		protected override void InitializeVars()
		{
			m_EnableTest = false;
			m_RxDigGainEnable = false;
			// The defaults are the test disabled with pattern AllDown (1). SetDirtyBits(false)
			// keeps these defaults from being sent until a setter or overload marks them.
			m_RevBitPattern = ReverseBitPatternEnum.AAReversePC_BitPattern_AllDown;
			SetDirtyBits(false);
		}

		/// <summary>
		/// Sets only the power-control test flag; the digital gain flag is left as it is.
		/// </summary>
		internal void SetDirtyBits(bool DirtyBitState)
		{
			m_ReverseLinkPower_IsDirty = DirtyBitState;
		}

		public override DLSResultEnum Commit()
		{
			DLSResultEnum result = DLSResultEnum.DLS_ERROR;
			try
			{
				object eAAObject;
				if(m_ReverseLinkPower_IsDirty)
				{
					DLSMain.InstrumentAPITrace(
						"eAA.CDMA.BSC["+ (BSCRef.BSCIndex+1) +"].ConfigureReverseLinkPowerControlTest",
						m_EnableTest,m_RevBitPattern);
					// On the 8100 Q-series the handle is an untyped object from the platform, cast
					// through IAirAccessAPI to reach the BSC collection. Other platforms use the
					// E2010 wrapper's eAirAccessAPI object.
					if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == BSCRef.C2KRef.DLSRef.m_PlatformType)
					{
						eAAObject = BSCRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
						((Miroria.AirAccessLib30.IAABSC)((Miroria.AirAccessLib30.IAABSCCollection)((Miroria.AirAccessLib30.IAirAccessAPI)eAAObject).BSC)[(BSCRef.BSCIndex+1)]).ConfigureReverseLinkPowerControlTest(
							this.m_EnableTest,(Miroria.AirAccessLib30.AAReversePCModeEnum)((int)this.m_RevBitPattern));
					}
					else
					{
						eAirAccess.API.eAirAccessAPI eAA = ((CeAirAccess)BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
						((Miroria.AirAccessLib30.IAABSC)eAA.CDMA.BSC[(BSCRef.BSCIndex+1)]).ConfigureReverseLinkPowerControlTest(
							this.m_EnableTest, (Miroria.AirAccessLib30.AAReversePCModeEnum)((int)this.m_RevBitPattern));
					}
				
					// Cleared only after the instrument call returns, so a call that throws leaves
					// the group dirty and the next Commit sends it again.
					m_ReverseLinkPower_IsDirty = false;
				}
				if (m_RxDigGainEnable_IsDirty)
				{
					DLSMain.InstrumentAPITrace(
						"eAA.CDMA.BSC["+ (BSCRef.BSCIndex+1) + "].EnableAdjustRxDigitGainForMSPreamble",
						m_RxDigGainEnable);
					if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == BSCRef.C2KRef.DLSRef.m_PlatformType)
					{
						eAAObject = BSCRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
						((Miroria.AirAccessLib30.IAABSC)((Miroria.AirAccessLib30.IAABSCCollection)((Miroria.AirAccessLib30.IAirAccessAPI)eAAObject).BSC)[(BSCRef.BSCIndex+1)]).EnableAdjustRxDigitGainForMSPreamble(this.m_RxDigGainEnable);
					}
					else
					{
                        eAirAccessAPI eAA = ((CeAirAccess)BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
						((Miroria.AirAccessLib30.IAABSC)eAA.CDMA.BSC[(BSCRef.BSCIndex+1)]).EnableAdjustRxDigitGainForMSPreamble(this.m_RxDigGainEnable);
					}
					m_RxDigGainEnable_IsDirty = false;
				}
				result = DLSResultEnum.DLS_SUCCESS;
			}

			catch (Exception e)
			{
				// Failures are wrapped in DLSException, so Commit returns DLS_SUCCESS or throws.
				// With nothing dirty it returns DLS_SUCCESS without touching BSCRef or the
				// instrument.
				throw new DLSException(e);
			}			
			return result;
		}

		public DLSResultEnum Commit(bool EnableTest, ReverseBitPatternEnum BitPattern)
		{
			// Assigning through the properties rather than the fields is what marks the group
			// dirty before Commit runs.
			this.EnableTest = EnableTest;
			this.BitPattern = BitPattern;
			return Commit();

		}
		public DLSResultEnum Commit (bool EnableRxDigitalGain)
		{
			RxDigitalGainEnable = EnableRxDigitalGain;
			return Commit();
		}
		
	}
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureReverseLinkPowerControl : ReverseLinkPowerControl
    {
        public ConfigureReverseLinkPowerControl(BSC instance)
            : base(instance)
        {
        }
    }
}
