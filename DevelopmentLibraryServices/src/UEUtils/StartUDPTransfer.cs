/*
 * Configures and starts a UDP transfer between the client laptop and the application server
 * through the data client instrument. Properties store rates, packet sizes and socket buffer
 * sizes, and most setters mark a dirty flag. Invoke makes sure the data client exists, returns
 * early in non-tethered mode, pushes changed buffer sizes, then clamps and pushes packet sizes for
 * the chosen direction before starting the transfer. Values set while nothing is invoked wait
 * until the next Invoke.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.UMTS;
using DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;



namespace DevelopmentLibraryServices.UEUtils
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]

	public class StartUDPTransfer : BaseActionStep
	{
		/// <summary>
		/// Download is the default value, so Direction is Download unless set.
		/// </summary>
		public enum DirectionType
		{
			Download,
			Upload,
			BiDirectional
		};

		private DirectionType m_Direction;
		public DirectionType Direction
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}

		[Description("Set the value to -1 for infinite duration.")]
		[DefaultValue(-1)]
		public int Duration
		{
			get {return m_Duration;}
			set {m_Duration = value;}
		}

		[Description("Set the value to -1 for adaptive data rate duration.")]
		[DefaultValue(-1)]
        [Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int DataRate
		{
			get { return m_DataRate; }
			// Example: DataRate = 5000 sets both blaster rates to 5000 and turns adaptive off;
			// DataRate = -1 turns adaptive on and leaves the earlier blaster rates in place.
			set
			{
				m_DataRate = value;
				if (m_DataRate == -1)
					m_IsUDPAdaptive = true;
				else
				{
					m_DLBlasterRate = m_DataRate;
					m_ULBlasterRate = m_DataRate;
					m_IsUDPAdaptive = false;
				}
			}
		}

		public int DLBlasterRate
		{
			get { return m_DLBlasterRate; }
			set { m_DLBlasterRate = value; }
		}

		public int ULBlasterRate
		{
			get { return m_ULBlasterRate; }
			set { m_ULBlasterRate = value; }
		}

		/// <summary>
		/// Can be set apart from DataRate; a later DataRate assignment overwrites it.
		/// </summary>
		public bool IsUDPAdaptive
		{
			get { return m_IsUDPAdaptive; } 
			set { m_IsUDPAdaptive = value; }
		}

		/// <summary>
		/// The 1431 limit is applied only in Invoke, and only for directions that send on the
		/// client side.
		/// </summary>
		public int ULUDPPacketSize
		{
			get { return m_ClientLaptopUDPTxPacketSize; }
			set
			{
				m_ClientLaptopUDPTxPacketSize = value;
				m_ClientLaptopUDPTxPacketSize_IsDirty = true;
			}
		}
		
		/// <summary>
		/// The 1431 limit is applied only in Invoke, and only for directions that send from the
		/// server side.
		/// </summary>
		public int DLUDPPacketSize
		{
			get { return m_AppServerUDPTxPacketSize; }
			set
			{
				m_AppServerUDPTxPacketSize = value;
				m_AppServerUDPTxPacketSize_IsDirty = true;
			}
		}

		public int ClientTxSocketBufferSize
		{
			get { return m_ClientLaptopUDPTxSocketBufferSize; }
			set 
			{ 
				m_ClientLaptopUDPTxSocketBufferSize = value; 
				m_ClientLaptopUDPTxSocketBufferSize_IsDirty = true;
			}
		}

		public int ClientRxSocketBufferSize
		{
			get { return m_ClientLaptopUDPRxSocketBufferSize; } 
			set 
			{ 
				m_ClientLaptopUDPRxSocketBufferSize = value; 
				m_ClientLaptopUDPRxSocketBufferSize_IsDirty = true;
			}
		}

		public int ServerTxSocketBufferSize
		{
			get { return m_AppServerUDPTxSocketBufferSize; }
			set 
			{ 
				m_AppServerUDPTxSocketBufferSize = value; 
				m_AppServerUDPTxSocketBufferSize_IsDirty = true;
			}
		}

		public int ServerRxSocketBufferSize
		{
			get { return m_AppServerUDPRxSocketBufferSize; }
			set 
			{ 
				m_AppServerUDPRxSocketBufferSize = value; 
				m_AppServerUDPRxSocketBufferSize_IsDirty = true;
			}
		}

		[NonSerialized]
        private DLSMain DLSRef = null;
		[NonSerialized]
        private CDataClient DC = null;

		/// <summary>
		/// The initializers here are replaced by InitializeVars, which the constructor calls, so
		/// packet sizes start at 1431 rather than 8192; Duration is not reset there.
		/// </summary>
		private int m_Duration = -1;
		private int m_DataRate = -1;
		private bool m_IsUDPAdaptive = true;
		private int m_DLBlasterRate = 15000;
		private int m_ULBlasterRate = 8000;
		private int m_ClientLaptopUDPTxPacketSize = 1024 * 8;
		private int m_AppServerUDPTxPacketSize = 1024 * 8;
		private bool m_AppServerUDPTxPacketSize_IsDirty = false;
		private bool m_ClientLaptopUDPTxPacketSize_IsDirty = false;
		private int m_ClientLaptopUDPTxSocketBufferSize = 8192;
		private bool m_ClientLaptopUDPTxSocketBufferSize_IsDirty = false;
		private int m_ClientLaptopUDPRxSocketBufferSize = 8192;
		private bool m_ClientLaptopUDPRxSocketBufferSize_IsDirty = false;
		private int m_AppServerUDPTxSocketBufferSize = 8192;
		private bool m_AppServerUDPTxSocketBufferSize_IsDirty = false;
		private int m_AppServerUDPRxSocketBufferSize = 8192;
		private bool m_AppServerUDPRxSocketBufferSize_IsDirty = false;

		/// <summary>
		/// The data client instance must already be registered, because the cast result is used;
		/// Invoke fetches it again anyway.
		/// </summary>
		public StartUDPTransfer(DLSMain instance)
		{
			DLSRef = instance;
			DC = (CDataClient) DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
			InitializeVars();
		}

		protected override void InitializeVars ()
		{
			m_DataRate = -1;
			m_IsUDPAdaptive = true;
			m_DLBlasterRate = 15000;
			m_ULBlasterRate = 8000;
			m_ClientLaptopUDPTxPacketSize = 1431;
			m_AppServerUDPTxPacketSize = 1431;
			m_AppServerUDPTxPacketSize_IsDirty = false;
			m_ClientLaptopUDPTxPacketSize_IsDirty = false;
			m_ClientLaptopUDPTxSocketBufferSize = 8192;
			m_ClientLaptopUDPTxSocketBufferSize_IsDirty = false;
			m_ClientLaptopUDPRxSocketBufferSize = 8192;
			m_ClientLaptopUDPRxSocketBufferSize_IsDirty = false;
			m_AppServerUDPTxSocketBufferSize = 8192;
			m_AppServerUDPTxSocketBufferSize_IsDirty = false;
			m_AppServerUDPRxSocketBufferSize = 8192;
			m_AppServerUDPRxSocketBufferSize_IsDirty = false;
		}

		public override DLSResultEnum Invoke()
		{
            DLSResultEnum returnValue = DLSResultEnum.DLS_SUCCESS;

			try
			{
				UEUtilities UEU = new UEUtilities();
				UEU.InstantiateDCIfNeeded(DLSRef);

				// Fetched again after InstantiateDCIfNeeded, which may have created the data
				// client since construction.
				DC = (CDataClient) DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
				// Non-tethered mode returns success before any dirty flag is cleared, so pending
				// settings are kept for a later Invoke.
				if (DLSRef.UEUtils.CustomizeDataClient.ConnectionMode == CustomizeDataClient.ConnectionModeType.NonTethered)
				{
					DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, "CustomizeDataClient.ConnectionMode == CustomizeDataClient.ConnectionModeType.NonTethered");
					return DLSResultEnum.DLS_SUCCESS;
				}

				// Dirty Bit Perf opt
				if (m_ClientLaptopUDPTxSocketBufferSize_IsDirty)
				{
					m_ClientLaptopUDPTxSocketBufferSize_IsDirty = false;
					DC.SetClientLaptopUDPTxSocketBufferSize(m_ClientLaptopUDPTxSocketBufferSize);
				}
				if (m_ClientLaptopUDPRxSocketBufferSize_IsDirty)
				{
					m_ClientLaptopUDPRxSocketBufferSize_IsDirty = false;
					DC.SetClientLaptopUDPRxSocketBufferSize(m_ClientLaptopUDPRxSocketBufferSize );
				}
				if (m_AppServerUDPTxSocketBufferSize_IsDirty)
				{
					m_AppServerUDPTxSocketBufferSize_IsDirty = false;		
					DC.SetAppServerUDPTxSocketBufferSize( m_AppServerUDPTxSocketBufferSize );		
				}
				if (m_AppServerUDPRxSocketBufferSize_IsDirty)
				{		
					m_AppServerUDPRxSocketBufferSize_IsDirty = false;		
					DC.SetAppServerUDPRxSocketBufferSize( m_AppServerUDPRxSocketBufferSize );		
				}
				// The server transmit buffer size is sent on every Invoke, whatever its dirty flag
				// says.
				DC.SetAppServerUDPTxSocketBufferSize(m_AppServerUDPTxSocketBufferSize);
	
				switch (this.Direction)
				{
					case DirectionType.Download:
						if (m_AppServerUDPTxPacketSize_IsDirty)
						{
							// Example: DLUDPPacketSize = 2000 logs a warning, stores 1431 and
							// sends 1431; the getter returns 1431 from then on.
							if(m_AppServerUDPTxPacketSize > 1431)
							{
								DLSLogging.Trace("Warning == AppServerUDPTxPacketSize too high, coercing down to 1431");
								m_AppServerUDPTxPacketSize = 1431;
							}
							DC.SetAppServerUDPTxPacketSize( m_AppServerUDPTxPacketSize );
							m_AppServerUDPTxPacketSize_IsDirty = false;
						}
						// The rate is used only when adaptive mode is off; Duration -1 requests an
						// unlimited transfer.
						DC.UDPDownloadTransfer(m_Duration, m_IsUDPAdaptive, m_DLBlasterRate);
						break;
					case DirectionType.Upload:
						if (m_ClientLaptopUDPTxPacketSize_IsDirty)
						{
							if(m_ClientLaptopUDPTxPacketSize > 1431)
							{
								DLSLogging.Trace("Warning == ClientLaptopUDPTxPacketSize too high, coercing down to 1431");
								m_ClientLaptopUDPTxPacketSize = 1431;
							}
							DC.SetClientLaptopUDPTxPacketSize(m_ClientLaptopUDPTxPacketSize);
							m_ClientLaptopUDPTxPacketSize_IsDirty = false;
						}
						DC.UDPUploadTransfer(m_Duration, m_IsUDPAdaptive, m_ULBlasterRate);
						break;
					case DirectionType.BiDirectional:
						if (m_ClientLaptopUDPTxPacketSize_IsDirty)
						{
							if(m_ClientLaptopUDPTxPacketSize > 1431)
							{
								DLSLogging.Trace("Warning == ClientLaptopUDPTxPacketSize too high, coercing down to 1431");
								m_ClientLaptopUDPTxPacketSize = 1431;
							}
							DC.SetClientLaptopUDPTxPacketSize(m_ClientLaptopUDPTxPacketSize);
							m_ClientLaptopUDPTxPacketSize_IsDirty = false;
						}

						if (m_AppServerUDPTxPacketSize_IsDirty)
						{
							if(m_AppServerUDPTxPacketSize > 1431)
							{
								DLSLogging.Trace("Warning == AppServerUDPTxPacketSize too high, coercing down to 1431");
								m_AppServerUDPTxPacketSize = 1431;
							}
							DC.SetAppServerUDPTxPacketSize(m_AppServerUDPTxPacketSize);
							m_AppServerUDPTxPacketSize_IsDirty = false;
						}
						// The same Duration is passed for both directions.
						DC.UDPBidirectionalTransfer(m_Duration, m_Duration, m_IsUDPAdaptive, m_DLBlasterRate, m_ULBlasterRate);
						break;
				}

				return returnValue;
			}
			catch
			{
                throw new System.Exception("Error occurred during StartUDPTransfer Invoke");
			}
		}
	}
}
