using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
	#region SS.UMTS.WCDMA.Cell.HSPAChannelizationCodes
	// <summary>
	// HSPA Channelisation codes.
	// </summary>
	[Serializable]
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]  // Hide from Customer
	public class HSPAChannelizationCodes : BaseConfigurationStep
	{
		#region SS.UMTS.WCDMA.Cell.HSPAChannelizationCodes members and methods

		#region Member variables
        /// <summary>
        /// Upper bound for NumHSSCCHCodes and the size of the HS-SCCH code array; Commit sends
        /// element 0 of that array, and element 1 when the array has a second entry.
        /// </summary>
        private const uint MAX_HS_SCCH_CODES = 2;
        /// <summary>
        /// One entry per downlink spreading factor from SF4 to SF256; sizes both the physical
        /// channel array and the OVSF code array.
        /// </summary>
        private const uint MAX_PHYSICAL_CHANNEL_CODES = 7;

        /// <summary>
        /// Not serialized, so after deserialization CellRef is null until a caller sets it again,
        /// and Commit cannot run before then.
        /// </summary>
        [NonSerialized]
        internal Cell CellRef = null;

			// Flags
			private bool m_MaxNumHSPDSCHCodes_IsDirty = true;
			private bool m_numHSSCCHCodes_IsDirty = true;

			// Max Num HSPDSCH code values.
			private uint m_MaxNumHSPDSCHCodes = 10;	
	
			// Number of Codes set values.
			private uint m_numHSSCCHCodes = 1;

			// HS-SCCH Code Numbers
			private uint[] m_HSSCCHCodeNumbers = null;

			// Physical Channel Names
			private AAHSPhysicalChannelEnum[] m_PhysicalChannelSet = null;
			
			// Physical Channelization code value set
			private uint[] m_OVSFChannelCodeSet = null;
			private bool m_OVSFChannelCodeField_IsDirty;
	
			// HICH_RGCH channelisation code
			private uint m_HICH_RGCHvalue=100;
			// AGCH channelisation code
			private uint m_AGCHvalue=204;
		
			// Dirty bit for HICH_RGCH & AGCH
			private bool m_HSUPAChannelizationCode_IsDirty=true;


		#endregion
        #region Properties
        //////////////////////////////////////////////////////
        // Public Properties
        //////////////////////////////////////////////////////
        // Get or sets the MaxNumHSPDSCHCodes.
        // <remarks>
        // Valid Max Num HSPDSCH values: 1-15
        // </remarks>
        public uint MaxNumHSPDSCHCodes
        {
            get { return this.m_MaxNumHSPDSCHCodes; }
            set
            {
                // Check Invalid inputs
                if ((value < 1) || (value > 15))
                    throw (new DLSError("Invalid Max Num HSPDSCH Codes (Valid: 1 to 15). Current value is " + this.m_MaxNumHSPDSCHCodes.ToString()));

                this.m_MaxNumHSPDSCHCodes = value;
                this.m_MaxNumHSPDSCHCodes_IsDirty = true;
            }
        }

        // Gets or sets the number of HS-SCCH codes.
        // <remarks>
        // Valid MaxHSSCCH codes: 1-2
        // </remarks>
        public uint NumHSSCCHCodes
        {
            get { return this.m_numHSSCCHCodes; }
            set
            {
                if ((value < 1) || (value > MAX_HS_SCCH_CODES))
                    throw (new DLSError("Invalid Max Num HS-SCCH Codes (Valid: 1 to " + MAX_HS_SCCH_CODES.ToString() +
                        "). Current value is " + this.m_numHSSCCHCodes.ToString()));

                this.m_numHSSCCHCodes = value;
                this.m_numHSSCCHCodes_IsDirty = true;
            }
        }

        // Gets or sets the HS-SCCH code numbers.
        // <remarks>
        // Because there could be multiple HS-SCCH (up to 2 valid).
        // The HSSCCH code numbers should be set a property array. 
        // Valid code numbers: 0-127
        // </remarks>
        public uint[] HS_SCCHCodeNumbers
        {
            // Returns the live array rather than a copy, so a caller who changes its elements
            // changes what Commit sends without setting the dirty flag.
            get { return (m_HSSCCHCodeNumbers != null) ? m_HSSCCHCodeNumbers : null; }
            set
            {
                // Check Invalid inputs
                for (int i = 0; i < value.Length; i++)
                {
                    // The value[i] < 0 test can never be true for a uint; only the upper bound of
                    // 127 is checked. A null array throws NullReferenceException before any check
                    // runs.
                    if ((value[i] < 0) || (value[i] > 127))
                    {
                        // A rejected array also clears the HS-SCCH dirty flag, so a pending
                        // NumHSSCCHCodes change is dropped from the next Commit.
                        this.m_numHSSCCHCodes_IsDirty = false;
                        throw (new DLSError("Invalid HS-SCCH Code Number (Valid: 1 to 127) for array index " + i.ToString()));
                    }
                }

                this.m_HSSCCHCodeNumbers = value;
                this.m_numHSSCCHCodes_IsDirty = true;
            }
        }

        // Gets or sets the OVSF channelisation code set.
        // <remarks>
        // User can only assign channel code values in this property,
        // while physical channel names defined by HSPA CEs are hidden from user interface.
        // Array size expectation: 7
        // Valid values: 
        //    element 0: [0..3] SF<4>
        //    element 1: [0..7] SF<8>
        //    element 2: [0..15] SF<16>
        //    element 3: [0..31] SF<32>
        //    element 4: [0..63] SF<64>
        //    element 5: [0..127] SF<128>
        //    element 6: [0..255] SF<256>
        // </remarks>
        public uint[] OVSFChannelCodeSet
        {
            get {
                if (this.m_OVSFChannelCodeSet != null)
                {
                        return this.m_OVSFChannelCodeSet;
                }
                else
                {

                    return null; // Not defined
                }
            }
            set
            {
                // Check input
                for (int i = 0 ; i < value.Length ; i++)
                {
                    // The upper bound is 2^(i+2)-1, which gives the spreading factor minus one:
                    // index 0 allows 0..3 (SF4) and index 6 allows 0..255 (SF256). Length is not
                    // checked, and Commit always reads seven entries, so a shorter array fails
                    // there.
                    if ((value[i] < 0) || (value[i] > (uint)(Math.Pow(2, (i + 2)) - 1)))
                    {
                        throw (new DLSError("Invalid OVSF Channel Code Number (Valid: 1 to " + (uint)(Math.Pow(2, (i + 2)) - 1) + ") for array index " + i.ToString()));
                    }
                    
                }

                // Update member
                this.m_OVSFChannelCodeSet = value;

                // Update OVSF and Physical channel name
                this.m_OVSFChannelCodeField_IsDirty = true;
            }
        }

       public uint HICH_RGCH
        {
          
            get { return this.m_HICH_RGCHvalue; }
            set
            {
                // Check input
                if ((value < 0) || (value > 127))
                {
                    throw (new DLSError("Invalid HICH_RGCH Channelisation Code Number (Valid: 0 to 127)"));
                }
                this.m_HICH_RGCHvalue = value;
                this.m_HSUPAChannelizationCode_IsDirty = true;
            }
        }

       public uint AGCH
        {

            get { return this.m_AGCHvalue; }
            set
            {
                // Check input
                if ((value < 0) || (value > 256))
                {
                    throw (new DLSError("Invalid AGCH Channelization code (Valid: 0 to 255)"));
                }
                this.m_AGCHvalue = value;
                this.m_HSUPAChannelizationCode_IsDirty = true;
            }
        }
        #endregion
        /////////////////////////////////////////////////////
		// Constructors.
		/////////////////////////////////////////////////////
        #region Construction and Initialization
        // Constructor
        public HSPAChannelizationCodes(Cell instance)
        {
            this.CellRef = instance;
            this.m_HSSCCHCodeNumbers = new uint[MAX_HS_SCCH_CODES];
            this.m_PhysicalChannelSet = new AAHSPhysicalChannelEnum[MAX_PHYSICAL_CHANNEL_CODES];
            this.m_OVSFChannelCodeSet = new uint[MAX_PHYSICAL_CHANNEL_CODES];
            this.InitializeVars();
            // A new object marks every group dirty, so the first Commit pushes all defaults to the
            // instrument.
            this.SetDirtyBits(true);
        }


        // Initialize Variables
        protected override void InitializeVars()
        {
            this.m_MaxNumHSPDSCHCodes = 10;
            this.m_numHSSCCHCodes = 1;

            // For cell configuration, the default HS-SCCH code numbers will start from 2
            for (uint i = 0; i < MAX_HS_SCCH_CODES; i++)
            {
                // With two codes this gives defaults of 2 and 3.
                this.m_HSSCCHCodeNumbers[i] = i + 2;
            }

            // The physical channel order must match the OVSF code order, because Commit pairs the
            // two arrays by index.
            this.InitPhysicalChannelSet();
            this.InitOVSFChannelCodeSet();

            this.m_HICH_RGCHvalue=100;
            this.m_AGCHvalue=204;
        }

        internal void SetDirtyBits(bool DirtyBitState /* to set */)
        {
            this.m_MaxNumHSPDSCHCodes_IsDirty = DirtyBitState;
            this.m_numHSSCCHCodes_IsDirty = DirtyBitState;
            this.m_OVSFChannelCodeField_IsDirty = DirtyBitState;
            this.m_HSUPAChannelizationCode_IsDirty = DirtyBitState;
        }

        // Important -- the physical channel names are defined as in the same order as in the AA UI
        internal void InitPhysicalChannelSet()
        {
            this.m_PhysicalChannelSet[0] = AAHSPhysicalChannelEnum.AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF4;
            this.m_PhysicalChannelSet[1] = AAHSPhysicalChannelEnum.AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF8;
            this.m_PhysicalChannelSet[2] = AAHSPhysicalChannelEnum.AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF16;
            this.m_PhysicalChannelSet[3] = AAHSPhysicalChannelEnum.AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF32;
            this.m_PhysicalChannelSet[4] = AAHSPhysicalChannelEnum.AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF64;
            this.m_PhysicalChannelSet[5] = AAHSPhysicalChannelEnum.AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF128;
            this.m_PhysicalChannelSet[6] = AAHSPhysicalChannelEnum.AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF256;
        }

        internal void InitOVSFChannelCodeSet()
        {
            // Each default is a quarter of its spreading factor's code range times three, for
            // example SF4 gives 3 and SF256 gives 192; each value doubles from one index to the
            // next.
            this.m_OVSFChannelCodeSet[0] = 3;
            this.m_OVSFChannelCodeSet[1] = 6;
            this.m_OVSFChannelCodeSet[2] = 12;
            this.m_OVSFChannelCodeSet[3] = 24;
            this.m_OVSFChannelCodeSet[4] = 48;
            this.m_OVSFChannelCodeSet[5] = 96;
            this.m_OVSFChannelCodeSet[6] = 192;
        }
        #endregion
		// Configure the Cell with the HSPA channelization codes
		public override DLSResultEnum Commit()
		{
            DLSLogging.FunctionTrace(DLSLogging.EOP);
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
			try
			{
                // The cast assumes the platform handle for this instrument is an AAHSWrapper; if
                // it is not, the cast throws and the catch below rethrows it as DLSError.
                AAHSWrapper DLSWrap = (AAHSWrapper)(this.CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR));

				int CellIndex = CellRef.GetAACellIndex();
				int NodeBIndex = CellRef.GetAANodeBIndex();

				AirAccessHSRNCAPI API = (AirAccessHSRNCAPI)DLSWrap.RNC;
				// If the RNC API is null, nothing is sent, the dirty flags stay set and DLS_ERROR
				// is returned.
				if(API != null)
				{
					if( m_MaxNumHSPDSCHCodes_IsDirty )
					{
						DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex.ToString() + "].Cell[" + CellIndex.ToString() + "].SetHSDSCHChannelParams",
							new object[] {(int)m_MaxNumHSPDSCHCodes, 1}
						);


						// The second argument is always 1.
						API.NodeB[(object)(NodeBIndex)].Cell[(object)(CellIndex)].SetHSDSCHChannelParams((int)m_MaxNumHSPDSCHCodes, 1);
						m_MaxNumHSPDSCHCodes_IsDirty = false;
					}
					if( m_numHSSCCHCodes_IsDirty )
					{
						// Only the third and fourth entries reach the instrument; the first two
						// come from m_HSSCCHCodeNumbers, the second only when that array has two
						// entries. The trace still logs 2 and 3, so the
						// logged values can differ from what is sent.
						int[] SCCHCodeNumberSet = { 2, 3, 6, 7 };

						DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex.ToString() + "].Cell[" + CellIndex.ToString() + "].SetHSSCCHChannelParams",
							new object[] {m_numHSSCCHCodes, 
												SCCHCodeNumberSet[0], 
												SCCHCodeNumberSet[1], 
												SCCHCodeNumberSet[2], 
												SCCHCodeNumberSet[3]}
						);

						API.NodeB[(object)(NodeBIndex)].Cell[(object)(CellIndex)].SetHSSCCHChannelParams((int)m_numHSSCCHCodes, (int)this.m_HSSCCHCodeNumbers[0], 
																												   (this.m_HSSCCHCodeNumbers.Length > 1) ? (int)this.m_HSSCCHCodeNumbers[1] : SCCHCodeNumberSet[1], 
																												   SCCHCodeNumberSet[2], 
																												   SCCHCodeNumberSet[3]);
						m_numHSSCCHCodes_IsDirty = false;
					}
					if( m_OVSFChannelCodeField_IsDirty )
					{
						// Set HS Physical Channels
						// Because the physical channel enum will not be user interface,
						// this index i is functioning always within the valid range 
						for (uint i = 0; i < MAX_PHYSICAL_CHANNEL_CODES; i++)
						{
							DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex.ToString() + "].Cell[" + CellIndex.ToString() + "].SetPhysicalChannelChannelizationCode",
								new object[] {this.m_PhysicalChannelSet[i], this.m_OVSFChannelCodeSet[i]}
							);

							// Each spreading factor is sent as a separate call; if one call throws
							// partway, the flag stays set and all seven are sent again on the next
							// Commit.
							API.NodeB[(object)(NodeBIndex)].Cell[(object)(CellIndex)].SetPhysicalChannelChannelizationCode((AAHS_PHYSICAL_CHANNEL_ENUM)this.m_PhysicalChannelSet[i], (int)this.m_OVSFChannelCodeSet[i]);
						}

						m_OVSFChannelCodeField_IsDirty = false;
					}
					if( m_HSUPAChannelizationCode_IsDirty )
					{
						
						DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex.ToString() + "].Cell[" + CellIndex.ToString() + "].SetPhysicalChannelChannelizationCode",
							new object[] {AAHS_PHYSICAL_CHANNEL_ENUM.AAHS_PHYSICAL_CHANNEL_HICH_RGCH,m_HICH_RGCHvalue}
						);

						API.NodeB[(object)(NodeBIndex)].Cell[(object)(CellIndex)].SetPhysicalChannelChannelizationCode(AAHS_PHYSICAL_CHANNEL_ENUM.AAHS_PHYSICAL_CHANNEL_HICH_RGCH,(int)m_HICH_RGCHvalue);

					    DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex.ToString() + "].Cell[" + CellIndex.ToString() + "].SetPhysicalChannelChannelizationCode",
							new object[] { AAHS_PHYSICAL_CHANNEL_ENUM.AAHS_PHYSICAL_CHANNEL_AGCH, m_AGCHvalue }
						);

						API.NodeB[(object)(NodeBIndex)].Cell[(object)(CellIndex)].SetPhysicalChannelChannelizationCode(AAHS_PHYSICAL_CHANNEL_ENUM.AAHS_PHYSICAL_CHANNEL_AGCH, (int)m_AGCHvalue);
						
						m_HSUPAChannelizationCode_IsDirty=false;
					}
                    else
                    {
                        // This message is logged only when the HSUPA group alone is clean; the
                        // earlier groups are not considered.
                        DLSLogging.Trace("Dirty Bit was disabled So Could not Commit");
                    }
					// Success is reported even when no group was dirty and nothing was sent.
					Result = DLSResultEnum.DLS_SUCCESS;
				}
			}
			catch(Exception e)
			{
				// The original exception is kept only as message text, appended with no separator.
				throw(new DLSError(@"Error occurred during UMTS.WCDMA.Cell.HSPAChannelizationCodes" + e.Message));
			}

			return Result;
		}

        public DLSResultEnum Commit(uint MaxNumHSPDSCHCodes, uint numHSSCCHCodes, uint[] HSSCCHCodeNumbers, uint[] OVSFChannelCodeSetValues)
        {
            this.MaxNumHSPDSCHCodes = MaxNumHSPDSCHCodes;
            this.NumHSSCCHCodes = numHSSCCHCodes;
            this.HS_SCCHCodeNumbers = HSSCCHCodeNumbers;
            // A null OVSF argument keeps the current set. A null HS-SCCH argument is not handled
            // this way and throws inside the setter.
            this.OVSFChannelCodeSet = OVSFChannelCodeSetValues ?? this.OVSFChannelCodeSet;

            return this.Commit();
        }

        public DLSResultEnum Commit(uint MaxNumHSPDSCHCodes, uint numHSSCCHCodes, uint[] HSSCCHCodeNumbers, uint[] OVSFChannelCodeSetValues, uint HICH_RGCHvalue, uint AGCHValue)
        {
            this.MaxNumHSPDSCHCodes = MaxNumHSPDSCHCodes;
            this.NumHSSCCHCodes = numHSSCCHCodes;
            this.HS_SCCHCodeNumbers = HSSCCHCodeNumbers;
            this.OVSFChannelCodeSet = OVSFChannelCodeSetValues ?? this.OVSFChannelCodeSet;
            this.HICH_RGCH = HICH_RGCHvalue;
            this.AGCH = AGCHValue;

            return this.Commit();
        }

        public enum AAHSPhysicalChannelEnum : int
        {
            AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF4 = 8,
            AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF8 = 9,
            AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF16 = 10,
            AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF32 = 11,
            AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF64 = 12,
            AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF128 = 13,
            AAHS_PHYSICAL_CHANNEL_DL_DPDCH_SF256 = 14,
        }
		#endregion
	}
	#endregion

	#region SS.UMTS.WCDMA.Cell.ConfigureHSPAChannelizationCodes
	/// <summary>
	/// User visible <see cref="HSPAChannelizationCodes"/> configuration step.
	/// Use HSPAChannelizationCodes to configure the HS-PA channelisation codes of AA for HSPA custom cell configuration.
	/// </summary>
	///<remarks>
	/// For detail usage of <see cref="HSPAChannelizationCodes"/>, see the HSPA Cell Examples for more usages.
	///</remarks>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
	public class ConfigureHSPAChannelizationCodes : HSPAChannelizationCodes
	{
		/// <summary>
		/// This constructor already runs the base constructor, so setting CellRef again is
		/// redundant but harmless.
		/// </summary>
		public ConfigureHSPAChannelizationCodes(Cell instance) : base(instance) { this.CellRef = instance; }
	}
	#endregion

	#region SS.UMTS.WCDMA.Cell.BarredState
	[Serializable]
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public class BarredState : BaseConfigurationStep
	{
		#region Member variables

		// Cell-Barred State
		private bool m_cellBarred = false;
		private bool m_cellBarred_IsDirty = false;
        [NonSerialized]
        internal Cell CellRef = null;

		#endregion

		#region Public Properties

		public bool CellBarredState
		{
			get { return this.m_cellBarred; }
			set
			{
				// Modify value & set dirty-bit on change
				if (!this.m_cellBarred.Equals(value)) // Check for change
				{
					this.m_cellBarred = value;
					this.m_cellBarred_IsDirty = true;
				}
			}
		}
		#endregion
        #region Construction and Initialize
		public BarredState (Cell instance) 
        {
            this.CellRef = instance;
            this.InitializeVars();
		}


		// Initialize Variables
		protected override void InitializeVars()
		{
			this.m_cellBarred = false;
			// A new object is dirty, so the first Commit writes the not-barred state even though
			// it was never changed.
			this.SetDirtyBits(true);
		}

		internal void SetDirtyBits(bool DirtyBitState /* to set */)
		{
			this.m_cellBarred_IsDirty = DirtyBitState;
		}

        #endregion
		public override DLSResultEnum Commit()
		{
			DLSResultEnum Result = DLSResultEnum.DLS_SUCCESS;

			try
			{
				// Only call if dirty bit was set
				if (this.m_cellBarred_IsDirty)
				{
					// This assumes two cells per NodeB, using 1-based indices: NodeB 2, Cell 1
					// gives bit (2-1)*2+(1-1)=2.
					int GlobalCellIndex = (CellRef.GetAANodeBIndex() - 1) * 2 + (CellRef.GetAACellIndex() - 1);

					if (this.m_cellBarred) // Cell = Barred
					{
						// Only this cell's bit changes; bits for other cells in the shared list
						// are kept.
						this.CellRef.WCDMARef.UMTSRef.BarredCellManager.BarredCellList |= (UMTS.UMTS_CELL_ID_BITMAP_ENUM)((uint)0x0001 << GlobalCellIndex); // Mark this cell as Barred
					}
					else // Cell = Not-Barred
					{
						// Remove this cell from barred list
						this.CellRef.WCDMARef.UMTSRef.BarredCellManager.BarredCellList = this.CellRef.WCDMARef.UMTSRef.BarredCellManager.BarredCellList & (UMTS.UMTS_CELL_ID_BITMAP_ENUM)(~((uint)0x0001 << GlobalCellIndex));
					}
					// The manager is committed before the SIB3 and SIB4 updates; if one of those
					// throws, the bitmap has already been applied and the dirty flag stays set.
					this.CellRef.WCDMARef.UMTSRef.BarredCellManager.Commit();

					// Update banned cell flags
					this.CellRef.RRC.SIB3.Commit("cellBarredChoice", (this.m_cellBarred) ? 0 : 1, 1);	// Barred/notBarred selection
					this.CellRef.RRC.SIB4.Commit("cellBarredChoice", (this.m_cellBarred) ? 0 : 1, 1);	// Barred/notBarred selection

					// Update AccessClassBarredList
					for (int loopcount = 0; loopcount < 16; loopcount++)
					{
						// Access classes are indexed from 1 to 16, and every one is set to the
						// same value as the cell.
						this.CellRef.RRC.SIB3.Commit("accessClassBarred", (this.m_cellBarred) ? 0 : 1, loopcount+1);
					}


					this.m_cellBarred_IsDirty = false;
					Result = DLSResultEnum.DLS_SUCCESS;
				}
			}
			catch(Exception e)
			{
				throw(new DLSError(@"Error occurred during UMTS.WCDMA.Cell.RRC.BarredState" + e.Message));
			}

			// A clean object returns DLS_SUCCESS; nothing needed committing.
			return Result;
		}
		public DLSResultEnum Commit(bool cellBarred)
		{
			this.CellBarredState = cellBarred;
			return this.Commit();
		}
	}
	#endregion

	#region SS.UMTS.WCDMA.Cell.ConfigureBarredState
	/// <summary>
	/// User visible <see cref="BarredState"/> configuration step.
	/// Use BarredState to configure the Barred state of a WCDMA cell (i.e. NodeB 1/2 Cell Alpha 1/2).
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
	public class ConfigureBarredState : BarredState
	{
		public ConfigureBarredState(Cell instance) : base(instance) { this.CellRef = instance; }
	}
	#endregion


}
