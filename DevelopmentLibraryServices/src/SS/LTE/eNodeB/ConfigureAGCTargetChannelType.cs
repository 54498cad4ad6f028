using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
	/// <summary>
    ///  Serialized Copy of ConfigureAGCTargetChannelType
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ConfigureAGCTargetChannelType : BaseConfigurationStep 
	{
		/// <summary>
		/// Values are assigned straight to the emulator's AgcTargetChannelType property, so their
		/// numbers must match what it expects.
		/// </summary>
		public enum AGCTargetChannelTypeEnum
		{
			AGCTargetChannel_prach = 0,			
			AGCTargetChannel_pucch = 1,
			AGCTargetChannel_pusch = 2,			   
			AGCTargetChannel_any = 3,			
		}

		/// <summary>variables representing fields in this class</summary>
        private AGCTargetChannelTypeEnum m_AgcTargetChannelType;
		private bool m_AgcTargetChannelType_IsDirty;

        public AGCTargetChannelTypeEnum AgcTargetChannelType
		{
            get { return m_AgcTargetChannelType; }
			set
			{
                m_AgcTargetChannelType = value;
				m_AgcTargetChannelType_IsDirty = true;
			}
		}

		/// <summary>
        /// This reference is to refer to the aAA PHY Object. This is specifically for those
        /// configuration objects that are associated with PHY Layer. Since there is a single
        /// instance of PHY in a Platform, this reference can be used to access the associated
        /// instrument hardware to perform PHY layer specific configuration (or to Commit)
        /// </summary>
		[NonSerialized]
		internal PHY PHYRef = null;

		public ConfigureAGCTargetChannelType(PHY instance)
		{
			PHYRef = instance;
			InitializeVars();
		}
		/// <summary>
		/// Marking the default dirty means the first Commit sends PUSCH even if the property was
		/// never set.
		/// </summary>
		protected override void InitializeVars()
		{
            m_AgcTargetChannelType = AGCTargetChannelTypeEnum.AGCTargetChannel_pusch;

            //Set Dirty Bits for Property Boundary Checking
			SetDirtyBits(true);
		}

		internal void SetDirtyBits(bool DirtyBitState)
		{
			//Set the dirty value flags to user specified value - CALL WITH TRUE:=Enable Boundary Checking
			//FALSE := DISABLE Boundary Checking

			m_AgcTargetChannelType_IsDirty = DirtyBitState;
		}

		/// <summary>
		/// Invoking Commit() causes a property to be committed or transmitted only
		/// if that property is marked "dirty" using a setter or called from another method that
		/// initializes the properties outside of a setter. This allows testing IF a property
		/// was set previously and transmitted to the Platform or not
		/// </summary>
		public override DLSResultEnum Commit()
		{
			// The instrument lookup runs before the dirty check, so a missing instrument fails
			// even when nothing would be sent.
			DLSResultEnum result = DLSResultEnum.DLS_ERROR;
			//Get Hardware instance
			CeAirAccess instHandle = (CeAirAccess)this.PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
			
			//Get instance to eAirAccess API object
			eAirAccess.API.eAirAccessAPI api = instHandle.m_eAAObj;
			// The flag is cleared before the assignment, so if the instrument throws, the next
			// Commit will not retry.
			if(this.m_AgcTargetChannelType_IsDirty)
			{
				//Clear Dirty Bits
				m_AgcTargetChannelType_IsDirty = false;                
                DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + this.PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].AgcTargetChannelType", this.m_AgcTargetChannelType);
                api.LTE.eNodeB[this.PHYRef.eNodeBRef.eNodeBIndex].AgcTargetChannelType = this.m_AgcTargetChannelType;
			}
			//Success
			result = DLSResultEnum.DLS_SUCCESS;
			return result;
		}

        /// <summary>
        /// Setting the property marks it dirty, so this overload always sends, even when the value
        /// is unchanged.
        /// </summary>
        public DLSResultEnum Commit(AGCTargetChannelTypeEnum AgcTargetChannelType)
		{
            this.AgcTargetChannelType = AgcTargetChannelType;
			return Commit();
		}

	}
}
