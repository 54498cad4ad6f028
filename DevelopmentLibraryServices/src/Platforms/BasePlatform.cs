using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.Diagnostics;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.Platforms
{
	#region Classes

	#region BasePlatform (abstract class)

	/// <summary>
	/// Base platform class from which all platform emulators derive from.
	/// 
	/// There are two main purposes to this class.
	/// 1. To retain all logic for a particular platform type (AirAccess, 1:1, Rydberg) into one encapsulated location
	/// 2. To provide an interface locator that polymorhically externally references interfaces between multiple platforms for Unified control and data capture.
	/// </summary>
	/// <remarks>
	/// This class is marked <b>abstract</b>, hence, instances of this class cannot be created.
	/// HOWEVER, It is fully usable as a generic type for external clients:
	/// 
	///		BasePlatform p = new AirAccess();
	///	
	///	which is the purpose of the abstract class rendering to eliminate multiple client coding objects for different platforms.
	/// </remarks>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
	public abstract class BasePlatform : MarshalByRefObject, IPlatform, IInstrumentCollection
	{

		public string IMSI
		{
			get {return UEIMSI;}
			set {UEIMSI = value;}
		}

		public virtual bool IsTransmissionActive
		{
			get
			{
				return m_TransmissionActive;
			}
			set
			{
				m_TransmissionActive = value;
			}
		}

		public virtual NetworkConfigurationEnum NetworkConfiguration
		{
			get
			{
				return m_NetworkConfig;
			}
			set
			{
				m_NetworkConfig = value;
			}
		}

		/// <summary>
		/// This is resolved once, next to the assembly's file, when the type is first used.
		/// </summary>
		public static string FilterFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(BasePlatform).Assembly.Location), "SkipAPIList.xml");
		/// <summary>
		/// This is static, so all platform instances share one IMSI. Setting IMSI on one platform
		/// changes it for all of them.
		/// </summary>
		public static String UEIMSI = "";


		public bool ResetInstrumentsInEnsureIdle
		{
			set
			{
				this.m_ResetInstrumentsInEnsureIdle = value;
			}
		}
		#region Enums

		public enum NetworkConfigurationEnum
		{
			NetworkConfig_None = -1,
			
			// LTE only
			NetworkConfig_1eNB = 0,
			/// <summary>
			/// Implicit values continue from the previous one, so this block runs from 0 to 21.
			/// Inserting an entry renumbers the rest of the block up to the next explicit value.
			/// </summary>
			NetworkConfig_1eNB_1BSC_1eAN,
			NetworkConfig_1eNB_2BSC,	
			NetworkConfig_1eNB_2BSC_1UTRAN,
			NetworkConfig_1eNB_2BSC_1UTRAN_1GERAN,
			NetworkConfig_1eNB_2BSC_1GERAN,
			NetworkConfig_1eNB_1BSC_1eAN_1UTRAN,
			NetworkConfig_1eNB_1BSC_1eAN_1UTRAN_1GERAN,
			NetworkConfig_1eNB_1BSC_1eAN_1GERAN,
			NetworkConfig_1eNB_1UTRAN,
			NetworkConfig_1eNB_1UTRAN_1GERAN,
			NetworkConfig_1eNB_1GERAN,
			NetworkConfig_1eNB_1BSC,
			NetworkConfig_1eNB_1BSC_1UTRAN,
			NetworkConfig_1eNB_1BSC_1UTRAN_1GERAN,
			NetworkConfig_1eNB_1BSC_1GERAN,
			NetworkConfig_2eNB,
			NetworkConfig_1eNB_2UTRAN,
			NetworkConfig_2eNB_1UTRAN,
			NetworkConfig_2eNB_2UTRAN,
			NetworkConfig_2eNB_1UTRAN_1GERAN,
			NetworkConfig_2eNB_1BSC_1eAN,

			// UMTS-WCDMA and GSM
			NetworkConfig_1UTRAN = 50,
			NetworkConfig_2UTRAN,
			NetworkConfig_6UTRAN_4GSM,			
            NetworkConfig_1GSM,
            NetworkConfig_1UTRAN_1GSM,
			NetworkConfig_3eNB = 75,
			NetworkConfig_4eNB = 100, 
			
			
			// GSM only
			NetworkConfig_1BSC = 105,
			NetworkConfig_1BSC_1eAN = 106
		};

		/// <summary>
		/// FlagsAttribute used to indicate whether technology is present, and whether it's in active mode.
		/// </summary>
		[Flags]
		public enum PlatformTechnologyModeEnum : int
		{
			/// <summary>
			/// Each value is a single bit so values can be combined. For example, LTE with GPS is
			/// 0x21.
			/// </summary>
			TECHNOLOGY_LTE =		0x01,
            TECHNOLOGY_CDMA_1X =    0x02,
            TECHNOLOGY_CDMA_EVDO =  0x04,
            TECHNOLOGY_UMTS_WCDMA = 0x08,
            TECHNOLOGY_UMTS_GSM =   0x10,
            TECHNOLOGY_GPS =        0x20,
		}

		#endregion
	
		#region Members

		[NonSerialized]
		protected readonly int m_InstanceID;
		[NonSerialized]
		protected static int g_NextInstanceID = 1;

		[ClassInterface(ClassInterfaceType.AutoDual)]
        [Serializable]
        public class CAvailableInstrumentsBase : IDictionary<AvailableInstrumentEnum, bool>
        {
            private const NetworkConfigurationEnum NetworkConfig_ANY = NetworkConfigurationEnum.NetworkConfig_None;

            public bool[] m_IsPresentArray = null;


            public CAvailableInstrumentsBase(int size)
            {
                m_IsPresentArray = new bool[size];
            }

            [System.Runtime.InteropServices.DispId(0)]
            public virtual bool this[BasePlatform.AvailableInstrumentEnum Instrument]
            {
                get
                {
                    // The enum value is used directly as an array index. The array built in the
                    // constructor must be larger than the largest value used, or an
                    // IndexOutOfRangeException is thrown.
                    bool IsPresent = m_IsPresentArray[(int)Instrument];
                    return IsPresent;
                }
                set
                {
                    m_IsPresentArray[(int)Instrument] = value;
                }
            }

            public int Count
            {
                // This is the array length, not the number of instruments marked present.
                get { return m_IsPresentArray.Length; }
            }

            public IEnumerator GetEnumerator()
            {
                return new Enumerator<bool>(m_IsPresentArray);
            }
        }


		private CAvailableInstrumentsBase m_IsInstrumentPresent;
        /// <summary>
        /// These values are implicit, from 0 to 22, and serve as array indexes. Inserting an entry
        /// shifts every entry after it.
        /// </summary>
        public enum AvailableInstrumentEnum
        {
            E2010S_NE,
            SR8078,
            SR3452_1,
            SR3452_2,
            SR3462,
            SR3420,
            SR8068,
            SR5500_1,
            E2010S_CE,
            SR5500_2,
            E2010S_NE_2,
            E2010S_CE_2,
            RF_Interconnect_Panel,
            None,
            SimGen,
            WiFi,
			PosServer,
			GSSRPS,
            VR5_1,
            RF_Interconnect_Panel_2,
            Protocol_Tester,
            Agilent8960,
            WTS122_1
        };


		// protected members are available to derived classes but not visible to clients 
		// of derived classes.  This is how they are being used in this framework.
		protected NetworkConfigurationEnum m_NetworkConfig;
		protected int m_TechnologyMode;
		internal bool m_TransmissionActive;
		internal bool m_ResetInstrumentsInEnsureIdle;

		protected Hashtable m_Instruments;

		#endregion

		#region Constructor(s)

		public BasePlatform()
		{
			// IDs are shared across all derived types and start at 1. The third platform built, of
			// any type, is named "TypeName #3".
			m_InstanceID = g_NextInstanceID++;
			m_ResetInstrumentsInEnsureIdle = false;
		}
		#endregion

		#region exposed methods

		/// <summary>
		/// The base does nothing; derived platforms override only what they support.
		/// </summary>
		public virtual void Connect()
		{
		}
		
		
		public virtual void Disconnect()
		{
		}
		
		
		public virtual void EnsureIdle()
		{
		}
		

		public virtual void Reset()
		{
		}
		
		
		public virtual void StartTransmission()
		{
		}
		
		
		public virtual void StopTransmission()
		{
		}
		
		
		public virtual void SaveInstrumentLogs(string ResultPath)
		{
		}

		public virtual void ClearInstrumentLogs()
		{
		}

		public virtual void ParseLTEOTANASMessages()
		{
		}

		#endregion

		#region properties

		public virtual int TechnologyMode
		{
			get
			{
				return m_TechnologyMode;
			}
			set
			{
				m_TechnologyMode = value;
			}
		}


		#endregion

		#region IInstrumentCollection Members

		public virtual IInstrumentCollection Instruments
		{
			// The platform is its own instrument collection.
			get { return this; }
		}
        [System.Runtime.InteropServices.DispId(0)]
        public virtual IInstrument this[DLSMain.SupportedInstruments index]
		{
			// A missing key makes the Hashtable return null, so the result is null rather than an
			// exception.
			get { return (IInstrument)(m_Instruments[index]); }
		}

		public virtual IEnumerator GetEnumerator()
		{
			return m_Instruments.GetEnumerator();
		}

		public virtual int Count
		{
			get { return m_Instruments.Count; }
		}

        /// <summary>The hypervisor's address, as the platform file gives it ("Hypervisor IP Address").</summary>
        public string HypervisorIPAddress;

        public void SendSshToHypervisor(string ip, string username, string password, string command)
        {
            try
            {

                using (Process myProcess = new Process())
                {
                // Redirecting standard input, output or error requires UseShellExecute to be
                // false.
                myProcess.StartInfo.UseShellExecute = false;
                myProcess.StartInfo.RedirectStandardOutput = true;
                myProcess.StartInfo.RedirectStandardError = true;

                myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                myProcess.StartInfo.FileName = System.IO.Path.Combine(Environment.SystemDirectory, "cmd.exe");
                myProcess.StartInfo.RedirectStandardInput = true;
                myProcess.OutputDataReceived += new DataReceivedEventHandler(ProcessOutputDataHandler);
                myProcess.ErrorDataReceived += new DataReceivedEventHandler(ProcessErrorDataHandler);
                myProcess.Start();
                // Async reading starts only after Start, and only because both streams are
                // redirected. The output is read while the shell runs.
                myProcess.BeginOutputReadLine();
                myProcess.BeginErrorReadLine();
                // Commands reach cmd.exe only through its redirected input. The pauses give the
                // shell time to start and each line time to be read before the next is written.
                System.Threading.Thread.Sleep(500);
                myProcess.StandardInput.WriteLine(@"@echo off");
                 myProcess.StandardInput.WriteLine(@"cd C:\Program Files\Miroria Communications\Development Library Services\bin\Dependencies");
                System.Threading.Thread.Sleep(100);
                // The username and host go in as one quoted argument, and so does the password.
                // QuoteArgument strips quotes and line breaks, so neither value can close its
                // quote early or start a new console line.
                myProcess.StandardInput.WriteLine(@"PLINK.exe " + QuoteArgument(username + "@" + ip) + " -auto_store_key_in_cache -pw " + QuoteArgument(password));
                System.Threading.Thread.Sleep(100);
                // This line goes to the same input stream as the PLINK line. It reaches whichever
                // process is reading the console input at that moment.
                myProcess.StandardInput.WriteLine(@command);
                // The command gets about two seconds before "exit" is written; nothing here waits
                // for it to finish.
                System.Threading.Thread.Sleep(2000);
                myProcess.StandardInput.WriteLine(@"exit");
                System.Threading.Thread.Sleep(100);
                // Removing a handler with a new delegate instance works because delegates compare
                // equal by method and target.
                myProcess.OutputDataReceived -= new DataReceivedEventHandler(ProcessOutputDataHandler);
                myProcess.ErrorDataReceived -= new DataReceivedEventHandler(ProcessErrorDataHandler);
                myProcess.Close();
                }
            }
            catch (Exception ex)
            {
                DLSLogging.WriteLine(DLSLogging.DLSFilter.USR_WARN, ex.Message);
            }
        }

        private static string QuoteArgument(string value)
        {
            // Null becomes an empty string, so the result is always quoted. For example, a"b plus
            // a line break plus c gives "abc" with the surrounding quotes.
            string cleaned = (value ?? "").Replace("\"", "").Replace("\r", "").Replace("\n", "");
            return "\"" + cleaned + "\"";
        }


        public static void ProcessOutputDataHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            // Output the output stream data from console process here
            DLSLogging.WriteLine(DLSLogging.DLSFilter.DLS_DBG, outLine.Data);
        }
        public static void ProcessErrorDataHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            // Output the error stream data from console process here
            DLSLogging.WriteLine(DLSLogging.DLSFilter.DLS_DBG, outLine.Data);

        }


		#endregion


		/// <summary>
		/// Calculates and returns path loss (in dB) for specified technology.
		/// 
		/// If dFrequency is 0, then the path loss for all bands is returned.
		/// </summary>
		/// <param name="Technology">Indicates desired technology.</param>
		/// <param name="dFrequency">Indicates desired EARFCN.</param>
		/// <param name="IsDiversity">True if to be calculated for diversity, i.e. uplink.</param>
		/// <returns></returns>
		public virtual double GetPathLoss(PlatformTechnologyModeEnum Technology, double dFrequency, bool IsDiversity, bool IsPrimaryCell, bool IsDownlink)
		{
			// The base returns 0 dB for every input; platforms with path loss override this.
			return 0;
		}


		#region IsInstrumentPresent

		public virtual CAvailableInstrumentsBase IsInstrumentPresent
		{
			get
			{
				return m_IsInstrumentPresent;
			}
			set
			{
				m_IsInstrumentPresent = value;
			}
		}


		#endregion

		public virtual string InstanceName
		{
			get
			{
				return this.GetType().Name + " #" + m_InstanceID.ToString();
			}
		}

		public override string ToString()
		{
			return "[" + InstanceName + "]";
		}

	}

	#endregion

	#endregion

}
