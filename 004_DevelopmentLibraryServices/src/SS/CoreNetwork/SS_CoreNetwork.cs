using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Net.Sockets;
using eAirAccess.API;
using MiroriaScriptControlEntities;
using DevelopmentLibraryServices.SS.LTE;
using DevelopmentLibraryServices.SS.LTE.Impairment;
using DevelopmentLibraryServices.ST;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using LTECAPAIR = DLSXMLDataClasses.LTECAPair;
using DevelopmentLibraryServices.VM1;
using MiroriaDataClient;





namespace DevelopmentLibraryServices.SS.CoreNetwork
{
  /// <summary>
  /// Gets the IKEv2 payload details
  /// </summary>
  /// 
  [Serializable]
  [System.ComponentModel.Browsable(true)]
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [ComVisible(true)]
  public class GetIkev2PayloadDetails : BaseQueryStep
  {
    #region private members
    private const UInt32 MAX_NUM_IPADDR_LIST = 15;
    [NonSerialized]
    internal CoreNetwork CNRef = null;

    private string[] m_ReqIPV4Address = null;
    private string[] m_ReqIPV6Address = null;

    private string m_IPV4Address1 = null;
    private string m_IPV6Address1 = null;
    private string m_IPV4Address2 = null;
    private string m_IPV6Address2 = null;

    private string m_nai;
    private int m_isIPv6PcscfReq, m_ipv6addrCnt;
    private int m_isIPv4PcscfReq, m_ipv4addrCnt;
    private QueryTypeEnum m_QueryType;
    private string m_Subscriber = "Default";
    #endregion

    //enum definitions

    public enum QueryTypeEnum
    {
      FindFirstResult,
      FindNextResult,
    }

    [Category("Common")]
    public override bool Error
    {
      // aw is set to true only when a matching ePDG APN request result was found and read, so
      // Error is true after a failed or skipped query.
      get
      {
        if (aw == true)
          return false;
        else
          return true;
      }
    }

    [Description("Get/set the subscriber of Result Queue")]
    [Category("Options")]
    public string Subscriber
    {
      get { return m_Subscriber; }
      set { m_Subscriber = value; }
    }


    public GetIkev2PayloadDetails(CoreNetwork instance)
    {
      CNRef = instance;
      InitializeVars();
    }

    protected override void InitializeVars()
    {
      m_nai = "";
      m_isIPv6PcscfReq = 0;
      m_ipv6addrCnt = 0;
      // A single space, not null or empty, is the placeholder returned for an address the last
      // query did not report.
      m_IPV4Address1 = " ";
      m_IPV6Address1 = " ";
      m_IPV4Address2 = " ";
      m_IPV6Address2 = " ";
      // Both request arrays are sized to MAX_NUM_IPADDR_LIST, which is the most addresses the copy
      // loops in Query can hold.
      m_ReqIPV4Address = new string[MAX_NUM_IPADDR_LIST];
      m_ReqIPV6Address = new string[MAX_NUM_IPADDR_LIST];
      m_isIPv4PcscfReq =0;
      m_ipv4addrCnt =0;
      m_Subscriber = LTEDefinition.ResQSubscriber;
    }
    #region Public Members
    [Category("Query Read-Only Properties")]
    public string IKE_NAI
    {
      get { return m_nai; }
    }

    [Category("Query Read-Only Properties")]
    public int IKE_IPV6PcscfReq
    {
      get { return m_isIPv6PcscfReq; }
    }

    [Category("Query Read-Only Properties")]
    public int IKE_IPV6AddrCnt
    {
      get { return m_ipv6addrCnt; }
    }

    [Category("Query Read-Only Properties")]
    public string IPV4Address1
    {
      get { return m_IPV4Address1; }
    }

    [Category("Query Read-Only Properties")]
    public string IPV6Address1
    {
      get { return m_IPV6Address1; }
    }

    [Category("Query Read-Only Properties")]
    public string IPV4Address2
    {
      get { return m_IPV4Address2; }

    }
    [Category("Query Read-Only Properties")]
    public string IPV6Address2
    {
      get { return m_IPV6Address2; }
    }
      [Category("Query Read-Only Properties")]
    public int IKE_IPV4PcscfReq
    {
      get { return m_isIPv4PcscfReq; }
    }

