/*
 * Drives a channel emulator over a Telnet text session. Each public VR5Control method turns its
 * arguments into one or more command strings, and Send writes each one and blocks until the reply
 * gathered by the data callback contains the "VR5>" prompt. The connection flag, the reply buffer
 * and both wait handles are static, so all instances share one exchange at a time. TelnetClient
 * events set the handles and the flag that Send and Dispose read. VR5Settings holds static
 * settings that the controller reads when constructed and in its branches, and it keeps the
 * antenna count in a temp-folder text file. ConfigInterface copies edited values into VR5Settings
 * on Commit, and PropertySorter with its helper types orders grid properties by PropertyOrder
 * number, then by name.
 */
using System;
using AccessPointController;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using DevelopmentLibraryServices;
using System.Timers;
using System.IO;

namespace VR5Controller
{
  /// <summary>
  /// Every command goes through Send, one exchange at a time, and every setter except
  /// SetConnectionSetup logs a failure and rethrows it. A caller needs a constructed instance, and
  /// so a live connection, before calling any method.
  /// </summary>
  public class VR5Control : IDisposable
  {


    /// <summary>
    /// Matched anywhere in the accumulated reply, not only at its end. Its arrival is the only
    /// signal that a reply is complete.
    /// </summary>
    private const string CMD_PROMPT = "VR5>";

    private TelnetClient _client = null;
    /// <summary>
    /// Field initializers read VR5Settings when the object is built. A later change to VR5Settings
    /// does not affect an instance that already exists.
    /// </summary>
    private string _address = VR5Settings.IP;
    private int _port = VR5Settings.Port;
    /// <summary>
    /// Static, so shared by all instances. Send resets and waits on it, and both the data callback
    /// and the disconnect callback set it.
    /// </summary>
    private static ManualResetEvent _cmdExchangDone = new ManualResetEvent(false);
    /// <summary>
    /// Released only by the Connected callback. Initialize resets it before connecting.
    /// </summary>
    private static ManualResetEvent _connectionDone = new ManualResetEvent(false);
    /// <summary>
    /// Replaced by every Send. The data callback appends to whichever object is current at that
    /// moment, and the query methods read Response from it after Send returns.
    /// </summary>
    private static CommandExchage _cmdExchange = new CommandExchage();
    /// <summary>
    /// Set by the Connected callback and cleared by the Disconnected callback or DisconnectClient.
    /// Send, DisconnectClient and Dispose read it.
    /// </summary>
    private static bool _connected = false;

    /// <summary>
    /// Opens the debug log, stores the target and connects. The constructor returns only after the
    /// Connected callback has run, or it throws.
    /// </summary>
    public VR5Control(string Address, int Port)
    {
      Debug.Open();
      Debug.WriteTrace("VR5Controller - VR5Controller()");
      _port = Port;
      _address = Address;
      // Must follow the two assignments, because Initialize builds the TelnetClient from _address
      // and _port.
      Initialize();
    }

    /// <summary>
    /// Connects to the IP and port that VR5Settings held when the fields were initialized.
    /// </summary>
    public VR5Control()
    {
      Debug.Open();
      Debug.WriteTrace("VR5Controller - VR5Controller()");
      Initialize();
    }

    private void Initialize()
    {
      try
      {
        
        Debug.WriteTrace("VR5Controller - Initialize()");

        // This event is necessary for TELNET VR5 controller
        _connectionDone.Reset();

        // The handlers are attached before Connect, so a Connected event raised during the connect
        // reaches _client_Connected and releases the wait below.
        _client = new TelnetClient(_address, _port);
        _client.DataReceived += new TelnetClient.DataReceivedHandler(_client_DataReceived);
        _client.Connected += new TelnetClient.ConnectedHandler(_client_Connected);
        _client.Disconnected += new TelnetClient.DisconnectedHandler(_client_Disconnected);

        //Connect to the sever
        _client.Connect();
        // Waits with no timeout for the Connected callback. A connection that cannot be made
        // throws from Connect, and the exception is logged and rethrown, so the constructor fails
        // instead of returning a client that never connected.
        _connectionDone.WaitOne();

        
      }
      catch (Exception ex)
      {
        // The exception is rethrown, so the constructor that called Initialize fails as well.
        Debug.WriteTrace("VR5Controller - Initialize - Error: " + ex.Message); 
        throw;
      }
    }

    /// <summary>
    /// Leaves _connected unchanged; the flag is cleared only when the client raises Disconnected.
    /// Unlike DisconnectClient, it logs errors and does not rethrow them.
    /// </summary>
    public void Disconnect()
    {
      try
      {
        Debug.WriteTrace("VR5Controller - Disconnect()");
        if (_client != null)
        {
          _client.Disconnect();
        }
      }
      catch (Exception ex)
      {
        Debug.WriteTrace("VR5Controller - Disconnect - Error: " + ex.Message);
      }
    }

    /// <summary>
    /// Steps are ordered so that the reply is collected into a fresh buffer. The handle is reset
    /// and the exchange replaced before the command goes out, so a Set left over from an earlier
    /// exchange cannot release this wait. Any text received before this call is dropped along with
    /// the old buffer.
    /// </summary>
    private void Send(string Command)
    {
      try
      {

        Debug.WriteTrace("VR5Controller - Send(" + Command + ")"); ;

        _cmdExchangDone.Reset();
        _cmdExchange = new CommandExchage();
        _cmdExchange.Command = Command;
       
        // Sent asynchronously; the wait below is what makes Send synchronous.
        _client.BeginSend(Command);
        // Blocks with no timeout until the reply received so far contains the prompt. If no
        // prompt ever arrives, the calling thread stays here, unless the connection closes before
        // or during the wait, which ends the exchange with an error.
        if (_connected)
        {
          _cmdExchangDone.WaitOne();
        }
        // Checked after the wait, because the Disconnected callback sets the same handle that a
        // complete reply sets. The flag tells the two cases apart.
        if (!_connected)
        {
          throw new Exception("Connection to " + _address + " closed");
        }

        // Every exchange ends with a fixed 400 ms pause, so time grows with the number of
        // commands. ConfigureInputPort sends 6 commands per port: 18 for A1, A2 and B1 adds at
        // least 7.2 s, and 24 in the 2x2 setup adds 9.6 s.
        System.Threading.Thread.Sleep(400);
      }
      catch (Exception ex)
      {
        // The exception is logged and rethrown, so a failed exchange reaches the catch block of
        // the public method that sent it.
        Debug.WriteException(ex, "VR5Controller - Send()");
        throw;
      }
    }

