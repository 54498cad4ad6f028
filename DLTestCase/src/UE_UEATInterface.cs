/*
 * Holds the settings for driving a device through a serial AT command port. One section holds COM
 * port parameters and the other describes a single command by name and text. Both sections are
 * created eagerly, so a new instance starts at COM1, 19200 bits per second, 8 data bits and no
 * parity.
 */
using System;
using System.IO.Ports;

namespace DLTestCase {
	[Serializable]
	public class UE_UEATInterface
	{
		#region Root elements

		public UEATInterfaceType UE_AT_Interface = new UEATInterfaceType();

		#endregion Root elements

		#region UE AT Interface

		public class UEATInterfaceType
		{
			#region COM Port Settings

			public COMPortSettingsType COM_Port_Settings = new COMPortSettingsType();
			public class COMPortSettingsType
			{
				#region Default constructor

				#endregion Default constructor

				#region Child elements

				public string Port = "COM1";

				public int Bits_Per_Second = 19200;
				
				public int Data_Bits = 8;

				/// <summary>
				/// Parity uses the System.IO.Ports enum, while Stop_Bits and Flow_Control below are
				/// kept as text.
				/// </summary>
				public Parity Parity = Parity.None;

				public string Stop_Bits = "1";

				public string Flow_Control = "None";

				public bool Enable_DTR = false;

				public bool Enable_RTS = false;

				/// <summary>
				/// The escaped backslashes make this the four characters backslash, r, backslash,
				/// n, not an actual carriage return and line feed.
				/// </summary>
				public string New_Line = "\\r\\n";

				#endregion Child elements
			}

			#endregion COM Port Settings

			#region Commands

			public CommandsType Commands = new CommandsType();

			public class CommandsType
			{
				#region Default constructor

				#endregion Default constructor

				#region Child elements

				public string Port_Type = "Primary Port";

				public enum CommandNameType
				{
					EnsureIdle,
					OriginateVoiceCall,
					AnswerVoiceCall,
					EndVoiceCall,
					Reset,
					ClearMRUTable,
					WriteMRUTable,
					EnableIMSClient,
					DisableIMSClient,
					SendSMS,
					AttachToInternetPDN,
					DetachFromInternetPDN,
					AttachToIMSPDN,
					DetachFromIMSPDN
				}
				/// <summary>
				/// EnsureIdle is paired with the plain "AT" text by default. Name and AT_String are
				/// independent fields, so changing one does not update the other.
				/// </summary>
				public CommandNameType Name = CommandNameType.EnsureIdle;

				public string AT_String = "AT";

				#endregion Child elements
			}

			#endregion Commands
		}

		#endregion UE AT Interface
	}
}
