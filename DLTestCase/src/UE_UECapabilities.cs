/*
 * Models device capability settings in five sections: common registration options, measurement
 * capability, GSM/GPRS, LTE security and packet data. None of the root fields is created up front.
 * The LTE security subsections and the packet data arrays also start null, so each level has to be
 * created before its defaults exist. Leaf fields carry initializers, such as security enabled with
 * integrity set to Snow3G.
 */
using System;

namespace DLTestCase
{
	[Serializable]
	public class UE_UECapabilities
	{
		#region Root elements

		public CommonType Common;
		public MeasurementCapabilityType Measurement_Capability;
		public GSM_GPRS_Type GSM_x002F_GPRS;
		public LTE_Type LTE;
		public PacketData_Type Packet_Data;

		#endregion Root elements

		#region Common

		public class CommonType
		{
			#region Child elements

			public enum RXDiversityType
			{
				Enabled,
				Disabled
			}
			public RXDiversityType RX_Diversity = RXDiversityType.Disabled;
			public enum RegistrationProcedureType
			{
				Automatic,
				Manual
			}
			public RegistrationProcedureType Registration_Procedure = RegistrationProcedureType.Automatic;
			public enum RegistrationDomainType
			{
				Any,
				CS,
				PS,
				CS_x002B_PS
			}
			/// <summary>
			/// This is stored as a string, not as RegistrationDomainType, so it accepts any text;
			/// its default matches the name of the Any member.
			/// </summary>
			public string Registration_Domain = "Any";

			#endregion Child elements
		}

		#endregion Common

		#region Measurement Capability

		public class MeasurementCapabilityType
		{
            #region Child elements

            private Measurement_Capability_FDD_Type[] Measurement_Capability_FDD;
            private Measurement_Capability_GSM_Type[] Measurement_Capability_GSM;
            
			public class Measurement_Capability_FDD_Type
			{
				public int Radio_Frequency_Band_FDD = 1;
				public int Compressed_Mode_Radio_Frequency_Band = 1;
				public bool Requires_DL_Compressed_Mode = true;
				public bool Requires_UL_Compressed_Mode = true;
			}
			/// <summary>
			/// Unlike the FDD entry, the compressed mode band here is a GSM band enum, while
			/// Radio_Frequency_Band_FDD stays an int.
			/// </summary>
			public class Measurement_Capability_GSM_Type
			{
				public int Radio_Frequency_Band_FDD = 1;
				public enum GSMBandType
				{
					GSM850,
					GSM900,
					GSM1800,
					GSM1900
				}
				public GSMBandType Compressed_Mode_Radio_Frequency_Band = GSMBandType.GSM850;
				public bool Requires_DL_Compressed_Mode = true;
				public bool Requires_UL_Compressed_Mode = true;
			}

			#endregion Child elements
		}

		#endregion Measurement Capability

		#region GSM/GPRS

		public class GSM_GPRS_Type
		{
			#region Child elements

			public bool Network_Detach_Enabled = true;

			#endregion Child elements
		}

		#endregion GSM/GPRS

		#region LTE

		public class LTE_Type
		{
            #region Child elements

			/// <summary>
			/// This is null by default, as are AS_Security, NAS_Security, NAS_Authentication and
			/// HSS_Settings inside it.
			/// </summary>
			public Security_Information_Type Security_Information;

			public class Security_Information_Type
			{
				public LTEASSecurity_Type AS_Security;

				public class LTEASSecurity_Type
				{
					public bool AS_Security_Enabled = true;
					public enum LTEASCipheringAlgorithmType
					{
						Null,
						Snow3G,
						AES
					}
					/// <summary>
					/// Ciphering defaults to the enum member named Null, not a null reference,
					/// while integrity defaults to Snow3G; the NAS section uses the same pair.
					/// </summary>
					public LTEASCipheringAlgorithmType AS_Ciphering_Algorithm = LTEASCipheringAlgorithmType.Null;
					public enum LTEASIntegrityAlgorithmType
					{
						Null,
						Snow3G,
						AES
					}
					public LTEASIntegrityAlgorithmType AS_Integrity_Algorithm = LTEASIntegrityAlgorithmType.Snow3G;
				}
				public LTENASSecurity_Type NAS_Security;

				public class LTENASSecurity_Type
				{
					public bool NAS_Security_Enabled = true;
					public enum LTENASCipheringAlgorithmType
					{
						Null,
						Snow3G,
						AES
					}
					public LTENASCipheringAlgorithmType NAS_Ciphering_Algorithm = LTENASCipheringAlgorithmType.Null;
					public enum LTENASIntegrityAlgorithmType
					{
						Null,
						Snow3G,
						AES
					}
					public LTENASIntegrityAlgorithmType NAS_Integrity_Algorithm = LTENASIntegrityAlgorithmType.Snow3G;
				}
				public LTENASAuthentication_Type NAS_Authentication;

				public class LTENASAuthentication_Type
				{
					public bool NAS_Authentication_Enabled = true;
					public enum LTENASAuthenticationAlgorithmType
					{
						MileNage,
						TestSIM
					}
					public LTENASAuthenticationAlgorithmType NAS_Authentication_Algorithm = LTENASAuthenticationAlgorithmType.TestSIM;
				}
				public HSSSettings_Type HSS_Settings;

				public class HSSSettings_Type
				{
					/// <summary>
					/// Each HSS value is kept as hex text with a 0x prefix, and nothing in this
					/// class parses it or checks its length.
					/// </summary>
					public string Authentication_Management_Field = "0x8101";
					public string Operator_Variant = "0x63BFA50EE6523365FF14C1F45F88737D";
					public string RAND = "0xAA55AA55AA55AA55AA55AA55AA55AA55";
					public string Secret_Key = "0x000102030405060708090A0B0C0D0E0F";
					public string Sequence_Number = "0x000000000020";
				}
			}

			#endregion Child elements
		}

		#endregion LTE

		#region Packet Data

		public class PacketData_Type
		{
            #region Child elements

			public class PDN_Type
			{
				public enum IPAddressFormat_Type
				{
					IPv4,
					IPv6,
					IPv4v6
				}
				public IPAddressFormat_Type IP_Address_Type = IPAddressFormat_Type.IPv4;
				public string APN = "miroria.com";
			}
            /// <summary>
            /// This array is null until assigned. Each entry pairs an address format, IPv4 by
            /// default, with an APN string.
            /// </summary>
            public PDN_Type[] PDNs;
			public class Services_Type
			{
				public class ServiceType
				{
					public enum Service_Type
					{
						Administrative,
						Application,
						IMS,
						Internet
					}
					public Service_Type Service = Service_Type.Internet;
					/// <summary>
					/// This is an integer defaulting to 1, and this class does not link it to any
					/// entry in PDNs.
					/// </summary>
					public int PDN = 1;
				}
				/// <summary>
				/// Null until assigned, like the Services field that holds this type.
				/// </summary>
				public ServiceType[] Service;
			}

			#endregion Child elements

			public Services_Type Services;

			/// <summary>
			/// Free text rather than an enum, so any mode name is accepted.
			/// </summary>
			public string PDSNIPMode = "Simple IP Only";
		}

		#endregion Packet Data
	}
}