    /// <summary>
    /// Disconnects only while the static flag is set, and clears the flag itself instead of waiting
    /// for the Disconnected callback.
    /// </summary>
    private void DisconnectClient()
    {
      try
      {
        Debug.WriteTrace("VR5Controller - DisconnectClient()");
        // _connected is also cleared when the connection closes. The flag is static, so it
        // reflects the last connection made or closed by any instance.
        if (_connected)
        {
          _client.Disconnect();
          _connected = false;
        }
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - DisconnectClient()");
        throw;
      }
    }

    /// <summary>
    /// Maps the enum to the port name used in PORT: commands. Any value other than the four listed
    /// throws, so MeasInputPower fails before anything is sent.
    /// </summary>
    private string PortNameToString(Port Port)
    {
      string PortName = "";
      switch (Port)
      {
        case Port.A1:
          PortName = "A1";
          break;
        case Port.A2:
          PortName = "A2";
          break;
        case Port.B1:
          PortName = "B1";
          break;
        case Port.B2:
          PortName = "B2";
          break;
        default:
          throw new Exception("Unknown Port");
      }

      return PortName;
    }

    /// <summary>
    /// Runs on the client's callback. The flag is set before the handle, so Initialize finds
    /// _connected true once its wait returns.
    /// </summary>
    void _client_Connected(object sender)
    {
      Debug.WriteTrace("_client_Connected()");
      _connected = true;
      _connectionDone.Set();
    }

    /// <summary>
    /// A connection that has closed releases the exchange that waits for a prompt, so Send fails
    /// instead of waiting for a reply that never comes.
    /// </summary>
    private void _client_Disconnected(object sender)
    {
      Debug.WriteTrace("_client_Disconnected()");
      // Cleared before the handle is set, so the check in Send that follows the wait sees the
      // closed connection.
      _connected = false;
      _cmdExchangDone.Set();
    }

    /// <summary>
    /// Called once per chunk of received text, which may hold part of a reply or a whole one. It is
    /// the only code that completes an exchange when a prompt arrives.
    /// </summary>
    private void _client_DataReceived(object sender, string Data)
    {
      try
      {
        Debug.WriteTrace("VRController - _client_DataReceived(" + Data + ")");

        // Appends to the exchange that the latest Send created. Text that arrives before the first
        // Send goes into the buffer created by the static initializer.
        _cmdExchange.sb.Append(Data);
        string myData = _cmdExchange.sb.ToString();

        // The prompt marks the end of the response
        if (myData.Contains(CMD_PROMPT))
        {
          // Completion is tested on the accumulated buffer, so a prompt split across two chunks
          // is still found. The split keeps any '\r' and the prompt line itself:
          // "OK\r\nVR5>" gives ["OK\r", "VR5>"], and the Extract methods receive that list.
          string[] sResponse = myData.Split('\n');
          // Response is stored before the handle is set, so the caller of Send reads a complete
          // list once Send returns.
          _cmdExchange.Response = sResponse.ToList();
          _cmdExchangDone.Set();
        }
      }
      catch (Exception ex)
      {
        // Errors are logged and not rethrown, because this runs on the client's callback. The
        // handle is then left unset for this chunk.
        Debug.WriteTrace("_client_DataReceived - Error: " + ex.Message);
        Debug.WriteException(ex, "VR5Controller - _client_DataReceived()");
      }
    }

    public bool CommandExecutionHold(bool Hold)
    {
      bool Passed = false;
      try
      {
        // Not sure what to do here.  It is just in the VBL .net dll, but does not
        // seem to do anything.
        Passed = true;

        return Passed;
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - CommandExecutionHold()");
        throw;
      }
    }

    /// <summary>
    /// Unlike the other setters, a failure here is logged and reported as false instead of being
    /// rethrown.
    /// </summary>
    public bool SetConnectionSetup(ConnectionSetupModel ConnSetup)
    {
      bool Passed = false;
      try
      {
        Debug.WriteTrace("VR5Controller - SetConnectionSetup()");

        // Drops the first three characters of the enum name, so CS_2X2_BI_TDDe is sent as
        // "2X2_BI_TDDe". A name shorter than three characters throws, and the method returns
        // false.
        Send("CON:LIB " + ConnSetup.ToString().Remove(0, 3));

        Passed = true;
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - SetConnectionSetup()");
      }

      return Passed;
    }

