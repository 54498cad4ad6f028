// The C2K steps (StopTransmission, Registration and their aliases) first filed in
// SS/CoreNetwork/SS_CoreNetwork.cs; moved here unchanged. They build with the C2K part (SS.C2K.C2K).
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

#region C2K

namespace DevelopmentLibraryServices.SS.C2K
{
  /// <summary>
  /// Stops an active PS call
  /// </summary>
  [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public class StopTransmission : BaseActionStep
  {
    [NonSerialized]
    private DLSMain DLSRef = null;


    public StopTransmission(DLSMain instance)
    {
      DLSRef = instance;
      InitializeVars();
    }

    protected override void InitializeVars()
    {

    }

    public override DLSResultEnum Invoke()
    {
      DLSResultEnum result = DLSResultEnum.DLS_ERROR;

      try
      {
        DLSMain.SupportedPlatforms platformType = DLSRef.m_PlatformType;
        // Only the 8100 B-series platform is accepted. Any other platform throws before the
        // emulator is asked to stop call processing.
        switch (platformType)
        {
          case DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES:
           break;
          default:
            throw new Exception("StopTransmission.Invoke not supported for Selected Platform");
        }

        // stop call throughnetwork emulator 
        DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR].StopCallProcessing();
        
        result = DLSResultEnum.DLS_SUCCESS;
        return (result);
      }
      catch
      {
        throw new Exception("Error occurred during StopTransmission Invoke");
      }
    }
  }


