/*
 * Controls a wireless controller through its text command line over a telnet connection, turning
 * typed settings and queries into command lines and parsing replies with the Response* Extract
 * methods. Construction opens the connection, waits for the Connected callback and the first login
 * prompt, and then logs in. After that every public method goes through Send, which writes one
 * line and blocks until _client_DataReceived sees a prompt that ends the reply. Replies build up
 * in the current AP_CommandExchage, which Send replaces for each command, so callers must read
 * Response right after Send returns and issue commands one at a time. The connection flag and both
 * wait events are static, so all instances share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace AccessPointController {
    /// <summary>
    /// Each constructor opens the Debug log and a live connection through Initizliaze, and Dispose
    /// closes both, so every instance should be disposed.
    /// </summary>
    public class APController : IDisposable {
        #region Constants
        private const int TRIM_LENGTH = 50;
        /// <summary>
        /// These markers end a reply in _client_DataReceived: the CLI prompt, the two login prompts
        /// and the yes/no confirmation, with or without a trailing space. A reply that never
        /// reaches one of them leaves Send waiting.
        /// </summary>
        private const string CMD_PROMPT = "(Cisco Controller) >";
        private const string CMD_USERNAME = "User:";
        private const string CMD_PASSWORD = "Password:";
        /// <summary>
        /// When a reply ends with this paging marker, an empty line is sent to fetch the next page,
        /// and the reply keeps growing in the same buffer.
        /// </summary>
        private const string CMD_MORE_OR_QUIT = "--More-- or (q)uit";
        private const string CMD_Y_OR_N_SPACE = "(y/n) ";
        private const string CMD_Y_OR_N = "(y/n)";

        /// <summary>
        /// Query commands whose replies are parsed by the matching Response* Extract methods.
        /// </summary>
        private const string SHOW_SYSINFO = "show sysinfo";
        private const string SHOW_AP_SUMMARY = "show ap summary";
        private const string SHOW_CLIENT_SUMMARY = "show client summary";
        private const string SHOW_CLIENT_DETAIL = "show client detail";

        /// <summary>
        /// Whole-network switches used by SetNetworkState_11a and SetNetworkState_11b.
        /// </summary>
        private const string CONFIG_802_11A_ENABLE = "config 802.11a enable network";
        private const string CONFIG_802_11A_DISABLE = "config 802.11a disable network";
        private const string CONFIG_802_11B_ENABLE = "config 802.11b enable network";
        private const string CONFIG_802_11B_DISABLE = "config 802.11b disable network";

        private const string CONFIG_CLIENT_DEAUTHENTICATE = "config client deauthenticate";

		/// <summary>
		/// Reset by Send before each command and set by _client_DataReceived at a prompt or by
		/// _client_Disconnected, so exactly one exchange waits on it at a time.
		/// </summary>
		private static ManualResetEvent mCmdExchangDone = new ManualResetEvent(false);
		/// <summary>
		/// Set only by _client_Connected; Initizliaze waits on it with no timeout.
		/// </summary>
		private static ManualResetEvent mConnectionDone = new ManualResetEvent(false);
		/// <summary>
		/// Set by the Connected callback and cleared by the Disconnected callback and by
		/// DisconnectClient; Send checks it both before and after waiting.
		/// </summary>
		private static Boolean mConnected = false;
		#endregion

        #region Variables
        /// <summary>
        /// Created anew by every Initizliaze call and wired to the three handlers below.
        /// </summary>
        private TelnetClient mClient;

        /// <summary>
        /// Only stored here; the commands that name an access point take AccessPointSettings.Name,
        /// not this property.
        /// </summary>
        public String Name {
            get { return mApName; }
            set { mApName = value; }
        }

        private string mApName = "";
        /// <summary>
        /// Defaults for the values the shorter constructors leave out; Initizliaze connects and
        /// logs in with whatever these hold at that moment.
        /// </summary>
        private string mUsername = "admin";
        private string mPassword = "<password>";
        private string mAddress = "192.168.0.100";
        private int mPort = 23;
        /// <summary>
        /// The exchange being filled; Send replaces it before each command, and
        /// _client_DataReceived appends to its buffer.
        /// </summary>
        private AP_CommandExchage mCmdExchange = new AP_CommandExchage();

        #endregion

        #region Constructors
        /// <summary>
        /// Every overload stores its arguments over the field defaults before calling Initizliaze,
        /// because connect and login read those fields. A failed connection or login throws out of
        /// the constructor.
        /// </summary>
        public APController(string Username, string Password, string Address, int Port, string Name) {
            Debug.WriteInfo("APController Version: " + typeof(APController).Assembly.GetName().Version.ToString());
            mPort     = Port;
            mAddress  = Address;
            mUsername = Username;
            mPassword = Password;
            mApName   = Name;

            Initizliaze();
        }

        public APController(string Username, string Password, string Address, int Port) {
            Debug.WriteInfo("APController Version: " + typeof(APController).Assembly.GetName().Version.ToString());
            mPort     = Port;
            mAddress  = Address;
            mUsername = Username;
            mPassword = Password;

            Initizliaze();
        }

        public APController(string Username, string Password, string Address) {
            Debug.WriteInfo("APController Version: " + typeof(APController).Assembly.GetName().Version.ToString());
            mAddress  = Address;
            mUsername = Username;
            mPassword = Password;

            Initizliaze();
		}

        /// <summary>
        /// Address and port come from the field defaults here and in the overloads below.
        /// </summary>
        public APController(string Username, string Password) {
            mUsername = Username;
            mPassword = Password;

            Initizliaze();
        }

        public APController(string Password) {
            mPassword = Password;

            Initizliaze();
        }

        public APController() {
            Initizliaze();
        }

        /// <summary>
        /// Releases the wait in Initizliaze once the telnet link is up.
        /// </summary>
        private void _client_Connected(object sender) {
            mConnected = true;
            mConnectionDone.Set();
        }

        /// <summary>
        /// A connection the controller has closed releases the exchange that waits for a prompt,
        /// so Send fails instead of waiting for a reply that never comes.
        /// </summary>
        private void _client_Disconnected(object sender) {
            mConnected = false;
            mCmdExchangDone.Set();
        }

        /// <summary>
        /// The whole buffer is tested, not just this chunk, because a prompt can be split across
        /// chunks: "Pass" then "word:" only matches once both are joined. Response holds every line
        /// of the reply split on '\n', including the echoed command and the closing prompt line.
        /// Exceptions are logged and not rethrown, so if one happens the exchange is not released.
        /// </summary>
        private void _client_DataReceived(object sender, string Data) {
            try {
                Debug.WriteTrace("APController - _client_DataReceived(" + Data + ")");
                mCmdExchange.sb.Append(Data);

                //
                // Read Data, and check on different prompts
                //
                string str = mCmdExchange.sb.ToString();

                // The buffer is not cleared, so the final Response holds all pages plus each
                // paging marker that was passed.
                if (str.EndsWith(CMD_MORE_OR_QUIT)) {
                    //
                    // Press Enter to get more data
                    //
                    mClient.BeginSend("");
                }

                // The login markers match anywhere in the buffer, while the CLI prompt and the
                // yes/no markers must be at its very end.
                if ((str.EndsWith(CMD_PROMPT)) || (str.Contains(CMD_USERNAME)) || (str.Contains(CMD_PASSWORD)) ||
                    (str.EndsWith(CMD_Y_OR_N)) || (str.EndsWith(CMD_Y_OR_N_SPACE))){
                        //
                     // End of CLI reached
                     //
                    string[] lines = str.Split('\n');
                    // This is the reply that callers read once Send returns.
                    mCmdExchange.Response = lines.ToList();

                    Debug.WriteTrace("APController - _client_DataReceived() - 1");
                    // Wakes the Send that is blocked on this exchange.
                    mCmdExchangDone.Set();
                    Debug.WriteTrace("APController - _client_DataReceived() - 2");
                }
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - _client_DataReceived()");
            }
        }
        #endregion

        #region Sysinfo
        /// <summary>
        /// Sends one query and parses the reply captured by that same Send. Errors are logged and
        /// rethrown.
        /// </summary>
        public ResponseSysinfo GetSysinfo() {
            ResponseSysinfo rs = null;

            try {
                Debug.WriteTrace("APController - GetSysinfo()");

                Send(SHOW_SYSINFO);

                rs = ResponseSysinfo.Extract(mCmdExchange.Response);

                // Writes the parsed sensor, fan and version values to the info log.
                Debug.WriteInfo("TempExternal: " + rs.TempExternal);
                Debug.WriteInfo("TempInternal: " + rs.TempInternal);
                Debug.WriteInfo("FanSpeed: " + rs.FanStatus);
                Debug.WriteInfo("Version: " + rs.Version);
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - GetSysinfo()");
                throw;
            }

            return rs;
        }
        #endregion

        #region Client Retrivers
        /// <summary>
        /// Same pattern as GetSysinfo: one query, then parse the reply of that Send only.
        /// </summary>
        public ResponseClientSummary GetClientSummary() {
            ResponseClientSummary rs = null;

            try {
                Debug.WriteTrace("APController - GetClientSummary()");

                Send(SHOW_CLIENT_SUMMARY);

                rs = ResponseClientSummary.Extract(mCmdExchange.Response);
                Debug.WriteTrace("APController - ~GetClientSummary()");
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - GetClientSummary()");
                throw;
            }

            return rs;
        }

        public ResponseApSummary GetApSummary() {
            ResponseApSummary rs = null;

            try {
                Debug.WriteTrace("APController - GetApSummary()");

                Send(SHOW_AP_SUMMARY);

                rs = ResponseApSummary.Extract(mCmdExchange.Response);
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - GetApSummary()");
                throw;
            }

            return rs;
        }

        /// <summary>
        /// The MAC is appended as given; Send strips CR and LF, so the value cannot add more
        /// command lines. The reply is not parsed.
        /// </summary>
        public void DeassociateUE(string MAC) {
            try {
                Debug.WriteTrace("APController - DeassociateUE(" + MAC + ")");

                Send("config client deauthenticate " + MAC);
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - DeassociateUE(" + MAC + ")");
                throw;
            }
        }

        /// <summary>
        /// Asks for the detail of one client and parses only that reply.
        /// </summary>
        public ResponseClientDetail GetClientDetail(string MAC) {
            ResponseClientDetail rs = null;

            try {
                Debug.WriteTrace("APController - GetClientDetail(" + MAC + ")");

                Send("show client detail " + MAC);

                rs = ResponseClientDetail.Extract(mCmdExchange.Response);
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - GetClientDetail(" + MAC + ")");
                throw;
            }

            return rs;
        }

        /// <summary>
        /// Sends one detail query per summary entry, in order, so the list follows SummaryInfo
        /// order. An empty summary sends nothing and returns an empty list, and the first failure
        /// throws away the list built so far.
        /// </summary>
        public List<ResponseClientDetail> GetClientDetail(ResponseClientSummary ClientSummary) {
            List<ResponseClientDetail> list = new List<ResponseClientDetail>();

            try {
                Debug.WriteTrace("APController - GetClientDetail()");

                foreach(ClientSummaryInfo csi in ClientSummary.SummaryInfo) {
                    Send("show client detail " + csi.MacAddr);
                    ResponseClientDetail rcd = ResponseClientDetail.Extract(mCmdExchange.Response);
                    list.Add(rcd);
                }
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - GetClientDetail()");
                throw;
            }

            return list;
        }
        #endregion

        #region Channels
        /// <summary>
        /// Wifi_OFF returns true without sending anything, but ConvertTechToString runs first, so
        /// an unknown technology throws before the try. Each of the twelve rates gets one command:
        /// disable, mandatory, or supported for any other value. For example, DATA_RATE_5_5
        /// Mandatory on 802.11a sends "config 802.11a rate mandatory 5.5".
        /// </summary>
        public bool SetChannelRate(AP_802_11_DATA_RATES DataRates, AP_RF_Technology Technology) {
            bool rs = false;
            string strTech = ConvertTechToString(Technology);

            if(Technology == AP_RF_Technology.Wifi_OFF) {
                return true;
            }

            try {
                Debug.WriteTrace("APController - SetChannelRate()");

                // The rates go out in the order 1, 2, 5.5, 11, then 6 up to 54. The replies are
                // not checked.
                if (DataRates.DATA_RATE_1_0 == DataRateType.Disabled) {
                    Send("config " + strTech + " rate disable 1");
                } else if (DataRates.DATA_RATE_1_0 == DataRateType.Mandatory) {
                    Send("config " + strTech + " rate mandatory 1");
                } else {
                    Send("config " + strTech + " rate supported 1");
                }

                if (DataRates.DATA_RATE_2_0 == DataRateType.Disabled) {
                    Send("config " + strTech + " rate disable 2");
                } else if (DataRates.DATA_RATE_2_0 == DataRateType.Mandatory) {
                    Send("config " + strTech + " rate mandatory 2");
                } else {
                    Send("config " + strTech + " rate supported 2");
                }

                if (DataRates.DATA_RATE_5_5 == DataRateType.Disabled) {
                    Send("config " + strTech + " rate disable 5.5");
                } else if (DataRates.DATA_RATE_5_5 == DataRateType.Mandatory) {
                    Send("config " + strTech + " rate mandatory 5.5");
                } else {
                    Send("config " + strTech + " rate supported 5.5");
                }

                if (DataRates.DATA_RATE_11_0 == DataRateType.Disabled) {
                    Send("config " + strTech + " rate disable 11");
                } else if (DataRates.DATA_RATE_11_0 == DataRateType.Mandatory) {
                    Send("config " + strTech + " rate mandatory 11");
                } else {
                    Send("config " + strTech + " rate supported 11");
                }

                if (DataRates.DATA_RATE_6_0 == DataRateType.Disabled) {
                    Send("config " + strTech + " rate disable 6");
                } else if (DataRates.DATA_RATE_6_0 == DataRateType.Mandatory) {
                    Send("config " + strTech + " rate mandatory 6");
                } else {
                    Send("config " + strTech + " rate supported 6");
                }

                if (DataRates.DATA_RATE_9_0 == DataRateType.Disabled) {
                    Send("config " + strTech + " rate disable 9");
                } else if (DataRates.DATA_RATE_9_0 == DataRateType.Mandatory) {
                    Send("config " + strTech + " rate mandatory 9");
                } else {
                    Send("config " + strTech + " rate supported 9");
                }

                if (DataRates.DATA_RATE_12_0 == DataRateType.Disabled) {
                    Send("config " + strTech + " rate disable 12");
                } else if (DataRates.DATA_RATE_12_0 == DataRateType.Mandatory) {
                    Send("config " + strTech + " rate mandatory 12");
                } else {
                    Send("config " + strTech + " rate supported 12");
                }

                if (DataRates.DATA_RATE_18_0 == DataRateType.Disabled) {
                    Send("config " + strTech + " rate disable 18");
                } else if (DataRates.DATA_RATE_18_0 == DataRateType.Mandatory) {
                    Send("config " + strTech + " rate mandatory 18");
                } else {
                    Send("config " + strTech + " rate supported 18");
                }

                if (DataRates.DATA_RATE_24_0 == DataRateType.Disabled) {
                    Send("config " + strTech + " rate disable 24");
                } else if (DataRates.DATA_RATE_24_0 == DataRateType.Mandatory) {
                    Send("config " + strTech + " rate mandatory 24");
                } else {
                    Send("config " + strTech + " rate supported 24");
                }

                if (DataRates.DATA_RATE_36_0 == DataRateType.Disabled) {
                    Send("config " + strTech + " rate disable 36");
                } else if (DataRates.DATA_RATE_36_0 == DataRateType.Mandatory) {
                    Send("config " + strTech + " rate mandatory 36");
                } else {
                    Send("config " + strTech + " rate supported 36");
                }

                if (DataRates.DATA_RATE_48_0 == DataRateType.Disabled) {
                    Send("config " + strTech + " rate disable 48");
                } else if (DataRates.DATA_RATE_48_0 == DataRateType.Mandatory) {
                    Send("config " + strTech + " rate mandatory 48");
                } else {
                    Send("config " + strTech + " rate supported 48");
                }

                if (DataRates.DATA_RATE_54_0 == DataRateType.Disabled) {
                    Send("config " + strTech + " rate disable 54");
                } else if (DataRates.DATA_RATE_54_0 == DataRateType.Mandatory) {
                    Send("config " + strTech + " rate mandatory 54");
                } else {
                    Send("config " + strTech + " rate supported 54");
                }

                // Reached only after all twelve Sends return, so apart from Wifi_OFF the method
                // returns true or throws.
                rs = true;
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - SetChannelRate()");
                throw;
            }

            return rs;
        }

        /// <summary>
        /// Sends sixteen commands, one per MCS index from 0 to 15: enable when its flag is true,
        /// otherwise disable. For example, MCS_3 false on 802.11b sends "config 802.11b 11nSupport
        /// mcs tx 3 disable". Wifi_OFF returns true before any command is sent.
        /// </summary>
        public bool Set802_11nMCS(AP_802_11n_MCS MCS, AP_RF_Technology Technology) {
            bool rs = false;
            string strTech = ConvertTechToString(Technology);

            if (Technology == AP_RF_Technology.Wifi_OFF) {
                return true;
            }

			try {
				Debug.WriteTrace("APController - Set802_11nMCS()");

				if (MCS.MCS_0) {
					Send("config " + strTech + " 11nSupport mcs tx 0 enable");
				} else {
					Send("config " + strTech + " 11nSupport mcs tx 0 disable");
				}

				if (MCS.MCS_1) {
					Send("config " + strTech + " 11nSupport mcs tx 1 enable");
				} else {
					Send("config " + strTech + " 11nSupport mcs tx 1 disable");
				}

				if (MCS.MCS_2) {
					Send("config " + strTech + " 11nSupport mcs tx 2 enable");
				} else {
					Send("config " + strTech + " 11nSupport mcs tx 2 disable");
				}

				if (MCS.MCS_3) {
					Send("config " + strTech + " 11nSupport mcs tx 3 enable");
				} else {
					Send("config " + strTech + " 11nSupport mcs tx 3 disable");
				}

				if (MCS.MCS_4) {
					Send("config " + strTech + " 11nSupport mcs tx 4 enable");
				} else {
					Send("config " + strTech + " 11nSupport mcs tx 4 disable");
				}

				if (MCS.MCS_5) {
					Send("config " + strTech + " 11nSupport mcs tx 5 enable");
				} else {
					Send("config " + strTech + " 11nSupport mcs tx 5 disable");
				}

				if (MCS.MCS_6) {
					Send("config " + strTech + " 11nSupport mcs tx 6 enable");
				} else {
					Send("config " + strTech + " 11nSupport mcs tx 6 disable");
				}

				if (MCS.MCS_7) {
					Send("config " + strTech + " 11nSupport mcs tx 7 enable");
				} else {
					Send("config " + strTech + " 11nSupport mcs tx 7 disable");
				}

                if (MCS.MCS_8) {
                    Send("config " + strTech + " 11nSupport mcs tx 8 enable");
                } else {
                    Send("config " + strTech + " 11nSupport mcs tx 8 disable");
                }

                if (MCS.MCS_9) {
                    Send("config " + strTech + " 11nSupport mcs tx 9 enable");
                } else {
                    Send("config " + strTech + " 11nSupport mcs tx 9 disable");
                }

                if (MCS.MCS_10) {
                    Send("config " + strTech + " 11nSupport mcs tx 10 enable");
                } else {
                    Send("config " + strTech + " 11nSupport mcs tx 10 disable");
                }

                if (MCS.MCS_11) {
                    Send("config " + strTech + " 11nSupport mcs tx 11 enable");
                } else {
                    Send("config " + strTech + " 11nSupport mcs tx 11 disable");
                }

                if (MCS.MCS_12) {
                    Send("config " + strTech + " 11nSupport mcs tx 12 enable");
                } else {
                    Send("config " + strTech + " 11nSupport mcs tx 12 disable");
                }

                if (MCS.MCS_13) {
                    Send("config " + strTech + " 11nSupport mcs tx 13 enable");
                } else {
                    Send("config " + strTech + " 11nSupport mcs tx 13 disable");
                }

                if (MCS.MCS_14) {
                    Send("config " + strTech + " 11nSupport mcs tx 14 enable");
                } else {
                    Send("config " + strTech + " 11nSupport mcs tx 14 disable");
                }

                if (MCS.MCS_15) {
                    Send("config " + strTech + " 11nSupport mcs tx 15 enable");
                } else {
                    Send("config " + strTech + " 11nSupport mcs tx 15 disable");
                }
                // Reached only after all sixteen Sends return.
                rs = true;
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - Set802_11nMCS()");
                throw;
            }

            return rs;
        }
        /// <summary>
        /// Maps each enum member to its channel number from 1 to 11; a value with no case returns
        /// -1.
        /// </summary>
        private int ChannelBGLookup(WiFi_802_11bg_Channel ChannelBG) {
            int rs = -1;

            Debug.WriteTrace("APController - ChannelBGLookup()");

            switch(ChannelBG) {
                case WiFi_802_11bg_Channel.Channel_1:
                    rs = 1;
                    break;
                case WiFi_802_11bg_Channel.Channel_2:
                    rs = 2;
                    break;
                case WiFi_802_11bg_Channel.Channel_3:
                    rs = 3;
                    break;
                case WiFi_802_11bg_Channel.Channel_4:
                    rs = 4;
                    break;
                case WiFi_802_11bg_Channel.Channel_5:
                    rs = 5;
                    break;
                case WiFi_802_11bg_Channel.Channel_6:
                    rs = 6;
                    break;
                case WiFi_802_11bg_Channel.Channel_7:
                    rs = 7;
                    break;
                case WiFi_802_11bg_Channel.Channel_8:
                    rs = 8;
                    break;
                case WiFi_802_11bg_Channel.Channel_9:
                    rs = 9;
                    break;
                case WiFi_802_11bg_Channel.Channel_10:
                    rs = 10;
                    break;
                case WiFi_802_11bg_Channel.Channel_11:
                    rs = 11;
                    break;
            }

            return rs;
        }

        /// <summary>
        /// Maps each 5 GHz enum member to its own channel number, whatever the case order; a value
        /// with no case returns -1.
        /// </summary>
        private int ChannelALookup(WiFi_802_11a_Channel Channel) {
			int rs = -1;

            Debug.WriteTrace("APController - ChannelALookup()");

            switch (Channel) {
                case WiFi_802_11a_Channel.Channel_100:
                    rs = 100;
                    break;
                case WiFi_802_11a_Channel.Channel_104:
                    rs = 104;
                    break;
                case WiFi_802_11a_Channel.Channel_108:
                    rs = 108;
                    break;
                case WiFi_802_11a_Channel.Channel_112:
                    rs = 112;
                    break;
                case WiFi_802_11a_Channel.Channel_149:
                    rs = 149;
                    break;
                case WiFi_802_11a_Channel.Channel_153:
                    rs = 153;
                    break;
                case WiFi_802_11a_Channel.Channel_157:
                    rs = 157;
                    break;
                case WiFi_802_11a_Channel.Channel_161:
                    rs = 161;
                    break;
                case WiFi_802_11a_Channel.Channel_36:
                    rs = 36;
                    break;
                case WiFi_802_11a_Channel.Channel_40:
                    rs = 40;
                    break;
                case WiFi_802_11a_Channel.Channel_44:
                    rs = 44;
                    break;
                case WiFi_802_11a_Channel.Channel_48:
                    rs = 48;
                    break;
                case WiFi_802_11a_Channel.Channel_52:
                    rs = 52;
                    break;
                case WiFi_802_11a_Channel.Channel_56:
                    rs = 56;
                    break;
                case WiFi_802_11a_Channel.Channel_60:
                    rs = 60;
                    break;
                case WiFi_802_11a_Channel.Channel_64:
                    rs = 64;
                    break;
			}

			return rs;
		}


        /// <summary>
        /// Channel A goes to slot 1 on 802.11a and channel BG to slot 0 on 802.11b. Each radio is
        /// disabled before its channel change and enabled again after it. The access point name is
        /// read from the saved settings. Errors are logged and returned as false, not rethrown.
        /// </summary>
        public bool SetChannel(WiFi_802_11bg_Channel ChannelBG, WiFi_802_11a_Channel ChannelA) {
            bool rs = false;

            try {
                Debug.WriteTrace("APController - SetChannel()");

                // Locate Channel nubmer for 802.11a
                int chA = ChannelALookup(ChannelA);

                // Locate Channel number for 802.11bg
                int chBG = ChannelBGLookup(ChannelBG);

                // Setup Channel 
                Send("config slot 1 disable " + AccessPointSettings.Name);
                // With Channel_36 and a saved name of AP1, this sends "config 802.11a channel ap
                // AP1 36".
                Send("config 802.11a channel ap " + AccessPointSettings.Name + " " + chA.ToString());
                Send("config slot 1 enable " + AccessPointSettings.Name);

                Send("config slot 0 disable " + AccessPointSettings.Name);
                Send("config 802.11b channel ap " + AccessPointSettings.Name + " " + chBG.ToString());
                Send("config slot 0 enable " + AccessPointSettings.Name);

                rs = true;
            } catch(Exception ex) {
                rs = false;
                Debug.WriteException(ex, "APController - SetChannel()");
            }

            return rs;
        }

		/// <summary>
		/// Technology only decides whether anything is sent (Wifi_OFF returns true) and whether it
		/// is valid. Both radios are always set, and each slot is disabled around its power change.
		/// </summary>
		public bool SetPowerControl(Boolean Automatic, int PowerLevel, AP_RF_Technology Technology) {
			bool rs = false;
            string strTech = ConvertTechToString(Technology);

            if (Technology == AP_RF_Technology.Wifi_OFF) {
                return true;
            }

            try {
                Debug.WriteTrace("APController - SetPowerControl()");

                // Automatic sends "auto" to both bands; otherwise the same PowerLevel number goes
                // to both bands.
                if (Automatic) {
                    Send("config slot 0 disable " + AccessPointSettings.Name);
                    Send("config 802.11b txpower ap " +AccessPointSettings.Name + " auto");
                    Send("config slot 0 enable " + AccessPointSettings.Name);

                    Send("config slot 1 disable " + AccessPointSettings.Name);
                    Send("config 802.11a txpower ap " +AccessPointSettings.Name + " auto");
                    Send("config slot 1 enable " + AccessPointSettings.Name);
                } else {
                    Send("config slot 0 disable " + AccessPointSettings.Name);
                    Send("config 802.11b txpower ap " + AccessPointSettings.Name + " " + PowerLevel.ToString());
                    Send("config slot 0 enable " + AccessPointSettings.Name);

                    Send("config slot 1 disable " + AccessPointSettings.Name);
                    Send("config 802.11a txpower ap " + AccessPointSettings.Name + " " + PowerLevel.ToString());
                    Send("config slot 1 enable " + AccessPointSettings.Name);
                }

                rs = true;
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - SetPowerControl()");
                throw;
            }

            return rs;
        }


        /// <summary>
        /// SDU is split up into FRAMES!
        /// </summary>
        public bool SetFragmentationThreshold(int threshold, AP_RF_Technology Technology) {
            bool rs = false;
            string strTech = ConvertTechToString(Technology);

            if (Technology == AP_RF_Technology.Wifi_OFF) {
                return true;
            }

            try {
                Debug.WriteTrace("APController - SetFragmentationThreshold()");
                
                Send("config " + strTech + " fragmentation " + threshold.ToString() );

                rs = true;
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - SetFragmentationThreshold()");
                throw;
            }

            return rs;
        }

        /// <summary>
        /// Disables both slots and turns off antennas C and D on both bands. It then sets the width
        /// on the chosen band only and enables both slots again. Any failure, including an unknown
        /// width, is logged and returned as false, not thrown.
        /// </summary>
        public bool SetChannelWidth(ChannelWidthType ChannelWidth, AP_RF_Technology Technology) {
            bool rs = false;
            string strTech = ConvertTechToString(Technology);

            try {
                Debug.WriteTrace("APController - SetChannelWidth()");
                
                Send("config slot 0 disable " + AccessPointSettings.Name);
                Send("config slot 1 disable " + AccessPointSettings.Name);

                Send("config 802.11a 11nsupport antenna " + AccessPointSettings.Name + " D disable");
                Send("config 802.11a 11nsupport antenna " + AccessPointSettings.Name + " C disable");
                Send("config 802.11b 11nsupport antenna " + AccessPointSettings.Name + " D disable");
                Send("config 802.11b 11nsupport antenna " + AccessPointSettings.Name + " C disable");

                // For example, _40MHz on 802.11a with saved name AP1 sends "config 802.11a
                // chan_width AP1 40".
                if (ChannelWidth == ChannelWidthType._20MHz) {
                    Send("config " + strTech + " chan_width " + AccessPointSettings.Name + " 20");
                } else if (ChannelWidth == ChannelWidthType._40MHz) {
                    Send("config " + strTech + " chan_width " + AccessPointSettings.Name + " 40");
                } else if (ChannelWidth == ChannelWidthType._80MHz) {
                    Send("config " + strTech + " chan_width " + AccessPointSettings.Name + " 80");
                } else {
                    throw new Exception("Unknown Channel Width : " + ChannelWidth.ToString());
                }

                Send("config slot 0 enable " + AccessPointSettings.Name);
                Send("config slot 1 enable " + AccessPointSettings.Name);

                rs = true;
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - SetChannelWidth()");
            }

            return rs;
        }

        #endregion

        #region Networks
        /// <summary>
        /// The controller asks a yes/no question here, and the reply ends at that (y/n) marker, so
        /// Send returns and the next "y" answers it.
        /// </summary>
        public bool SetNetworkState_11n(bool Enable, AP_RF_Technology Technology) {
            bool rs = false;
            string strTech = ConvertTechToString(Technology);

            if (Technology == AP_RF_Technology.Wifi_OFF) {
                return true;
            }

            try {
                Debug.WriteTrace("APController - SetNetworkState_11n()");

                if (Enable) {
                    Send("config " + strTech + " 11nSupport enable");
                    Send("y");
                } else {
                    Send("config " + strTech + " 11nSupport disable");
                    Send("y");
                }

                rs = true;
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - SetNetworkState_11n()");
                throw;
            }

            return rs;
        }

        /// <summary>
        /// Applies only to the 802.11a band, and no confirmation is answered.
        /// </summary>
        public bool SetNetworkState_11ac(bool Enable) {
            bool rs = false;

            try {
                Debug.WriteTrace("APController - SetNetworkState_11ac()");

                if (Enable) {
                    Send("config 802.11a 11acSupport enable");
                } else {
                    Send("config 802.11a 11acSupport disable");
                }

                rs = true;
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - SetNetworkState_11ac()");
                throw;
            }

            return rs;
        }

        /// <summary>
        /// Answers the confirmation the same way as SetNetworkState_11n. Unlike the other network
        /// setters, errors here are logged and returned as false.
        /// </summary>
        public bool SetNetworkState_11g(bool Enable) {
            bool rs = false;

            try {
                Debug.WriteTrace("APController - SetNetworkState_11g()");

                if (Enable) {
                    Send("config 802.11b 11gSupport enable");
                    Send("y");
                } else {
                    Send("config 802.11b 11gSupport disable");
                    Send("y");
                }

                rs = true;
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - SetNetworkState_11g()");
            }

            return rs;
        }
        
        /// <summary>
        /// Only the disable path answers a confirmation.
        /// </summary>
        public bool SetNetworkState_11a(bool Enable) {
            bool rs = false;

            try {
                Debug.WriteTrace("APController - SetNetworkState_11a()");

                if (Enable) {
                    Send(CONFIG_802_11A_ENABLE);
                } else {
                    Send(CONFIG_802_11A_DISABLE);
                    Send("y");  // Will set NETWORK to OFF at reboot
                }

                rs = true;
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - SetNetworkState_11a()");
                throw;
            }

            return rs;
        }
      
        /// <summary>
        /// Neither path answers a confirmation.
        /// </summary>
        public bool SetNetworkState_11b(bool Enable) {
            bool rs = false;

            try {
                Debug.WriteTrace("APController - SetNetworkState_11b()");

                if (Enable) {
                    Send(CONFIG_802_11B_ENABLE);
                } else {
                    Send(CONFIG_802_11B_DISABLE);
                }

                rs = true;
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - SetNetworkState_11b()");
                throw;
            }

            return rs;
        }

        /// <summary>
        /// A_MPDU enables A-MPDU transmit on all priorities, and any other mode disables it.
        /// </summary>
        public bool SetAggregationMode(AP_RF_Technology Technology, AP_AggregationMode AggregationMode) {
            bool rs = false;
            string strTech = ConvertTechToString(Technology);

            if (Technology == AP_RF_Technology.Wifi_OFF) {
                return true;
            }

            try {
                Debug.WriteTrace("APController - SetAggregationMode()");

                if (AggregationMode == AP_AggregationMode.A_MPDU) {
                    Send("config " + strTech + " 11nSupport a-mpdu tx priority all enable");
                } else {
                    Send("config " + strTech + " 11nSupport a-mpdu tx priority all disable");
                }

                rs = true;
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - SetAggregationMode()");
                throw;
            }

            return rs;
        }

        /// <summary>
        /// First disables WLANs 1 to 3, then sets the WMM mode on the chosen index, then enables
        /// only that index. For example, WLAN 2 with Required sends the three disables, "config
        /// wlan wmm require 2" and "config wlan enable 2".
        /// </summary>
        public bool SelectWLAN(int WLAN, WmmType WMM) {
            bool rs = false;

            try {
                Debug.WriteTrace("APController - SelectWLAN()");

                Send("config wlan disable 1");
                Send("config wlan disable 2");
                Send("config wlan disable 3");

                string WmmStr = "";
                switch (WMM) {
                    case WmmType.Allowed: WmmStr = "allow"; break;
                    case WmmType.Disabled: WmmStr = "disable"; break;
                    case WmmType.Required: WmmStr = "require"; break;
                };

                Send("config wlan wmm " + WmmStr + " " + WLAN.ToString());

                // Only indexes 1 to 3 are ever enabled; any other index throws, and the exception
                // is logged and rethrown.
                if ( (WLAN < 1) || (WLAN > 3) ) {
                    throw new Exception("Unsupported WLAN Index");
                }

                Send("config wlan enable " + WLAN.ToString());

                rs = true;
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - SelectWLAN()");
                throw;
            }

            return rs;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Disconnects only while connected. The finally block closes the Debug log even when
        /// disconnecting throws.
        /// </summary>
        public void Dispose() {
			try {
				Debug.WriteTrace("APController - Dispose()");

				if (mConnected) {
					DisconnectClient();
				}
			} catch (Exception ex) {
				Debug.WriteException(ex, "APController - Dispose()");
				throw;
			} finally {
				Debug.Close();
			}
		}

		/// <summary>
		/// The handlers are attached before Connect so the Connected callback cannot be missed.
		/// A connection that cannot be made throws from Connect, so the constructor fails instead
		/// of waiting for a Connected callback that never comes.
		/// </summary>
		private void Initizliaze() {
            // Opened before the try so the traces below have a log to write to; Dispose is the
            // matching close.
            Debug.Open();
            
            try {
                Debug.WriteTrace("APController - Initizliaze()");
                // Both events are static and may still be set from an earlier instance or
                // exchange; without this reset the waits below would return at once.
                mConnectionDone.Reset();
                mCmdExchangDone.Reset();

			    mClient = new TelnetClient(mAddress, mPort);
                mClient.DataReceived += new TelnetClient.DataReceivedHandler(_client_DataReceived);
                mClient.Connected += new TelnetClient.ConnectedHandler(_client_Connected);
                mClient.Disconnected += new TelnetClient.DisconnectedHandler(_client_Disconnected);

                mClient.Connect();               

                // Blocks with no timeout until _client_Connected runs.
                mConnectionDone.WaitOne();

                // Wait for the initial User: prompt before any exchange is replaced.
                mCmdExchangDone.WaitOne();

                // Login sends the username and then the password, each waiting for the next
                // prompt: Password:, then the CLI prompt.
                Login();
            } catch (Exception ex) {            
                Debug.WriteException(ex, "APController - Initizliaze");
                throw;
            }
        }

		/// <summary>
		/// The username reply ends at the Password: marker, and the password reply ends at the CLI
		/// prompt. Send masks the password in its trace.
		/// </summary>
		private void Login() {
            try {
                Debug.WriteTrace("APController - Login()");
                Send(mUsername);
                Send(mPassword);
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - Login");
                throw;
            }
		}

        /// <summary>
        /// Every command is synchronous. It blocks with no timeout until _client_DataReceived sees
        /// a prompt, or fails once the connection has closed. Callers read mCmdExchange.Response right after this returns, and that reply
        /// belongs to this command only because the exchange object is replaced here before
        /// sending.
        /// </summary>
        private void Send(string Command) {
            try {
                // Masking compares the whole command with mPassword, so only a command equal to
                // the password is hidden.
                Debug.WriteTrace("APController - Send(" + (Command == mPassword ? "********" : Command) + ")");
                // Reset before sending so a signal left by an earlier exchange cannot release this
                // wait early.
                mCmdExchangDone.Reset();

                // A value must not carry extra command lines into the CLI
                if (Command != null) {
                    // A null command skips this step and is passed to BeginSend unchanged.
                    Command = Command.Replace("\r", "").Replace("\n", "");
                }

				// A fresh exchange is in place before BeginSend, so this command's reply does not
				// mix with earlier text.
				mCmdExchange = new AP_CommandExchage();
				mCmdExchange.Command = Command;

				mClient.BeginSend(Command);

                // A connection closed before or during the wait ends the exchange with an error.
                if (mConnected) { mCmdExchangDone.WaitOne(); }
                // Covers a connection closed before the send and one closed during the wait, since
                // _client_Disconnected clears the flag and releases the event.
                if (!mConnected) { throw new Exception("Connection to " + mAddress + " closed"); }
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - Send");
                throw;
            }
        }

        /// <summary>
        /// Clears mConnected itself, so Send and Dispose see the closed state without waiting on
        /// the Disconnected callback.
        /// </summary>
        private void DisconnectClient() {
            try {
                Debug.WriteTrace("APController - DisconnectClient()");

                if(mConnected) {
				    mClient.Disconnect();
                    mConnected = false;
                }
            } catch (Exception ex) {
                Debug.WriteException(ex, "APController - DisconnectClient()");
                throw;
            }
        }

        /// <summary>
        /// 802.11a and 802.11ac both map to "802.11a", and 802.11b and 802.11bg to "802.11b".
        /// Wifi_OFF maps to "Off", and any other value throws.
        /// </summary>
        private string ConvertTechToString(AP_RF_Technology Technology) {
            string rs = "";

            switch(Technology) {
                case AP_RF_Technology.WiFi_802_11a:
                case AP_RF_Technology.WiFi_802_11ac:
                   rs = "802.11a";break;

                case AP_RF_Technology.WiFi_802_11b:
                case AP_RF_Technology.WiFi_802_11bg:
                   rs = "802.11b";break;

                case AP_RF_Technology.Wifi_OFF:
                    rs = "Off"; break;

                default:
					throw new Exception("Unkown RF Technology");
            }

            return rs;
        }
        #endregion
    }
}
