/*
 * SI13 buffers one integer and, on Commit, writes it as the si13_disable_tx_integration byte of a
 * new SystemInfoGerted13 struct. It then sends that struct to the network emulator under the field
 * name SI13DisableTxIntegration. A dirty flag raised by the Value setter gates the send, and
 * ConfigureSI13 is the browsable, COM-visible form.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using DevelopmentLibraryServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
	[Serializable]
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public class SI13 : BaseConfigurationStep
	{
		private bool m_FieldIsDirty;
		private int m_Value;

		public int Value
		{
			set
			{
				this.m_Value=value;
				this.m_FieldIsDirty=true;
			}
			get
			{
				return this.m_Value;
			}
		}
		[NonSerialized]
		internal Cell BTSRef = null;

		public SI13(Cell instance)
		{
			this.BTSRef = instance;
			this.InitializeVars();
		}

		protected override void InitializeVars()
		{
			// Starts clean, so Commit sends nothing until Value is assigned; assigning 0 still
			// marks the step dirty.
			this.m_FieldIsDirty = false;
			this.m_Value = 0;
		}

		public override DLSResultEnum Commit()
		{
			DLSResultEnum Result = DLSResultEnum.DLS_ERROR;

			if (this.m_FieldIsDirty)
			{
                object[] oParams;
                AAHSWrapper DLSWrapper = (AAHSWrapper)(this.BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR));
				AirAccessHSLib.GERANNEAPI API = (AirAccessHSLib.GERANNEAPI)(DLSWrapper.GERANNE);
				oParams = new object[] {DLSLogging.DLSFilter.DLS_FUNC, "m_SI13_Field_IsDirty : ", this.m_FieldIsDirty};
				DLSLogging.Trace(oParams);
				oParams = new object[] {DLSLogging.DLSFilter.DLS_FUNC, "m_SI13_Field : ", this.m_Value};
				DLSLogging.Trace(oParams);
                // this is the entire SIB13 struct, but we're only going to set 1 field in it
                AAHSLib.SystemInfoGerted13 EntireSIB13 = new AAHSLib.SystemInfoGerted13();
                // In an unchecked context the cast keeps only the low eight bits, so a Value of
                // 300 sends 44.
                EntireSIB13.si13_disable_tx_integration = (byte)this.m_Value;
                ((IGERANNEAPI)API).SetSIB13Field("SI13DisableTxIntegration", EntireSIB13);
                // There is no try block, so a failed send propagates unwrapped and leaves the flag
                // set for a retry.
                this.m_FieldIsDirty = false;
			}
			Result = DLSResultEnum.DLS_SUCCESS;

			return Result;
		}
	}

    [Serializable]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ConfigureSI13 : SI13
    {
        public ConfigureSI13(Cell instance) : base(instance) { this.BTSRef = instance; }
	}

}