  /// <summary>
  /// This is the same step as StopTransmission under a second name. It adds no behaviour.
  /// </summary>
  [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public class InitiateStopTransmission : StopTransmission
  {
    public InitiateStopTransmission(DLSMain instance) : base(instance)
    {
    }
  }

  /// <summary>
  /// check whether C2K call has been registered successfully or not
  /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public class Registration : BaseQueryStep
  {
      #region private fields
      [NonSerialized]
      private DLSMain DLSRef = null;
      private int m_PDNNum = 0;
      private int m_StepTimeOut = 0;//in sec

      private string m_ESN;
      private string m_IMSI_Class;
      private string m_IMSI;
      private string m_IMSI_S;
      private string m_IMSI_11_12;
      private string m_MCC;
      private string m_MS_P_REV;
      private string m_Preferred_SCI;
      private string m_RegisteredPNString;

      private string m_TimeStamp;
      private string m_Description;

      private C2K.CDMATypeEnum m_CDMAType = C2K.CDMATypeEnum.onexRTT;

      private CeAirAccess.eAAResultEnum m_QueryResultType;
    
      private ResultEnum m_DLSQ_QueryResultType;


      private string m_ResQSubscriber;

      #region public properties

    [Description("Get/set the subsciber of LTE DLS Result Queue")]
    [Category("Options")]
    public string ResQSubscriber
    {
      get { return m_ResQSubscriber; }
      set {  m_ResQSubscriber = value; }
    }
      public C2K.CDMATypeEnum CDMAType
      {
          get { return m_CDMAType; }
          set { m_CDMAType = value; }
      }

      [Category("Options")]
      [Description("Specify the TimeOut for Querying Result Queue\r\nUnit: Second")]
      public int TimeOut
      {
          get { return m_StepTimeOut; }
          set { m_StepTimeOut = value; }
      }
      public string ESN { get { return m_ESN; } }
      public string IMSI_Class { get { return m_IMSI_Class; } }
      public string IMSI { get { return m_IMSI; } }
      public string IMSI_S { get { return m_IMSI_S; } }
      public string IMSI_11_12 { get { return m_IMSI_11_12; } }
      public string MCC { get { return m_MCC; } }
      public string MS_P_REV { get { return m_MS_P_REV; } }
      public string Preferred_SCI { get { return m_Preferred_SCI; } }
      public string RegisteredPNString { get { return m_RegisteredPNString; } }

      public override bool Error
      {
          get
          {
              if (Synced == true)
                  return false;
              else
                  return true;
          }
      }

      #endregion


      public Registration(DLSMain instance)
    {
      DLSRef = instance;
      InitializeVars();
    }

    protected override void InitializeVars()
    {
      m_ESN = null;
      m_IMSI_Class = null;
      m_IMSI = null;
      m_IMSI_S = null;
      m_IMSI_11_12 = null;
      m_MCC = null;
      m_MS_P_REV = null;
      m_Preferred_SCI = null;
      m_RegisteredPNString = null;

      m_TimeStamp = null;
      m_Description = null;

      Synced = false;

      // The default wait of 60 seconds applies to both the 1xRTT result wait and the HRPD/eHRPD
      // polling loop.
      m_StepTimeOut = 60;//seconds

      m_CDMAType = C2K.CDMATypeEnum.onexRTT;

      m_ResQSubscriber = DevelopmentLibraryServices.SS.LTE.LTEDefinition.ResQSubscriber;
    }
      public override DLSResultEnum Query()
      {
          DLSResultEnum result = DLSResultEnum.DLS_ERROR;
          // Synced is cleared at the start of each query, so a pass from an earlier call never carries
          // over into this one.
          Synced = false;
          string query_value = null;
          string query_value2 = null;

          try
          {
          DateTime starttime = DateTime.Now;
  

          CeAirAccess PTInstance = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

          // since ePDG will not support C2K can be convered to new Result API taking advantage of eEvent Queue
          eAirAccessAPI eAA = PTInstance.m_eAAObj;


         // The eAA results queue is used only while the LTE common event queue is not started.
         // Otherwise results are read through LTEEventQueue with a subscriber.
         if (PTInstance.IsLTECommonQueueStarted == false)
         {
              // currently eAA does not support HRPD query.hence work around is taken from transmission status
              if (m_CDMAType == C2K.CDMATypeEnum.onexRTT)
              {
                  // For 1xRTT, GetResults waits up to m_StepTimeOut seconds for the last CDMA
                  // registration result. The registration details are read only when that result
                  // is found.
                  PTInstance.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_CDMARegistration, m_StepTimeOut, ref m_TimeStamp, ref m_Description, ref Synced, CeAirAccess.SearchOrderEnum.LAST);
                  if (Synced == true)
                  {
                      DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetRegistrationInfo");
                      eAA.ResultsQ.GetRegistrationInfo(
                        ref m_ESN,
                        ref m_IMSI_Class,
                        ref m_IMSI,
                        ref m_IMSI_S,
                        ref m_IMSI_11_12,
                        ref m_MCC,
                        ref m_MS_P_REV,
                        ref m_Preferred_SCI,
                        ref m_RegisteredPNString);
                  }
              }
              else if (m_CDMAType == C2K.CDMATypeEnum.HRPD || m_CDMAType == C2K.CDMATypeEnum.eHRPD)
              {
                  if (m_CDMAType == C2K.CDMATypeEnum.HRPD)
                      m_QueryResultType = CeAirAccess.eAAResultEnum.eAAResult_MOIPRegistration;
                  else
                      m_QueryResultType = CeAirAccess.eAAResultEnum.eAAResult_VSNCPNegotiation;

                  // Each pass waits one second and rescans the queue from position 0, so a result
                  // that arrives late is still found. The scan and the loop end on the first result
                  // that passes, else when the timeout runs out. For example, TimeOut 60 gives up
                  // to about 60 passes.
                  while (!Synced && ((System.DateTime.Now - starttime).TotalSeconds) < m_StepTimeOut)
                  {
                      // DoEvents keeps the Windows Forms host responsive while this loop blocks
                      // the calling thread.
                      Application.DoEvents();
                      System.Threading.Thread.Sleep(1000);
                      // Rewinding to position 0 before each scan means earlier results are read
                      // again on every pass, not just new ones.
                      PTInstance.SetCurrentPositionInResultQ(0);
                      // The PDN count is read again on each pass, so PDNs added on the emulator
                      // while waiting are included in the APN match.
                      m_PDNNum = eAA.CoreNetwork.PGW[0].PDN.Count;

                      while (!Synced && PTInstance.FindNextResultFromQ(m_QueryResultType) == true)
                      {
                          DLSMain.InstrumentAPITrace("LTE Result " + m_CDMAType.ToString() + m_QueryResultType.ToString() + " Found");
                          PTInstance.GetTestResultFromQ(m_QueryResultType, out query_value, out query_value2, out Synced);
                          // For eHRPD, a VSNCP result on its own is not enough. The APN the
                          // network proposed must also match one of the PDNs configured on PGW[0].
                          if (Synced == true && m_CDMAType == C2K.CDMATypeEnum.eHRPD)//need to check eHRPD registration under default PDN
                          {
                              // Query the VSNCP
                              DLSRef.SS.C2K.GetVSNCPDetails.Query();

                              for (int iPDN = 0; iPDN < m_PDNNum; iPDN++)
                              {
                                  // The APN is compared three ways: as configured, lower-cased,
                                  // and upper-cased. A proposed APN that differs in case in some
                                  // other way, such as mixed case, still fails to match.
                                  if ((DLSRef.SS.C2K.GetVSNCPDetails.APNProposedByNetwork == eAA.CoreNetwork.PGW[0].PDN[iPDN].APNNetworkIdentifier) ||
                                      (DLSRef.SS.C2K.GetVSNCPDetails.APNProposedByNetwork == eAA.CoreNetwork.PGW[0].PDN[iPDN].APNNetworkIdentifier.ToLower()) ||
                                      (DLSRef.SS.C2K.GetVSNCPDetails.APNProposedByNetwork == eAA.CoreNetwork.PGW[0].PDN[iPDN].APNNetworkIdentifier.ToUpper()))
                                  {
                                      DLSMain.InstrumentAPITrace("PDN Address Assigned By Network: " + DLSRef.SS.C2K.GetVSNCPDetails.APNProposedByNetwork + "APNNetworkIdentifier:" + eAA.CoreNetwork.PGW[0].PDN[iPDN].APNNetworkIdentifier);
                                      Synced = true;
                                      break;
                                  }
                                  else
                                      Synced = false;
                              }

                              // A failed APN match stops this scan of the queue. The outer timed
                              // loop then starts another pass, so a later matching result can
                              // still set Synced to true.
                              if (Synced == false)
                              {
                                  DLSMain.InstrumentAPITrace("PDN Address Assigned By Network: " + DLSRef.SS.C2K.GetVSNCPDetails.APNProposedByNetwork + "does not Found");
                                  break;
                              }

                          }
                      }
                  }
              }
              else
                  DLSMain.InstrumentAPITrace("m_CDMAType = " + m_CDMAType.ToString() + "is not the avail CDMA Type");
        
        }
        else
        {
          CLTEEventResultQueue queue = PTInstance.LTEEventQueue;
            // currently eAA does not support HRPD query.hence work around is taken from transmission status
              if (m_CDMAType == C2K.CDMATypeEnum.onexRTT)
              {
                  // If the result type was not configured for this subscriber, the step returns
                  // DLS_ERROR at once without waiting out the timeout, and Synced stays false.
                  if (!queue.ResultTypeConfiged(m_ResQSubscriber,DevelopmentLibraryServices.Instruments.ResultEnum.Result_CDMARegistration))
                  {
                 
                      DLSLogging.Trace("Warning:Not configure Result_CDMARegistration type in the queue");
                      result = DevelopmentLibraryServices.DLSResultEnum.DLS_ERROR;
                      return result;
                 }
                  
                  queue.GetResultFromQ(m_ResQSubscriber,DevelopmentLibraryServices.Instruments.ResultEnum.Result_CDMARegistration, m_StepTimeOut, out m_TimeStamp, out m_Description, out Synced, DevelopmentLibraryServices.Instruments.SearchOrderEnum.LAST);
          
                  if (Synced == true)
                  {
                      DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetRegistrationInfo");
                      queue.GetRegistrationInfoDetails(m_ResQSubscriber,
                        ref m_ESN,
                        ref m_IMSI_Class,
                        ref m_IMSI,
                        ref m_IMSI_S,
                        ref m_IMSI_11_12,
                        ref m_MCC,
                        ref m_MS_P_REV,
                        ref m_Preferred_SCI,
                        ref m_RegisteredPNString);
                  }
              }
              else if (m_CDMAType == C2K.CDMATypeEnum.HRPD || m_CDMAType == C2K.CDMATypeEnum.eHRPD)
              {
                  if (m_CDMAType == C2K.CDMATypeEnum.HRPD)
                 { 
                      m_DLSQ_QueryResultType = DevelopmentLibraryServices.Instruments.ResultEnum.Result_MOIPRegistration;
					  if (!queue.ResultTypeConfiged(m_ResQSubscriber,DevelopmentLibraryServices.Instruments.ResultEnum.Result_MOIPRegistration))
						{
							DLSLogging.Trace("Warning:Not configure Result_MOIPRegistration type in the queue");
							result = DevelopmentLibraryServices.DLSResultEnum.DLS_ERROR;
							return result;
						}
					 }
                  else
                  {
                      m_DLSQ_QueryResultType = DevelopmentLibraryServices.Instruments.ResultEnum.Result_VSNCPNegotiation;
					  if (!queue.ResultTypeConfiged(m_ResQSubscriber,DevelopmentLibraryServices.Instruments.ResultEnum.Result_VSNCPNegotiation))
						{
							DLSLogging.Trace("Warning:Not configure Result_VSNCPNegotiation type in the queue");
							result = DevelopmentLibraryServices.DLSResultEnum.DLS_ERROR;
							return result;
						}
                  }
                  // This is the same timed one-second rescan as the eAA branch, but it goes
                  // through the subscriber-specific event queue.
                  while (!Synced && ((System.DateTime.Now - starttime).TotalSeconds) < m_StepTimeOut)
                  {
                      Application.DoEvents();
                      System.Threading.Thread.Sleep(1000);
                      queue.SetCurrentPositionInResultQ(m_ResQSubscriber,0);
                      m_PDNNum = eAA.CoreNetwork.PGW[0].PDN.Count;

                      while (!Synced && queue.FindNextResultFromQ(m_ResQSubscriber,m_DLSQ_QueryResultType) == true)
                      {
                          DLSMain.InstrumentAPITrace("LTE Result " + m_CDMAType.ToString() + m_DLSQ_QueryResultType.ToString() + " Found");
                          queue.GetTestResult(m_ResQSubscriber,m_DLSQ_QueryResultType, out query_value, out query_value2, out Synced);
                          // This branch compares the APN for an exact, case-sensitive match only,
                          // unlike the three-way comparison in the eAA branch.
                          if (Synced == true && m_CDMAType == C2K.CDMATypeEnum.eHRPD)//need to check eHRPD registration under default PDN
                          {
                              //Query the VSNCP
                              DLSRef.SS.C2K.GetVSNCPDetails.ResQSubscriber = m_ResQSubscriber;
                              DLSRef.SS.C2K.GetVSNCPDetails.Query();

                              for (int iPDN = 0; iPDN < m_PDNNum; iPDN++)
                              {
                                  if (DLSRef.SS.C2K.GetVSNCPDetails.APNProposedByNetwork == eAA.CoreNetwork.PGW[0].PDN[iPDN].APNNetworkIdentifier)
                                  {
                                      DLSMain.InstrumentAPITrace("PDN Address Assigned By Network: " + DLSRef.SS.C2K.GetVSNCPDetails.APNProposedByNetwork + "APNNetworkIdentifier:" + eAA.CoreNetwork.PGW[0].PDN[iPDN].APNNetworkIdentifier);
                                      Synced = true;
                                      break;
                                  }
                                  else
                                      Synced = false;
                              }

                              if (Synced == false)
                              {
                                  DLSMain.InstrumentAPITrace("PDN Address Assigned By Network: " + DLSRef.SS.C2K.GetVSNCPDetails.APNProposedByNetwork + "does not Found");
                                  break;
                              }

                          }
                      }
                  }
              }
              else
                  DLSMain.InstrumentAPITrace("m_CDMAType = " + m_CDMAType.ToString() + "is not the avail CDMA Type");
        }
          // Only the final value of Synced decides success. For eHRPD, Synced reflects the APN check of
          // the last result that was examined.
          if (Synced)
              result = DLSResultEnum.DLS_SUCCESS;
          else
              DLSMain.InstrumentAPITrace("LTE Result " + m_CDMAType.ToString() + " " + m_QueryResultType.ToString() + " does not Pass, m_PDNNum=" + m_PDNNum.ToString());
          return (result);
      }
      catch
      {
          throw new Exception("Error occurred during Registration query");
      }
  }
  }

  /// <summary>
  /// check whether 1x call is registered or not
  /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class IsCDMARegistrationCompleted : Registration
    {
        public IsCDMARegistrationCompleted(DLSMain instance)
            : base(instance)
        {
        }
    }

  #endregion c2k
}
#endregion SS
