/*
 * Two query and configuration steps for a core network object reach the E2010 network emulator
 * through the CoreNetwork reference given to their constructors. GetIkev2PayloadDetails searches
 * the eAirAccess results queue for an ePDG APN request. When it finds one, it copies the NAI, the
 * P-CSCF request flags, the address counts and up to two IPv4 and two IPv6 addresses into
 * read-only properties, and it reports success through Synced and Error.
 * ConfigureTftAutoControlEnabled stores a flag when its property is set, and Commit pushes that
 * flag to the first serving gateway only if it changed since the last Commit.
 */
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
using DevelopmentLibraryServices.SS.LTE;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;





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
    /// <summary>
    /// Capacity of both the stored and the local address arrays. The copy loops in Query index
    /// these arrays up to the reported count, so a count above 15 raises an
    /// IndexOutOfRangeException, which the catch block wraps in a DLSException.
    /// </summary>
    private const UInt32 MAX_NUM_IPADDR_LIST = 15;
    [NonSerialized]
    internal CoreNetwork CNRef = null;

    /// <summary>
    /// Holds every address from the last matching result, in order, for IPv4 and for IPv6. Slots
    /// beyond the last result's count keep what an earlier result wrote there.
    /// </summary>
    private string[] m_ReqIPV4Address = null;
    private string[] m_ReqIPV6Address = null;

    /// <summary>
    /// Each address property holds a single space until a result fills it. Query only overwrites
    /// the slots its new result covers, so with a count of 1, Address2 keeps its previous value.
    /// </summary>
    private string m_IPV4Address1 = null;
    private string m_IPV6Address1 = null;
    private string m_IPV4Address2 = null;
    private string m_IPV6Address2 = null;

    private string m_nai;
    /// <summary>
    /// The request flags and address counts are filled by reference straight from the results-queue
    /// detail call.
    /// </summary>
    private int m_isIPv6PcscfReq, m_ipv6addrCnt;
    private int m_isIPv4PcscfReq, m_ipv4addrCnt;
    private QueryTypeEnum m_QueryType;
    private string m_Subscriber = "Default";
    #endregion

    //enum definitions

    public enum QueryTypeEnum
    {
      /// <summary>
      /// FindFirstResult starts a search of the results queue, and FindNextResult continues from
      /// the position reached by the previous search.
      /// </summary>
      FindFirstResult,
      FindNextResult,
    }

    [Category("Common")]
    public override bool Error
    {
      // Synced is set to true only when a matching ePDG APN request result was found and read, so
      // Error is true after a failed or skipped query.
      get
      {
        if (Synced == true)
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


    /// <summary>
    /// The CoreNetwork instance supplies DLSRef, the link to the selected platform and its
    /// instruments, and Query and Commit depend on it.
    /// </summary>
    public GetIkev2PayloadDetails(CoreNetwork instance)
    {
      CNRef = instance;
      InitializeVars();
    }

    /// <summary>
    /// Resets all outputs to their empty defaults and gives both address lists fresh 15-slot
    /// arrays. It also replaces Subscriber with the LTE default, so a value assigned earlier is
    /// lost.
    /// </summary>
    protected override void InitializeVars()
    {
      m_nai = "";
      m_isIPv6PcscfReq = 0;
      m_ipv6addrCnt = 0;
      m_IPV4Address1 = " ";
      m_IPV6Address1 = " ";
      m_IPV4Address2 = " ";
      m_IPV6Address2 = " ";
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

    /// <summary>
    /// Query returns DLS_SUCCESS whenever the queue could be searched, found or not, and DLS_ERROR
    /// when no search was possible. Any exception, including a failed cast of the platform or
    /// instrument, reaches the caller as a DLSException.
    /// </summary>
    public override DLSResultEnum Query()
    {
      DLSResultEnum result = DLSResultEnum.DLS_ERROR;
      bool resultFound = false;
      // Local buffers passed by reference to the detail call. Only the first count entries of each
      // are copied into the stored list.
      string[] IPV4Address = new string[MAX_NUM_IPADDR_LIST];
      string[] IPV6Address = new string[MAX_NUM_IPADDR_LIST];

      DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, " Enter GetIkev2PayloadDetails");

      try
      {
        // The platform must be a C8100_BSeries. The explicit cast throws for any other type, so
        // the null check below only catches a missing platform.
        C8100_BSeries platform = (C8100_BSeries)CNRef.DLSRef.SelectedPlaform;
        if (platform == null)
          throw new DLSException("platform null ");

        // Results are read only when no protocol tester is available. Otherwise Synced is set to false
        // and the step returns DLS_ERROR.
        if (!platform.IsProtocolTesterAvailable)
        {
          //since result for  eHRPD data call should be put in the EventQueue this will be the unique API for eAA
          eAirAccessAPI eAA = ((CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
          // The same emulator instrument is used twice: as the wrapper that searches the queue,
          // and through its m_eAAObj to read the found result.
          CeAirAccess PTInstance = (CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

          // The eAA results queue is read only while the LTE common event queue is not started.
          // Otherwise Synced is false and the step returns DLS_ERROR.
          if (PTInstance.IsLTECommonQueueStarted == false)
          {
            // For a QueryType value other than the two listed, resultFound stays false and the
            // step follows the not-found path.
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

            // When no matching result is found, the step still returns DLS_SUCCESS with Synced false,
            // so callers have to check Error to tell the two cases apart.
            if (resultFound)
            {
              DLSLogging.Trace("Found GetIkev2PayloadDetails Result");
              // Synced is set before the details are read. If the read throws, the exception
              // propagates while Synced is still true.
              Synced = true;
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
                // Index 0 and index 1 also feed the Address1 and Address2 properties. For example,
                // a count of 3 fills all three list slots but only the first two properties.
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
              Synced = false;
          
            // The not-found case also reaches this point, so the return value alone doesn't show
            // whether fresh details were read.
            result = DLSResultEnum.DLS_SUCCESS;
          }
          else
            Synced = false;
        }
        else
          Synced = false;
      }
      catch (Exception e)
      {
        // Wraps any failure, including a DLSException thrown earlier in this method, in a new
        // DLSException, so callers see one exception type.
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
    [NonSerialized]
    private bool m_EnabledTftAutoControl;
    /// <summary>
    /// Dirty flag that makes Commit write to the instrument only after the property has been set.
    /// Assigning the same value again still marks it dirty.
    /// </summary>
    private bool m_EnabledTftAutoControl_IsDirty;
    internal CoreNetwork coreNetworkRef;

    /// <summary>
    /// The setter only records the value. Nothing reaches the serving gateway until Commit runs.
    /// </summary>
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

    /// <summary>
    /// Commit returns DLS_SUCCESS both when it wrote the flag and when there was nothing to write.
    /// Instrument errors surface as DLSException.
    /// </summary>
    public override DLSResultEnum Commit()
    {
      DLSResultEnum result = DLSResultEnum.DLS_ERROR;

      try
      {
        if (m_EnabledTftAutoControl_IsDirty)
        {
          // The dirty flag is cleared before the instrument write. If that write throws, a second
          // Commit won't retry unless the property is set again.
          m_EnabledTftAutoControl_IsDirty = false;
          DLSMain.InstrumentAPITrace("Enbale TFT controlling =" + m_EnabledTftAutoControl.ToString());
          eAirAccessAPI eAA = ((CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
          // Only the first serving gateway entry, SGW[0], gets the setting.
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
