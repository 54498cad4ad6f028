/*
 * Holds GSM cell settings until Commit pushes them to the network emulator. SI3 buffers one named
 * SI3 field and an integer, and on Commit writes them into the cell's BTS through the BSC
 * interface. ConfigureGSMAMRFilePath buffers a file path and sends it through the GERANNE
 * interface. Each step keeps a dirty flag that the setters raise and a successful Commit clears,
 * so unchanged settings are not re-sent and a clean Commit still returns DLS_SUCCESS.
 * ConfigureSIB3 is the browsable, COM-visible form of SI3.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
	[Serializable]
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public class SI3 : BaseConfigurationStep
	{
		#region Member Properites
		private string m_SI3Field;
		private int m_FieldValue;
		/// <summary>
		/// Shared by SIBField and FieldValue, so changing either one resends both together.
		/// </summary>
		private bool m_SIBField_IsDirty;
        [NonSerialized]
        internal Cell BTSRef = null;
		#endregion

		#region Public Properites
		public string SIBField
		{
			set
			{
				this.m_SI3Field = value;
				this.m_SIBField_IsDirty=true;
			}
			get
			{
				return this.m_SI3Field;
			}
		}

		public int FieldValue
		{
			set
			{
				this.m_FieldValue=value;
				this.m_SIBField_IsDirty=true;
			}
			get
			{
				return this.m_FieldValue;
			}
		}
		#endregion
        #region Constructor and Initializers
		public SI3(Cell instance)
		{
			this.BTSRef = instance;
			this.InitializeVars();
		}

		protected override void InitializeVars()
		{
			this.m_SIBField_IsDirty = false;	

			this.m_SI3Field = String.Empty;
			this.m_FieldValue = 0;
		}
        #endregion
        #region Commit Configuration
		public override DLSResultEnum Commit()
		{
			DLSResultEnum Result = DLSResultEnum.DLS_ERROR;

			// A clean step skips the instrument entirely and does not even fetch the handle.
			if (this.m_SIBField_IsDirty)
			{
                AAHSWrapper DLSWrap = (AAHSWrapper)(this.BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR));

                GERANNEBSC APIRNC = (GERANNEBSC)DLSWrap.GERANNEBSC;

                DLSMain.InstrumentAPITrace("AAHS.GERANNE.BSC.BTS[" + (this.BTSRef.BTSIndex + 1).ToString() + "].InsertSibFieldValue",
                                       new object[] { GERAN_SIB_TYPE.Aeroflex_GERAN_SIB_TYPE_3, this.m_SI3Field, this.m_FieldValue }
                );

                // The +1 offset makes a BTSIndex of 0 address BTS[1], matching the traced name.
                APIRNC.BTS[this.BTSRef.BTSIndex + 1].InsertSibFieldValue(GERAN_SIB_TYPE.Aeroflex_GERAN_SIB_TYPE_3, this.m_SI3Field, this.m_FieldValue);
				// Cleared only after the call returns. If the call throws, the flag stays set and
				// the exception reaches the caller unwrapped, so the next Commit retries.
				this.m_SIBField_IsDirty = false;
			}
			Result = DLSResultEnum.DLS_SUCCESS;

			return Result;
		}
		
		/// <summary>
		/// Both setters mark the step dirty, so this overload always sends, even when the values
		/// are unchanged.
		/// </summary>
		public DLSResultEnum Commit(string SIBField, int Value)
		{
			this.SIBField = SIBField;
			this.FieldValue = Value;
			return this.Commit();
		}
		#endregion
	}

	[Serializable]
	[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ConfigureSIB3 : SI3
	{
        public ConfigureSIB3(Cell instance)
            : base(instance)
        {
            this.BTSRef = instance;
        }
	}

    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureGSMAMRFilePath : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell BTSRef = null;
        private string m_AMRFilePath;
        private bool m_AMRFilePath_IsDirty;

        public string AMRFilePath
        {
            set
            {
                this.m_AMRFilePath = value;
                this.m_AMRFilePath_IsDirty = true;
            }
            get
            {
                return this.m_AMRFilePath;
            }
        }

        public ConfigureGSMAMRFilePath(Cell instance)
		{
			this.BTSRef = instance;
			this.InitializeVars();
		}

        protected override void InitializeVars()
        {
            this.m_AMRFilePath = "";
            // A new step is clean, so Commit sends nothing until AMRFilePath is assigned.
            SetDirtyBits(false);
        }

        internal void SetDirtyBits(bool DirtyBitState /* to set */)
        {
            this.m_AMRFilePath_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            try
            {
                // Unlike SI3, this step fetches the handle and the GERANNE interface on every
                // Commit, so a failure there surfaces even when nothing is dirty.
                AAHSWrapper DLSWrapper = (AAHSWrapper)(this.BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR));
                AirAccessHSLib.GERANNEAPI API = (AirAccessHSLib.GERANNEAPI)DLSWrapper.GERANNE;

                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "m_AMRFilePath_IsDirty : ", m_AMRFilePath_IsDirty);
                if (m_AMRFilePath_IsDirty)
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "m_AMRFilePath : ", m_AMRFilePath);
                    API.SetGSMAMRFilePath(m_AMRFilePath);
                    m_AMRFilePath_IsDirty = false;
                }

                Result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Any failure, including a bad cast of the instrument handle, is rethrown as a
                // DLSError and leaves the dirty flag set.
                throw new DLSError(ex);
            }
            return Result;
        }
    }
}
