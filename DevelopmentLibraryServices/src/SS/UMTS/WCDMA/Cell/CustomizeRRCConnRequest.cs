using System;
using System.Runtime.InteropServices; // For ComVisible attribute.
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)] // So that this won't be seen in Intellisense
	[Browsable(false)]
	public class CustomizeRRCConnRequest : BaseConfigurationStep
	{
		#region Public_Vars

		/// <summary>
		/// Tells the emulator how to answer an incoming RRC connection request; the numeric values
		/// are written as one byte to the instrument.
		/// </summary>
		public enum RRCCustomizeRequestEnum
		{
			RSP_ACCEPT = 0,
			RSP_IGNORE = 1,
			RSP_REJECT = 2
		};

		/// <summary>
		/// Cause byte sent with the response, as in ReferenceCause; the two redirect causes use the
		/// DL/UL UARFCN and redirect count fields of the same message.
		/// </summary>
		public enum RRCAdvCauseEnum
		{
			// RRC Advisory Rejection Causes
			RRC_MSG_ADV_CAUSE_ERROR_CONGESTION = 22,	// TS 24.008 Section 10.5.3.6
			RRC_MSG_ADV_CAUSE_PROTO_ERROR_UNSPECIFIED = 111,	// TS 24.008 Section 10.5.3.6
			RRC_MSG_ADV_CAUSE_GSM_CELL_REDIRECT = 113,
			RRC_MSG_ADV_CAUSE_WCDMA_CELL_REDIRECT = 114
		};

		#endregion

		#region Private_Vars
		private RRCCustomizeRequestEnum m_Customization = RRCCustomizeRequestEnum.RSP_ACCEPT;
		private RRCAdvCauseEnum m_RejectCause = RRCAdvCauseEnum.RRC_MSG_ADV_CAUSE_ERROR_CONGESTION;
		private bool m_RRCConnReq_IsDirty = false;
		/// <summary>
		/// Default DL and UL channel pair: 9750 is the UL value ToULARFCN gives for band 1 from DL
		/// 10700 (9612 + (10700 - 10562) = 9750).
		/// </summary>
		private	int m_DLUARFCN = 10700;
		private	int m_ULUARFCN = 9750;
		private int m_NumOfRedirects = 1;

		#endregion

		#region Public_Properties
		public RRCCustomizeRequestEnum Customization
		{
			get 
			{
				return m_Customization;
			}
			set 
			{
				m_Customization = value;
				m_RRCConnReq_IsDirty = true;
			}
		}
		public RRCAdvCauseEnum Cause
		{
			get 
			{
				return m_RejectCause;
			}
			set 
			{
				m_RejectCause = value;
				m_RRCConnReq_IsDirty = true;
			}
		}
		public int DLUARFCN
		{
			get 
			{
				return m_DLUARFCN;
			}
			// Changing the DL channel also recomputes the UL channel for the cell's current band;
			// an out-of-band value throws here, after m_DLUARFCN has already changed.
			set 
			{
				m_DLUARFCN = value;
				// Automatically set the Uplink UARFCN to corresponding uplink
				UpdateULUARFCN();
				m_RRCConnReq_IsDirty = true;
			}
		}
		/// <summary>
		/// Read-only because it is always derived from DLUARFCN and the band.
		/// </summary>
		public int ULUARFCN 
		{
			get 
			{
				return m_ULUARFCN;
			}
		}
		public int NumOfRedirects
		{
			get 
			{
				return m_NumOfRedirects;
			}
			set 
			{
				m_NumOfRedirects = value;
				m_RRCConnReq_IsDirty = true;
			}
		}

		#endregion
		/// <summary>
		/// Rows hold band, DL start frequency, DL channel range, UL start frequency, UL lower
		/// channel and the DL and UL offsets; the UL upper channel is derived in the constructor.
		/// </summary>
		static readonly FrequencyInfo[] UMTSFrequencyTable = new FrequencyInfo[] {
			new FrequencyInfo(1, 2112.4, 10562,10838,		1922.4, 9612, 0, 0),
			new FrequencyInfo(2, 1932.4, 9662, 9938,		1852.4, 9262, 0, 0),
			new FrequencyInfo(3, 1807.4, 1162, 1513,		1712.4, 937, 1575, 1525),
			new FrequencyInfo(4, 2112.4, 1537, 1738,		1712.4, 1312, 1805, 1450),
			new FrequencyInfo(5, 871.4, 4357, 4458,			826.4, 4132, 0, 0)
		};

		public class FrequencyInfo
		{
			public int FrequencyBand;
			public double DLStartFrequency;
			public int DLARFCNlower;
			public int DLARFCNupper;
			public double ULStartFrequency;
			public int ULARFCNlower;
			public int ULARFCNupper;
			public int ULOffset;
			public int DLOffset;

			/// <summary>
			/// The dlOffset and ulOffset arguments come in that order, DL first, and are stored
			/// into DLOffset and ULOffset accordingly.
			/// </summary>
			public FrequencyInfo(int band, double dlFreq, int dlARFCNlow, int dlARFCNhigh, double ulFreq, int ulARFCNlow, int dlOffset, int ulOffset)
			{
				FrequencyBand = band;
				DLStartFrequency = dlFreq;
				DLARFCNlower = dlARFCNlow;
				DLARFCNupper = dlARFCNhigh;
				ULStartFrequency = ulFreq;
				ULARFCNlower = ulARFCNlow;
				// The UL range is kept the same width as the DL range so that ToULARFCN maps
				// channel for channel; band 1 example: 9612 + (10838 - 10562) = 9888.
				ULARFCNupper = ULARFCNlower + (DLARFCNupper - DLARFCNlower);
				DLOffset = dlOffset;
				ULOffset = ulOffset;
			}

			/// <summary>
			/// Linear search by band number; an unknown band throws rather than returning null.
			/// </summary>
			public static FrequencyInfo GetFrequencyInfo(int FrequencyBand)
			{
				int i = -1;

				for (int j=0; j< UMTSFrequencyTable.Length; j++)
				{
					if (UMTSFrequencyTable[j].FrequencyBand == FrequencyBand)
					{
						i = j;
						break;
					}
				}

				if (i<0)
					throw new Exception("Invalid LTE Frequency Band selected: " + FrequencyBand);

				return UMTSFrequencyTable[i];
			}

			/// <summary>
			/// Maps a DL channel to the UL channel at the same position in its band, for example
			/// band 5: 4132 + (4400 - 4357) = 4175.
			/// </summary>
			public static int ToULARFCN(int FrequencyBand, int DLARFCN)
			{
				FrequencyInfo info = GetFrequencyInfo(FrequencyBand);
				if (DLARFCN < info.DLARFCNlower || DLARFCN > info.DLARFCNupper)
					throw new Exception("Invalid DL ARFCN: " + DLARFCN);

				return info.ULARFCNlower + (DLARFCN - info.DLARFCNlower);
			}
			public static double CalculateDLFrequency(int FrequencyBand, int DLARFCN)
			{
				FrequencyInfo info = GetFrequencyInfo(FrequencyBand);
				// Frequency is the channel divided by 5 plus the band offset; for band 1 the
				// offset is 0, so DL channel 10700 gives 2140.0.
				double freq = DLARFCN / 5.0 + info.DLOffset;

				DLSMain.InstrumentAPITrace( "DL Frequency computed to be " + freq + " from FreqBand = " + FrequencyBand + " and DLARFCN = " + DLARFCN, new Object[] {});
				return freq;

			}
			public static double CalculateULFrequency(int FrequencyBand, int ULARFCN)
			{
				FrequencyInfo info = GetFrequencyInfo(FrequencyBand);
				double freq = ULARFCN / 5.0 + info.ULOffset;
				DLSMain.InstrumentAPITrace( "UL Frequency computed to be " + freq + " from FreqBand = " + FrequencyBand + " and ULARFCN = " + ULARFCN, new Object[] {});
				return freq;
			}

		}


		

		/// <summary>
		/// Overlays one short on two bytes so the channel number can be split; byte1 is the low
		/// byte on a little-endian machine, so the order sent depends on the host byte order.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
			private struct short_to_byte
		{
			[FieldOffset(0)] public byte   byte1;
			[FieldOffset(1)] public byte   byte2;
			[FieldOffset(0)] public short   short1;

		}



		#region Public_Methods
		/// <summary>
		/// Restores the defaults used at construction and marks the request dirty so the next
		/// Commit resends it.
		/// </summary>
		protected override void InitializeVars()
		{
			m_Customization = RRCCustomizeRequestEnum.RSP_ACCEPT;
			m_RejectCause = RRCAdvCauseEnum.RRC_MSG_ADV_CAUSE_ERROR_CONGESTION;
			m_DLUARFCN = 10700;
			m_ULUARFCN = 9750;
			m_NumOfRedirects = 1;
			SetDirtyBits(true);
		}
		internal void SetDirtyBits(bool DirtyBitState)
		{
			m_RRCConnReq_IsDirty = DirtyBitState;
		}

		[NonSerialized]
		internal Cell CellRef=null;

		public CustomizeRRCConnRequest(Cell instance) 
		{
			CellRef = instance;
			InitializeVars();
		}

		private void UpdateULUARFCN()
		{
			m_ULUARFCN = FrequencyInfo.ToULARFCN((int) CellRef.PHY.RFChannel.Region, m_DLUARFCN);
		}

		public override DLSResultEnum Commit()
		{
			// SET THE PERTINENT FIELDS AND COMMIT 
			int CellIndex = CellRef.GetAACellIndex() ;
			int isidNodeB = CellRef.GetAANodeBIndex();

			try
			{
				AAHSWrapper AAHS_obj = (AAHSWrapper )CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
				AirAccessHSLib.IAirAccessHSRNCAPI RNCObj = (AirAccessHSLib.IAirAccessHSRNCAPI ) AAHS_obj.RNC;
				// Ten-byte parameter block in a fixed layout: bytes 0 to 2 are constant, then
				// response type, cause, DL channel as two bytes, UL channel as two bytes, and the
				// redirect count.
				byte[] AdvParams = new byte[10];
				AdvParams[0] = (byte)2;
				AdvParams[1] = (byte)0;
				AdvParams[2] = (byte)0;
				AdvParams[3] = (byte)m_Customization; // type - unsigned char
				AdvParams[4] = (byte) m_RejectCause; // type - unsigned char
				short_to_byte DL;
				short_to_byte UL;
				DL.byte1 = (byte)0;
				DL.byte2 = (byte)0;
				// The cast to short keeps only 16 bits, so channel numbers above 32767 would wrap.
				DL.short1 = (short)m_DLUARFCN;
				UL.byte1 = (byte)0;
				UL.byte2 = (byte)0;
				UL.short1 = (short)m_ULUARFCN;

				AdvParams[5] = DL.byte1;
				AdvParams[6] = DL.byte2;
                AdvParams[7] = UL.byte1;
                AdvParams[8] = UL.byte2;
				// Only the low 8 bits of the redirect count are sent.
				AdvParams[9] = (byte)m_NumOfRedirects;

				// The block is always built, but it is sent only when a setting changed since the
				// last successful send; the flag is cleared only after the call returns.
				if (m_RRCConnReq_IsDirty)
				{
					string stemp = "AAHS.CN.RNC[1].NodeB[" + isidNodeB.ToString() + "].Cell[" + CellIndex.ToString() + "].SetAdversarialModeParams";

					DLSMain.InstrumentAPITrace(stemp, new Object[] {AdvParams[0], AdvParams[1], AdvParams[2], AdvParams[3], AdvParams[4], AdvParams[5], AdvParams[6], AdvParams[7], AdvParams[8], AdvParams[9]});
					RNCObj.NodeB[isidNodeB].Cell[CellIndex].SetAdversarialModeParams(AdvParams);
					m_RRCConnReq_IsDirty  = false;
				}
				
			}
			catch(Exception e)
			{
				throw new DLSException("Error occurred during UMTS.Cell.CustomizeRRCConnRequest" + e.Message);
			}

			return DLSResultEnum.DLS_SUCCESS;
		}

		public DLSResultEnum Commit(RRCCustomizeRequestEnum Customization, RRCAdvCauseEnum RejectCause)
		{
			this.Customization = Customization;
			Cause = RejectCause;
			return Commit();
		}
		/// <summary>
		/// UlUARFCN is not used: the UL channel is always recomputed from DlUARFCN and the cell's
		/// band.
		/// </summary>
		public DLSResultEnum Commit(RRCCustomizeRequestEnum Customization, RRCAdvCauseEnum RejectCause, int DlUARFCN, int UlUARFCN, int NumberofRedirects)
		{
			this.Customization = Customization;
			Cause = RejectCause;
			DLUARFCN = DlUARFCN;
			NumOfRedirects = NumberofRedirects;
			return Commit();
		}

		

		#endregion
	}
}