    /// <summary>
    /// Use CHM:LIB to configure  "CHM"+CurrChannel.ChanModelNumber.ToString() + ":"  
    /// </summary>
    public bool ConfigureChannelModel(ChannelModel CurrChannel, int NumChans)
    {
      // Sends the whole channel setup in a fixed order: it clears the model, sets the fade model,
      // sets the frequency, waits, sets the bypass type, sets links and then sets bypass flags.
      // Any failing Send stops the sequence where it is and rethrows.
      bool Passed = false;
      try
      {
        Debug.WriteTrace("VR5Controller - ConfigureChannelModel()");

        // The model number is placed inside the prefix. ChanModelNumber 2 gives "CHM2:", so the
        // next command is "CHM2:LIB Default".
        string ChanModDef = "CHM" + CurrChannel.ChanModelNumber.ToString() + ":";

        //Clear any present chanel model and disable bypass
        Send(ChanModDef + "LIB Default");

        //Set the chanel fade model
        Send(ChanModDef + "LIB " + CurrChannel.FadeModel.ToString());

        //Set current frequency                                           
        if (NumChans == 1)
        {
          // Single-channel runs always set A1. With more channels, model 1 sets A1 and any other
          // model number sets A2. For example, NumChans 2 with model 2 sends "PORT:A2:INFREQ".
          Send("PORT:A1:INFREQ " + CurrChannel.Frequency.ToString());
        }
        else if (CurrChannel.ChanModelNumber == 1)
        {
          Send("PORT:A1:INFREQ " + CurrChannel.Frequency.ToString());
        }
        else
        {
          Send("PORT:A2:INFREQ " + CurrChannel.Frequency.ToString());
        }
        
        
        // Need to wait for the VR5 to index to the correct channel
        System.Threading.Thread.Sleep(6000);

        // Sent only after the six-second pause, so it follows the frequency change.
        Send(ChanModDef + "BYPTYPe " + CurrChannel.BypassType.ToString());

        // Make sure that all relevant channels are in the channel model
        if (VR5Settings.ConnectionSetup == ConnectionSetupModel.CS_2X2_BI_TDDe)
        {
          if (VR5Settings.NumberOfAntennas == 1)
          {
            Send("RLINK:AB12 OFF");
            Send("RLINK:AB22 OFF");
            Send("RLINK:BA12 OFF");
            Send("RLINK:BA22 OFF");
          }
          else
          {
            Send("RLINK:AB12 ON");
            Send("RLINK:AB22 ON");
            Send("RLINK:BA12 ON");
            Send("RLINK:BA22 ON");
          }
        }

        //Set the chanel model bypass option
        if (CurrChannel.BypassMode == ChannelModel.PropBypassMode.Bypass_AB_Direction)
        {
          Send(ChanModDef + "BYPAB ON");
          Send(ChanModDef + "BYPBA OFF");
          Send(ChanModDef + "BYPass ON");
        }

        if (CurrChannel.BypassMode == ChannelModel.PropBypassMode.Bypass_BA_Direction)
        {
          Send(ChanModDef + "BYPAB OFF");
          Send(ChanModDef + "BYPBA ON");
          Send(ChanModDef + "BYPass ON");
        }

        if (CurrChannel.BypassMode == ChannelModel.PropBypassMode.Fade_Both_Directions)
        {
          Send(ChanModDef + "BYPAB OFF");
          Send(ChanModDef + "BYPBA OFF");
          Send(ChanModDef + "BYPass OFF");
        }
        else if (CurrChannel.BypassMode == ChannelModel.PropBypassMode.Bypass_Both_Directions)
        {
          Send(ChanModDef + "BYPAB ON");
          Send(ChanModDef + "BYPBA ON");
          Send(ChanModDef + "BYPass ON");
        }

        Passed = true;
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - ConfigureChannelModel()");
        throw;
      }

      return Passed;
    }