    [Category("Query Read-Only Properties")]
    public int IKE_IPV4AddrCnt
    {
      get { return m_ipv4addrCnt; }
    }
    
    [Category("Query Input Parameters")]
    public QueryTypeEnum QueryType
    {
      get { return m_QueryType; }
      set { m_QueryType = value; }
    }

    #endregion

    public override DLSResultEnum Query()
    {
      DLSResultEnum result = DLSResultEnum.DLS_ERROR;
      bool resultFound = false;
      string[] IPV4Address = new string[MAX_NUM_IPADDR_LIST];
      string[] IPV6Address = new string[MAX_NUM_IPADDR_LIST];

      DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, " Enter GetIkev2PayloadDetails");

      try
      {
        // The cast assumes the selected platform is a C8100_BSeries. Any other platform type makes
        // the cast throw, and the exception is wrapped as a DLSException.
        C8100_BSeries platform = (C8100_BSeries)CNRef.DLSRef.SelectedPlaform;
        if (platform == null)
          throw new DLSException("platform null ");

        // Results are read only when no protocol tester is available. Otherwise aw is set to false
        // and the step returns DLS_ERROR.
        if (!platform.IsProtocolTesterAvailable)
        {
          //since result for  eHRPD data call should be put in the EventQueue this will be the unique API for eAA
          eAirAccessAPI eAA = ((CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
          CeAirAccess PTInstance = (CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

          // The eAA results queue is read only while the LTE common event queue is not started.
          // Otherwise aw is false and the step returns DLS_ERROR.
          if (PTInstance.IsLTECommonQueueStarted == false)
          {
            // FindFirstResult starts a new search for the ePDG APN request result, and
            // FindNextResult continues from the current queue position. Both trace calls log
            // FindFirst.
            switch (m_QueryType)
            {
              case QueryTypeEnum.FindFirstResult:
                DLSLogging.Trace("eAA.ResultsQ.FindFirst(eAAResultEnum.eAAResult_ePDGApnRequest)");
                resultFound = PTInstance.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_ePDGApnRequest);
                break;
              case QueryTypeEnum.FindNextResult:
                DLSLogging.Trace("eAA.ResultsQ.FindFirst(eAAResultEnum.eAAResult_ePDGApnRequest)");
                resultFound = PTInstance.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_ePDGApnRequest);
                break;
            }

            // When no matching result is found, the step still returns DLS_SUCCESS with aw false,
            // so callers have to check Error to tell the two cases apart.
            if (resultFound)
            {
              DLSLogging.Trace("Found GetIkev2PayloadDetails Result");
              aw = true;
              //Get latest GetIkev2PayloadDetails
              eAA.ResultsQ.GetEPDGApnRequestDetail(ref m_nai,ref m_isIPv6PcscfReq,ref m_ipv6addrCnt,ref IPV4Address,ref IPV6Address,ref m_isIPv4PcscfReq,ref m_ipv4addrCnt);
              DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL," Enter GetIkev2PayloadDetails, m_apnName=" + m_nai);
              DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL," Enter GetIkev2PayloadDetails, m_isIPv6PcscfReq=" + m_isIPv6PcscfReq);
              DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL," Enter GetIkev2PayloadDetails, m_ipv6addrCnt=" + m_ipv6addrCnt);
          
              DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL," Enter GetIkev2PayloadDetails, m_isIPv4PcscfReq=" + m_isIPv4PcscfReq);
              DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL," Enter GetIkev2PayloadDetails, m_ipv4addrCnt=" + m_ipv4addrCnt);
          
              //IPv4
              for (int i = 0; i < m_ipv4addrCnt; i++)
              {
                m_ReqIPV4Address[i] = IPV4Address[i];
                // When the count is 0 or 1, the unset Address properties keep the single-space
                // placeholder set by InitializeVars.
                if(i == 0)
                  m_IPV4Address1 = IPV4Address[i];
                if(i == 1)
                  m_IPV4Address2 = IPV4Address[i];
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL," Enter GetIkev2PayloadDetails, m_ReqIPV4Address=" + m_ReqIPV4Address[i]);
              }
          