    /// <summary>
    /// Use PORT: to configure the VR5 Input Ports
    /// </summary>
    public bool ConfigureInputPort(InputPort CurrPort)
    {
      // For each port, bandwidth, cable loss, crest factor, expected power, measurement type and
      // trigger threshold are sent in that order. B2 is included only in the 2x2 setup, and any
      // other setup leaves B2 as it was.
      bool Passed = false;
      try
      {
        Debug.WriteTrace("VR5Controller - ConfigureInputPort()");

        // Both _NONE and _40MHz send "40mhz"; every other bandwidth value sends "100mhz".
        if (CurrPort.A1.ChannelBandwidth == SourceSignalBW._NONE || CurrPort.A1.ChannelBandwidth == SourceSignalBW._40MHz)
        {
          // The command uses the port object's own Name, not a fixed "A1". For example, a Name of
          // "A1" gives "PORT:A1:INBWM 40mhz".
          Send("PORT:" + CurrPort.A1.Name + ":INBWM 40mhz");
        }
        else
        {
          Send("PORT:" + CurrPort.A1.Name + ":INBWM 100mhz");
        }

        Send("PORT:" + CurrPort.A1.Name + ":ICBL " + CurrPort.A1.CableLoss.ToString());
        Send("PORT:" + CurrPort.A1.Name + ":CFAC " + CurrPort.A1.CrestFactor.ToString());
        Send("PORT:" + CurrPort.A1.Name + ":INP " + CurrPort.A1.ExpectedPower.ToString());
        // Only Triggered selects TRIG; every other measurement type sends CONT.
        if (CurrPort.A1.MeasType == InputMeasType.Triggered)
        {
          Send("PORT:" + CurrPort.A1.Name + ":MEAS:ITYPE TRIG");
        }
        else
        {
          Send("PORT:" + CurrPort.A1.Name + ":MEAS:ITYPE CONT");
        }
        Send("PORT:" + CurrPort.A1.Name + ":MEAS:TTHR " + CurrPort.A1.TrigThreshold.ToString());

        //PORT A2
        if (CurrPort.A2.ChannelBandwidth == SourceSignalBW._NONE || CurrPort.A2.ChannelBandwidth == SourceSignalBW._40MHz)
        {
          Send("PORT:" + CurrPort.A2.Name + ":INBWM 40mhz");
        }
        else
        {
          Send("PORT:" + CurrPort.A2.Name + ":INBWM 100mhz");
        }
        Send("PORT:" + CurrPort.A2.Name + ":ICBL " + CurrPort.A2.CableLoss.ToString());
        Send("PORT:" + CurrPort.A2.Name + ":CFAC " + CurrPort.A2.CrestFactor.ToString());
        Send("PORT:" + CurrPort.A2.Name + ":INP " + CurrPort.A2.ExpectedPower.ToString());
        if (CurrPort.A2.MeasType == InputMeasType.Triggered)
        {
          Send("PORT:" + CurrPort.A2.Name + ":MEAS:ITYPE TRIG");
        }
        else
        {
          Send("PORT:" + CurrPort.A2.Name + ":MEAS:ITYPE CONT");
        }
        Send("PORT:" + CurrPort.A2.Name + ":MEAS:TTHR " + CurrPort.A2.TrigThreshold.ToString());

        
        //PORT B1
        if (CurrPort.B1.ChannelBandwidth == SourceSignalBW._NONE || CurrPort.B1.ChannelBandwidth == SourceSignalBW._40MHz)
        {
          Send("PORT:" + CurrPort.B1.Name + ":INBWM 40mhz");
        }
        else
        {
          Send("PORT:" + CurrPort.B1.Name + ":INBWM 100mhz");
        }
        Send("PORT:" + CurrPort.B1.Name + ":ICBL " + CurrPort.B1.CableLoss.ToString());
        Send("PORT:" + CurrPort.B1.Name + ":CFAC " + CurrPort.B1.CrestFactor.ToString());
        Send("PORT:" + CurrPort.B1.Name + ":INP " + CurrPort.B1.ExpectedPower.ToString());
        if (CurrPort.B1.MeasType == InputMeasType.Triggered)
        {
          Send("PORT:" + CurrPort.B1.Name + ":MEAS:ITYPE TRIG");
        }
        else
        {
          Send("PORT:" + CurrPort.B1.Name + ":MEAS:ITYPE CONT");
        }
        Send("PORT:" + CurrPort.B1.Name + ":MEAS:TTHR " + CurrPort.B1.TrigThreshold.ToString());

        //PORT B2
        if (VR5Settings.ConnectionSetup == ConnectionSetupModel.CS_2X2_BI_TDDe)
        {
          if (CurrPort.B2.ChannelBandwidth == SourceSignalBW._NONE || CurrPort.B2.ChannelBandwidth == SourceSignalBW._40MHz)
          {
            Send("PORT:" + CurrPort.B2.Name + ":INBWM 40mhz");
          }
          else
          {
            Send("PORT:" + CurrPort.B2.Name + ":INBWM 100mhz");
          }
          Send("PORT:" + CurrPort.B2.Name + ":ICBL " + CurrPort.B2.CableLoss.ToString());
          Send("PORT:" + CurrPort.B2.Name + ":CFAC " + CurrPort.B2.CrestFactor.ToString());
          Send("PORT:" + CurrPort.B2.Name + ":INP " + CurrPort.B2.ExpectedPower.ToString());
          if (CurrPort.B2.MeasType == InputMeasType.Triggered)
          {
            Send("PORT:" + CurrPort.B2.Name + ":MEAS:ITYPE TRIG");
          }
          else
          {
            Send("PORT:" + CurrPort.B2.Name + ":MEAS:ITYPE CONT");
          }
          Send("PORT:" + CurrPort.B2.Name + ":MEAS:TTHR " + CurrPort.B2.TrigThreshold.ToString());
        }

        Passed = true;
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - ConfigureInputPort()");
        throw;
      }

      return Passed;
    }

    /// <summary>
    /// Use PORT: to configure the VR5 Output Ports
    /// </summary>
    public bool ConfigureOutputPort(OutputPorts Ports)
    {
      // For each port this sends cable loss and output power, then the noise settings: units,
      // noise bandwidth, receiver bandwidth, C/N ratio and mode. That is 7 commands per port, 21
      // for A1, A2 and B1, and 28 in the 2x2 setup.
      bool Passed = false;
      try
      {
        Debug.WriteTrace("VR5Controller - ConfigureOutputPort()");

        //PORT A1
        Send("PORT:" + Ports.A1.Name + ":OCBL " + Ports.A1.CableLoss.ToString());
        Send("PORT:" + Ports.A1.Name + ":OUTP " + Ports.A1.OutputPower.ToString());

        //- Noise settings
        Send("PORT:" + Ports.A1.Name + ":INT:UNITS CTON");
        // Sent after the units are set to CTON, which comes first for every port.
        Send("PORT:" + Ports.A1.Name + ":INT:NBW " + Ports.A1.NoiseBandwidth.ToString());
        Send("PORT:" + Ports.A1.Name + ":INT:RBW " + Ports.A1.ReceiverBandwidth.ToString());
        Send("PORT:" + Ports.A1.Name + ":INT:CTON " + Ports.A1.CtoNRatio.ToString());
        if (Ports.A1.NoiseEnabled)
        {
          Send("PORT:" + Ports.A1.Name + ":INT:MODE ON");
        }
        else
        {
          Send("PORT:" + Ports.A1.Name + ":INT:MODE OFF");
        }

        //PORT A2
        Send("PORT:" + Ports.A2.Name + ":OCBL " + Ports.A2.CableLoss.ToString());
        Send("PORT:" + Ports.A2.Name + ":OUTP " + Ports.A2.OutputPower.ToString());

        //- Noise settings
        Send("PORT:" + Ports.A2.Name + ":INT:UNITS CTON");
        Send("PORT:" + Ports.A2.Name + ":INT:NBW " + Ports.A2.NoiseBandwidth.ToString());
        Send("PORT:" + Ports.A2.Name + ":INT:RBW " + Ports.A2.ReceiverBandwidth.ToString());
        Send("PORT:" + Ports.A2.Name + ":INT:CTON " + Ports.A2.CtoNRatio.ToString());

        if (Ports.A2.NoiseEnabled)
        {
          Send("PORT:" + Ports.A2.Name + ":INT:MODE ON");
        }
        else
        {
          Send("PORT:" + Ports.A2.Name + ":INT:MODE OFF");
        }

        // PORT B1
        Send("PORT:" + Ports.B1.Name + ":OCBL " + Ports.B1.CableLoss.ToString());
        Send("PORT:" + Ports.B1.Name + ":OUTP " + Ports.B1.OutputPower.ToString());

        //- Noise settings
        Send("PORT:" + Ports.B1.Name + ":INT:UNITS CTON");
        Send("PORT:" + Ports.B1.Name + ":INT:NBW " + Ports.B1.NoiseBandwidth.ToString());
        Send("PORT:" + Ports.B1.Name + ":INT:RBW " + Ports.B1.ReceiverBandwidth.ToString());
        Send("PORT:" + Ports.B1.Name + ":INT:CTON " + Ports.B1.CtoNRatio.ToString());

        //NOTE - B1 uses the noise enable value from A1!!!
        if (Ports.A1.NoiseEnabled)
        {
          Send("PORT:" + Ports.B1.Name + ":INT:MODE ON");
        }
        else
        {
          Send("PORT:" + Ports.B1.Name + ":INT:MODE OFF");
        }

        //PORT B2
        if (VR5Settings.ConnectionSetup == ConnectionSetupModel.CS_2X2_BI_TDDe)
        {
          Send("PORT:" + Ports.B2.Name + ":OCBL " + Ports.B2.CableLoss.ToString());
          Send("PORT:" + Ports.B2.Name + ":OUTP " + Ports.B2.OutputPower.ToString());

          //- Noise settings
          Send("PORT:" + Ports.B2.Name + ":INT:UNITS CTON");
          Send("PORT:" + Ports.B2.Name + ":INT:NBW " + Ports.B2.NoiseBandwidth.ToString());
          Send("PORT:" + Ports.B2.Name + ":INT:RBW " + Ports.B2.ReceiverBandwidth.ToString());
          Send("PORT:" + Ports.B2.Name + ":INT:CTON " + Ports.B2.CtoNRatio.ToString());
          // B2, like B1, takes its noise mode from A1's NoiseEnabled. SetNoiseState instead uses
          // each port's own flag.
          if (Ports.A1.NoiseEnabled)
          {
            Send("PORT:" + Ports.B2.Name + ":INT:MODE ON");
          }
          else
          {
            Send("PORT:" + Ports.B2.Name + ":INT:MODE OFF");
          }
        }

        Passed = true;
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - ConfigureOutputPort()");
        throw;
      }

      return Passed;
    }

    /// <summary>
    /// Sends only the C/N values. The INT:UNITS CTON command that precedes them is sent by
    /// ConfigureOutputPort, not here.
    /// </summary>
    public bool SetCtoNRatio(OutputPorts Ports)
    {
      bool Passed = false;
      try
      {
        Debug.WriteTrace("VR5Controller - SetCtoNRatio()");

        Send("PORT:" + Ports.A1.Name + ":INT:CTON " + Ports.A1.CtoNRatio.ToString());
        Send("PORT:" + Ports.A2.Name + ":INT:CTON " + Ports.A2.CtoNRatio.ToString());
        Send("PORT:" + Ports.B1.Name + ":INT:CTON " + Ports.B1.CtoNRatio.ToString());
        
        if (VR5Settings.ConnectionSetup == ConnectionSetupModel.CS_2X2_BI_TDDe)
        {
          Send("PORT:" + Ports.B2.Name + ":INT:CTON " + Ports.B2.CtoNRatio.ToString());
        }

        Passed = true;
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - SetCtoNRatio()");
        throw;
      }

      return Passed;
    }

    /// <summary>
    /// Each port follows its own NoiseEnabled flag here, unlike ConfigureOutputPort, where B1 and
    /// B2 follow A1.
    /// </summary>
    public bool SetNoiseState(OutputPorts Ports)
    {
      bool Passed = false;
      try
      {
        Debug.WriteTrace("VR5Controller - SetNoiseState()");
       
        //PORT A1
        if (Ports.A1.NoiseEnabled)
        {
          Send("PORT:" + Ports.A1.Name + ":INT:MODE ON");
        }
        else
        {
          Send("PORT:" + Ports.A1.Name + ":INT:MODE OFF");
        }

        //PORT A2
        if (Ports.A2.NoiseEnabled)
        {
          Send("PORT:" + Ports.A2.Name + ":INT:MODE ON");
        }
        else
        {
          Send("PORT:" + Ports.A2.Name + ":INT:MODE OFF");
        }

        // PORT B1
        if (Ports.B1.NoiseEnabled)
        {
          Send("PORT:" + Ports.B1.Name + ":INT:MODE ON");
        }
        else
        {
          Send("PORT:" + Ports.B1.Name + ":INT:MODE OFF");
        }

        //PORT B2
        if (VR5Settings.ConnectionSetup == ConnectionSetupModel.CS_2X2_BI_TDDe)
        {
          if (Ports.B2.NoiseEnabled)
          {
            Send("PORT:" + Ports.B2.Name + ":INT:MODE ON");
          }
          else
          {
            Send("PORT:" + Ports.B2.Name + ":INT:MODE OFF");
          }
        }

        Passed = true;
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - SetNoiseState()");
        throw;
      }

      return Passed;
    }

    /// <summary>
    /// Changes only output power. B2 is written only in the 2x2 setup.
    /// </summary>
    public bool SetOutputPower(OutputPorts Ports)
    {
      bool Passed = false;
      try
      {
        Debug.WriteTrace("VR5Controller - SetOutputPower()");

        //PORT A1
        Send("PORT:" + Ports.A1.Name + ":OUTP " + Ports.A1.OutputPower.ToString());
        Send("PORT:" + Ports.A2.Name + ":OUTP " + Ports.A2.OutputPower.ToString());
        Send("PORT:" + Ports.B1.Name + ":OUTP " + Ports.B1.OutputPower.ToString());

        //PORT B2
        if (VR5Settings.ConnectionSetup == ConnectionSetupModel.CS_2X2_BI_TDDe)
        {
          Send("PORT:" + Ports.B2.Name + ":OUTP " + Ports.B2.OutputPower.ToString());
        }

        Passed = true;
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - SetOutputPower()");
        throw;
      }

      return Passed;
    }