              //IPv6
              for (int i = 0; i < m_ipv6addrCnt; i++)
              {
                m_ReqIPV6Address[i] = IPV6Address[i];
                if(i == 0)
                  m_IPV6Address1 = IPV6Address[i];
                if(i == 1)
                  m_IPV6Address2 = IPV6Address[i];
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL," Enter GetIkev2PayloadDetails, m_ReqIPV6Address=" + m_ReqIPV6Address[i]);
              }
            }
            else
              aw = false;
          
            result = DLSResultEnum.DLS_SUCCESS;
          }
          else
            aw = false;
        }
        else
          aw = false;
      }
      catch (Exception e)
      {
        throw new DLSException(e);
      }

      return result;
    }
  }

  /// <summary>
  /// Enables or disables automatic TFT control on the serving gateway
  /// </summary>
  [Serializable]
  [System.ComponentModel.Browsable(true)]
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
  public class ConfigureTftAutoControlEnabled : BaseConfigurationStep
  {
    /// <summary>
    /// NonSerialized applies only to the enabled flag, so the dirty flag and core network reference
    /// are still serialized with the step.
    /// </summary>
    [NonSerialized]
    private bool m_EnabledTftAutoControl;
    private bool m_EnabledTftAutoControl_IsDirty;
    internal CoreNetwork coreNetworkRef;

    public bool EnabledTftAutoControl
    {
      get { return m_EnabledTftAutoControl; }
      set
      {
        m_EnabledTftAutoControl = value;
        m_EnabledTftAutoControl_IsDirty = true;
      }
    }

    public ConfigureTftAutoControlEnabled(CoreNetwork instance)
    {
      coreNetworkRef = instance;
      InitializeVars();
    }

    protected override void InitializeVars()
    {
      m_EnabledTftAutoControl = false;
      m_EnabledTftAutoControl_IsDirty = false;
    }

    public override DLSResultEnum Commit()
    {
      DLSResultEnum result = DLSResultEnum.DLS_ERROR;

      try
      {
        // The setting is written to the emulator only when EnabledTftAutoControl was assigned
        // since the last commit. Committing again without a new assignment sends nothing.
        if (m_EnabledTftAutoControl_IsDirty)
        {
          // The dirty flag is cleared before the write. If the eAA call then throws, the value is
          // not resent on the next Commit unless the property is set again.
          m_EnabledTftAutoControl_IsDirty = false;
          DLSMain.InstrumentAPITrace("Enbale TFT controlling =" + m_EnabledTftAutoControl.ToString());
          eAirAccessAPI eAA = ((CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
          // Only the first serving gateway, SGW[0], is configured.
          eAA.CoreNetwork.SGW[0].TftAutoControlEnabled = EnabledTftAutoControl;
        }
      }
      catch (Exception e)
      {
        throw new DLSException(e);
      }

      result = DLSResultEnum.DLS_SUCCESS;
      return result;
    }
  }
}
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
              if (aw == true)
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

      aw = false;

      // The default wait of 60 seconds applies to both the 1xRTT result wait and the HRPD/eHRPD
      // polling loop.
      m_StepTimeOut = 60;//seconds

      m_CDMAType = C2K.CDMATypeEnum.onexRTT;

      m_ResQSubscriber = DevelopmentLibraryServices.SS.LTE.LTEDefinition.ResQSubscriber;
    }
      public override DLSResultEnum Query()
      {
          DLSResultEnum result = DLSResultEnum.DLS_ERROR;
          // aw is cleared at the start of each query, so a pass from an earlier call never carries
          // over into this one.
          aw = false;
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
                  PTInstance.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_CDMARegistration, m_StepTimeOut, ref m_TimeStamp, ref m_Description, ref aw, CeAirAccess.SearchOrderEnum.LAST);
                  if (aw == true)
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
                  // that arrives late is still found. The loop ends only when the timeout runs out
                  // or the eHRPD APN check fails. For example, TimeOut 60 gives up to about 60
                  // passes.
                  while (((System.DateTime.Now - starttime).TotalSeconds) < m_StepTimeOut)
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

                      while (PTInstance.FindNextResultFromQ(m_QueryResultType) == true)
                      {
                          DLSMain.InstrumentAPITrace("LTE Result " + m_CDMAType.ToString() + m_QueryResultType.ToString() + " Found");
                          PTInstance.GetTestResultFromQ(m_QueryResultType, out query_value, out query_value2, out aw);
                          // For eHRPD, a VSNCP result on its own is not enough. The APN the
                          // network proposed must also match one of the PDNs configured on PGW[0].
                          if (aw == true && m_CDMAType == C2K.CDMATypeEnum.eHRPD)//need to check eHRPD registration under default PDN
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
                                      aw = true;
                                      break;
                                  }
                                  else
                                      aw = false;
                              }

                              // A failed APN match stops this scan of the queue. The outer timed
                              // loop then starts another pass, so a later matching result can
                              // still set aw to true.
                              if (aw == false)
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
                  // DLS_ERROR at once without waiting out the timeout, and aw stays false.
                  if (!queue.ResultTypeConfiged(m_ResQSubscriber,DevelopmentLibraryServices.Instruments.ResultEnum.Result_CDMARegistration))
                  {
                 
                      DLSLogging.Trace("Warning:Not configure Result_CDMARegistration type in the queue");
                      result = DevelopmentLibraryServices.DLSResultEnum.DLS_ERROR;
                      return result;
                 }
                  
                  queue.GetResultFromQ(m_ResQSubscriber,DevelopmentLibraryServices.Instruments.ResultEnum.Result_CDMARegistration, m_StepTimeOut, out m_TimeStamp, out m_Description, out aw, DevelopmentLibraryServices.Instruments.SearchOrderEnum.LAST);
          
                  if (aw == true)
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
                  while (((System.DateTime.Now - starttime).TotalSeconds) < m_StepTimeOut)
                  {
                      Application.DoEvents();
                      System.Threading.Thread.Sleep(1000);
                      queue.SetCurrentPositionInResultQ(m_ResQSubscriber,0);
                      m_PDNNum = eAA.CoreNetwork.PGW[0].PDN.Count;

                      while (queue.FindNextResultFromQ(m_ResQSubscriber,m_DLSQ_QueryResultType) == true)
                      {
                          DLSMain.InstrumentAPITrace("LTE Result " + m_CDMAType.ToString() + m_DLSQ_QueryResultType.ToString() + " Found");
                          queue.GetTestResult(m_ResQSubscriber,m_DLSQ_QueryResultType, out query_value, out query_value2, out aw);
                          // This branch compares the APN for an exact, case-sensitive match only,
                          // unlike the three-way comparison in the eAA branch.
                          if (aw == true && m_CDMAType == C2K.CDMATypeEnum.eHRPD)//need to check eHRPD registration under default PDN
                          {
                              //Query the VSNCP
                              DLSRef.SS.C2K.GetVSNCPDetails.ResQSubscriber = m_ResQSubscriber;
                              DLSRef.SS.C2K.GetVSNCPDetails.Query();

                              for (int iPDN = 0; iPDN < m_PDNNum; iPDN++)
                              {
                                  if (DLSRef.SS.C2K.GetVSNCPDetails.APNProposedByNetwork == eAA.CoreNetwork.PGW[0].PDN[iPDN].APNNetworkIdentifier)
                                  {
                                      DLSMain.InstrumentAPITrace("PDN Address Assigned By Network: " + DLSRef.SS.C2K.GetVSNCPDetails.APNProposedByNetwork + "APNNetworkIdentifier:" + eAA.CoreNetwork.PGW[0].PDN[iPDN].APNNetworkIdentifier);
                                      aw = true;
                                      break;
                                  }
                                  else
                                      aw = false;
                              }

                              if (aw == false)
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
          // Only the final value of aw decides success. For eHRPD, aw reflects the APN check of
          // the last result that was examined.
          if (aw)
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