    /// <summary>
    /// Echo is turned off first, then the response mode is set. Each command waits for its prompt,
    /// so the second is sent only after the first completes.
    /// </summary>
    public bool ResetAndReady()
    {
      bool Passed = false;
      try
      {
        Debug.WriteTrace("VR5Controller - ResetAndReady()");

        //Turn off the echo (for remote server mode only)
        Send("RPI:TCPEcho FALSE");

        //Clear the command prompt and respond to each command with ok or ERR
        Send("CON:DBIC FALSE");

        Passed = true;
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - ResetAndReady()");
        throw;
      }

      return Passed;
    }

    /// <summary>
    /// PLAYING, PAUSED and STOPPED each send one command. Any other state sends nothing and still
    /// returns true.
    /// </summary>
    public bool SetPlayState(EmulPlayState State)
    {
      bool Passed = false;
      try
      {
        Debug.WriteTrace("VR5Controller - SetPlayState()");

        if (State == EmulPlayState.PLAYING)
        {
          Send("EMUL:PLAY");
        }
        else if (State == EmulPlayState.PAUSED)
        {
          Send("EMUL:PAUSe");
        }

        if (State == EmulPlayState.STOPPED)
        {
          Send("EMUL:STOP");
        }

        Passed = true;
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - SetPlayState()");
        throw;
      }

      return Passed;
    }

    /// <summary>
    /// The reply is read from _cmdExchange right after Send. Nothing replaces that object until the
    /// next Send, so the list holds this command's reply, including the prompt line.
    /// </summary>
    public ResponseMeasinfo MeasInputPower(Port Port)
    {
      ResponseMeasinfo RespMeasInfo = null;

      try
      {
        Debug.WriteTrace("VR5Controller - MeasInputPower()");

        // Port.B1, for example, gives "PORT:B1:MEAS:ILEV?".
        Send("PORT:" + PortNameToString(Port) + ":MEAS:ILEV?");

        RespMeasInfo = ResponseMeasinfo.Extract(_cmdExchange.Response);
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - MeasInputPower()");
        throw;
      }

      return RespMeasInfo;
    }

    /// <summary>
    /// Sends the error query and hands the reply lines to ResponseERRORinfo.Extract.
    /// </summary>
    public ResponseERRORinfo GetERROR()
    {
      ResponseERRORinfo RespERRORinfo = null;

      try
      {
        Debug.WriteTrace("VR5Controller - GetERROR()");

        Send("ERR?");

        RespERRORinfo = ResponseERRORinfo.Extract(_cmdExchange.Response);
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - GetERROR()");
        throw;
      }

      return RespERRORinfo;
    }

    /// <summary>
    /// Reads and logs queued errors one per query until a reply reports no error, and only then
    /// sends *CLS. The loop has no count limit: it ends only when HasError is false or a call
    /// throws.
    /// </summary>
    public bool ClearErrorBuffer()
    {
      bool Passed = false;
      try
      {
        Debug.WriteTrace("VR5Controller - ClearErrorBuffer()");

        ResponseERRORinfo RespERRORinfo;

        do
        {
          RespERRORinfo = GetERROR();
          if (RespERRORinfo.HasError)
          {
            Debug.WriteDebug("VR5 ERR?: " + RespERRORinfo.Message);
          }
        } while (RespERRORinfo.HasError == true);

        Send("*CLS");

        Passed = true;
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - ClearErrorBuffer()");
        throw;
      }

      return Passed;
    }

    /// <summary>
    /// Sends *IDN? and passes the reply lines, prompt line included, to ResponseIDNinfo.Extract.
    /// </summary>
    public ResponseIDNinfo GetIDN()
    {
      ResponseIDNinfo RespIdninfo = null;

      try
      {
        Debug.WriteTrace("VR5Controller - GetIDN()");

        Send("*IDN?");

        RespIdninfo = ResponseIDNinfo.Extract(_cmdExchange.Response);
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - GetIDN()");
        throw;
      }

      return RespIdninfo;
    }

    /// <summary>
    /// Disconnects only while the shared flag is set. Debug.Close sits in finally, so the log
    /// opened by the constructor is closed even when the disconnect throws.
    /// </summary>
    public void Dispose()
    {
      try
      {
        Debug.WriteTrace("VR5Controller - Dispose()");

        if (_connected)
        {
          DisconnectClient();
        }
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Controller - Dispose()");
        throw;
      }
      finally
      {
        Debug.Close();
      }
    }

  }

  /// <summary>
  /// Process-wide static settings with built-in defaults. VR5Control reads IP and Port when it is
  /// constructed and reads ConnectionSetup and NumberOfAntennas on every command sequence that
  /// branches on them. ConfigInterface.Commit writes the connection values.
  /// </summary>
  public class VR5Settings
  {
    private static int mPort = 3000;
    private static string mAddress = "192.168.0.151";
    private static string mSubnetMask = "255.255.255.0";
    private static string mVR5Model = "VR5";
    private static int MAX_INPUT_PORTS = 4;
    private static int MAX_OUTPUT_PORTS = 4;
    /// <summary>
    /// Shared instances returned by reference, so callers that change their members change the
    /// stored settings.
    /// </summary>
    private static OutputPorts mOutputPorts = new OutputPorts();
    private static InputPort mInputPorts = new InputPort();
    private static int mMaxUplinkPathloss = 70;
    private static int mNumberOfAntennas = 1;
    /// <summary>
    /// Defaults to the 2x1 setup, so B2 commands and RLINK commands are skipped until
    /// ConnectionSetup is set to CS_2X2_BI_TDDe.
    /// </summary>
    private static ConnectionSetupModel mConnSetup = ConnectionSetupModel.CS_2x1_BI_TDDe;


    public static OutputPorts OutputPorts
    {
      get
      {
        return VR5Settings.mOutputPorts;
      }
      set
      {
        VR5Settings.mOutputPorts = value;
      }
    }

    public static InputPort InputPorts
    {
      get
      {
        return VR5Settings.mInputPorts;
      }
      set
      {
        VR5Settings.mInputPorts = value;
      }
    }

    public static string Model
    {
      get
      {
        return mVR5Model;
      }
      set
      {
        mVR5Model = value;
      }
    }

    public static string IP
    {
      get
      {
        return mAddress;
      }
      set
      {
        mAddress = value;
      }
    }

    public static string SubnetMask
    {
      get
      {
        return mSubnetMask;
      }
      set
      {
        mSubnetMask = value;
      }
    }

    public static int Port
    {
      get
      {
        return mPort;
      }
      set
      {
        mPort = value;
      }
    }

    /// <summary>
    /// Backed by a file, not only the field. Every get reloads the count from the temp file and
    /// every set rewrites that file, so the value survives restarts, and an edit to the file shows
    /// up on the next read.
    /// </summary>
    public static int NumberOfAntennas
    {
      get
      {
        // Can throw, because LoadNumberOfAntennas rethrows read or parse errors.
        LoadNumberOfAntennas();
        return mNumberOfAntennas;
      }
      set
      {
        mNumberOfAntennas = value;
        SaveNumberOfAntennas();
      }
    }

    public static ConnectionSetupModel ConnectionSetup
    {
      get
      {
        return mConnSetup;
      }
      set
      {
        mConnSetup = value;
      }
    }

    public static int MaxUplinkPathloss
    {
      get
      {
        return mMaxUplinkPathloss;
      }
      set
      {
        mMaxUplinkPathloss = value;
      }
    }

    /// <summary>
    /// Writes the count as a single line to NumberOfAntennas.txt in the temp folder, overwriting
    /// any earlier content.
    /// </summary>
    private static void SaveNumberOfAntennas()
    {
      string sFilePath = Path.Combine(Path.GetTempPath(), "NumberOfAntennas.txt");
      Debug.WriteTrace("VR5Settings - SaveNumberOfAntennas()");
      try
      {
        // Creates the temp folder if it is missing, so the writer below has a folder to write
        // into.
        if (!Directory.Exists(Path.GetTempPath()))
        {
          Directory.CreateDirectory(Path.GetTempPath());
        }

        StreamWriter SRLen = new StreamWriter(sFilePath);
        SRLen.WriteLine(mNumberOfAntennas.ToString());
        SRLen.Flush();
        SRLen.Close();
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "VR5Settings - SaveClientMacAddress()");
        throw;
      }
    }

    /// <summary>
    /// Creates the file with "1" when it is missing, then parses its first line. A file holding "2"
    /// gives 2. An empty file makes ReadLine return null, which Convert.ToInt32 turns into 0.
    /// </summary>
    private static void LoadNumberOfAntennas()
    {
      string sFilePath = Path.Combine(Path.GetTempPath(), "NumberOfAntennas.txt");
      Debug.WriteTrace("VR5Settings - LoadNumberOfAntennas()");
      try
      {
        if (!File.Exists(sFilePath))
        {
          if (!Directory.Exists(Path.GetTempPath()))
          {
            Directory.CreateDirectory(Path.GetTempPath());
          }

          StreamWriter SRLen1 = new StreamWriter(sFilePath);
          SRLen1.WriteLine("1");
          SRLen1.Flush();
          SRLen1.Close();
        }

        TextReader SRLen = new StreamReader(sFilePath);
        string line1 = SRLen.ReadLine();
        SRLen.Close();
        Debug.WriteInfo("Loaded number of antennas: " + line1);
        mNumberOfAntennas = Convert.ToInt32(line1);
      }
      catch (Exception ex)
      {
        // Resets the field to 1 before rethrowing. A caller that catches the error sees 1 on the
        // field, but the current get still fails.
        mNumberOfAntennas = 1;
        Debug.WriteException(ex, "VR5Settings - LoadNumberOfAntennas()");
        throw;
      }
    }
  }

  /// <summary>
  /// Edited in a property grid, with properties ordered by PropertySorter. The fields start from
  /// the current VR5Settings values, so the grid opens showing the settings in effect when the
  /// object was built.
  /// </summary>
  [Serializable()]
  [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
  [System.ComponentModel.Browsable(true)]
  [System.Runtime.InteropServices.ClassInterface(
     System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  [System.Runtime.InteropServices.ComVisible(true)]
  [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
  
  public class ConfigInterface : BaseConfigurationStep
  {
    private string _ipaddress = VR5Settings.IP;
    private string _subnetMask = VR5Settings.SubnetMask;
    private int _port = VR5Settings.Port;
    private string _vr5Model = VR5Settings.Model;
    /// <summary>
    /// Changed only by Commit, and exposed through the read-only ErrorDescription and Error
    /// properties.
    /// </summary>
    private string _errorDescription = "NO ERROR";
    bool _error = false;

    [Category("1. Connection Details")]
    [Description("IP Address of the VR5 Channel Emulator.")]
    [DisplayName("IP Address")]
    [PropertyOrder(100)]
    public string IPAddress
    {
      get
      {
        return _ipaddress;
      }
      set
      {
        _ipaddress = value;
      }
    }

    [Category("1. Connection Details")]
    [Description("Subnet mask of the VR5 Channel Emulator.")]
    [DisplayName("Subnet Mask")]
    [PropertyOrder(200)]
    public string SubnetMask
    {
      get
      {
        return _subnetMask;
      }
      set
      {
        _subnetMask = value;
      }
    }

    [Category("1. Connection Details")]
    [Description("Telnet port of the VR5 Channel Emulator.")]
    [DisplayName("Port")]
    [PropertyOrder(250)]
    public int Port
    {
      get
      {
        return _port;
      }
      set
      {
        _port = value;
      }
    }

    [Category("2. VR5 Details")]
    [Description("The model number of the Access Point to use.")]
    [PropertyOrder(100)]
    [DisplayName("VR5 Model")]
    public string Model
    {
      get
      {
        return _vr5Model;
      }
      set
      {
        _vr5Model = value;
      }
    }
    
    [Category("3. Error Info")]
    [Description("Contains the error description.")]
    [PropertyOrder(100)]
    [DisplayName("Error Description")]
    public string ErrorDescription
    {
      get
      {
        return _errorDescription;
      }
    }

    [Category("3. Error Info")]
    [Description("Indicates if an error has occured.")]
    [PropertyOrder(200)]
    [DisplayName("Error Status")]
    public bool Error
    {
      get
      {
        return _error;
      }
    }

    public ConfigInterface()
      : base()
    {
    }

    /// <summary>
    /// Copies the four edited connection values into the static settings, which a VR5Control
    /// constructed afterwards will use. On success it clears the error fields; an exception is
    /// recorded in them and returned as Error instead of being thrown.
    /// </summary>
    public override DLSResultEnum Commit()
    {
      DLSResultEnum Result = DLSResultEnum.Error;
      try
      {
        Debug.WriteTrace("ConfigInterface - Commit()");
        
        VR5Settings.IP = _ipaddress;
        VR5Settings.SubnetMask = _subnetMask;
        VR5Settings.Port = _port;
        VR5Settings.Model = _vr5Model;

        _errorDescription = "NO ERROR";
        _error = false;

        Result = DLSResultEnum.Success;
      }
      catch (Exception ex)
      {
        Debug.WriteException(ex, "ConfigInterface - Commit()");
        _errorDescription = "EXCEPTION: " + ex.Message;
        _error = true;
        Result = DLSResultEnum.Error;
      }
      return Result;
    }
  }

  /// <summary>
  /// Orders a grid's properties by their PropertyOrder number, lowest first, with ties broken by
  /// name. A property without the attribute counts as 0, so it comes before any property with a
  /// positive number.
  /// </summary>
  public class PropertySorter : ExpandableObjectConverter
  {
    /// <summary>
    /// Tells whether this object supports properties. By default, this is 
    /// false. 
    /// </summary>
    /// <param name="context">
    /// An ITypeDescriptorContext that provides a format context.
    /// </param>
    /// <returns>
    /// true if GetProperties should be called to find the properties of this 
    /// object. 
    /// </returns>
    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    {
      // Always true, so the grid calls GetProperties below.
      return true;
    }

    /// <summary>
    /// Returns a collection of properties for the type of array specified by the 
    /// value parameter. 
    /// </summary>
    /// <param name="context">
    /// An ITypeDescriptorContext that provides a format context.
    /// </param>
    /// <param name="value">
    /// An Object that specifies the type of array for which to get properties.
    /// </param>
    /// <param name="attributes">
    /// An array of type System.Attribute that is used as a filter. 
    /// </param>
    /// <returns>
    /// A PropertyDescriptorCollection with the properties that are exposed for 
    /// this data type, or null if there are no properties . 
    /// </returns>
    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes)
    {
      //Get all the properties for our class and place them in a list
      PropertyDescriptorCollection Properties =TypeDescriptor.GetProperties(value, attributes);
      // Collects one name-and-order pair per property, to be sorted by
      // PropertyOrderPair.CompareTo.
      ArrayList orderedProperties = new ArrayList();
      foreach (PropertyDescriptor pd in Properties)
      {
        // A missing attribute gives order 0.
        Attribute attribute = pd.Attributes[typeof(PropertyOrderAttribute)];
        if (attribute != null)
        {
          //Found the attribute, place it and the property into an ArrayList
          PropertyOrderAttribute poa = (PropertyOrderAttribute)attribute;
          orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));
        }
        else
        {
          //The property didn't have the PropertyOrder attribute
          //Add it with sort number 0
          orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
        }
      }
      // For ConfigInterface's own properties this gives ErrorDescription, IPAddress and Model (all
      // 100, sorted by name), then Error and SubnetMask (200), then Port (250).
      orderedProperties.Sort();
      //Order the properties and put them into a string array
      ArrayList propertyNames = new ArrayList();
      foreach (PropertyOrderPair pop in orderedProperties)
      {
        propertyNames.Add(pop.Name);
      }

      // Returns a copy of the collection ordered by the sorted name list.
      return Properties.Sort((string[])propertyNames.ToArray(typeof(string)));
    }
  }

  /// <summary>
  /// Allowed only on properties. The number is read by PropertySorter.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class PropertyOrderAttribute : Attribute
  {
    private int _order;
    public PropertyOrderAttribute(int order)
    {
      _order = order;
    }
    public int Order
    {
      get { return _order; }
    }
  }

  // Class to store both the property name and the sort order
  public class PropertyOrderPair : System.IComparable
  {
    private int _order;
    private string _name;
    public string Name
    {
      get { return _name; }
    }

    public PropertyOrderPair(string name, int order)
    {
      _order = order;
      _name = name;
    }
    /// <summary>
    /// Lower order sorts first; equal orders fall back to String.Compare on the names. For example,
    /// (IPAddress, 100) against (SubnetMask, 200) returns -1, and (Model, 100) against (IPAddress,
    /// 100) returns a positive value. An argument that is not a PropertyOrderPair makes the cast
    /// throw.
    /// </summary>
    public int CompareTo(object obj)
    {
      int otherOrder = ((PropertyOrderPair)obj)._order;
      if (otherOrder == _order)
      {
        string otherName = ((PropertyOrderPair)obj)._name;
        return System.String.Compare(_name, otherName);
      }
      else if (otherOrder > _order)
      {
        return -1;
      }
      else
      {
        return 1;
      }
    }
  }
}
