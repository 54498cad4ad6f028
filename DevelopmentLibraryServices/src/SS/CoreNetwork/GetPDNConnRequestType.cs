/*
 * Defines query steps that read PDN connection state from the E2010 network emulator.
 * GetPDNConnRequestType holds an expected request type. Its Query fetches the latest attach result
 * in one of two ways: straight from the instrument when the LTE common queue is not started, or
 * otherwise from the shared LTE event result queue under a subscriber name. It sets Synced and
 * returns success only when the reported request type equals the expected one by numeric value.
 * GetPNDConnectState reads whether one PDN on the first PGW is connected on LTE and on ePDG, and
 * GetPDNConnectState exposes that same query to COM. In each step Error is the inverse of Synced,
 * which the constructors clear through InitializeVars and Query sets on success.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    /// <summary>
    /// Query step whose expected request type starts as Undefined (-1), so unless a property is set
    /// first, Query compares the reported type with -1.
    /// </summary>
    [Serializable]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public class GetPDNConnRequestType : BaseQueryStep
    {
        /// <summary>
        /// Excluded from serialization, so a deserialized step holds null here; Query dereferences
        /// it, so it must be assigned again before querying.
        /// </summary>
        [NonSerialized]
        internal PDN PDNRef;

        /// <summary>
        /// Hidden from designers; its values match PDNConnectionTypeEnum one for one, which lets
        /// the two properties cast between them without changing the number.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum PDNConnectonTypeEnum
        {
            PDNConnectionRequestType_Undefined = -1,
            PDNConnectionRequestType_InitialRequest = 1,
            PDNConnectionRequestType_Handover = 2
        }

        /// <summary>
        /// Single backing field shared by PDNConnectonType and PDNConnectionType.
        /// </summary>
        private PDNConnectonTypeEnum m_PDNConnReqType = PDNConnectonTypeEnum.PDNConnectionRequestType_Undefined;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public PDNConnectonTypeEnum PDNConnectonType
        {
            get { return m_PDNConnReqType; }
            set { m_PDNConnReqType = value; }
        }

        public enum PDNConnectionTypeEnum
        {
            PDNConnectionRequestType_Undefined = -1,
            PDNConnectionRequestType_InitialRequest = 1,
            PDNConnectionRequestType_Handover = 2
        }

        
        /// <summary>
        /// Browsable view of the same field: the casts keep the numeric value, so setting Handover
        /// here also makes PDNConnectonType read Handover (2).
        /// </summary>
        public PDNConnectionTypeEnum PDNConnectionType
        {
            get { return (PDNConnectionTypeEnum)m_PDNConnReqType; }
            set { m_PDNConnReqType = (PDNConnectonTypeEnum)value; }
        }
        
      
        /// <summary>
        /// Stores the owning PDN, from which Query walks to the platform's network emulator, then
        /// resets Synced and the subscriber.
        /// </summary>
        public GetPDNConnRequestType(PDN instance)
        {
            PDNRef = instance;
            this.InitializeVars();
        }

        
        /// <summary>
        /// Subscriber name used to read the shared LTE event queue; it is consulted only in the
        /// queue branch of Query.
        /// </summary>
        private string m_ResQSubscriber;
        private string m_TimeStamp;
        private string m_Description;

        [Category("Options")]
        [Description ("Get/set the subscriber of Result Queue")]
        public string ResQSubscriber
        {
            get { return m_ResQSubscriber; }
            set { m_ResQSubscriber = value; }
        }

        protected override void InitializeVars()
        {
            Synced = false;
            // Each new step starts with the subscriber from LTE.LTEDefinition, which the
            // ResQSubscriber property can override before Query runs.
            m_ResQSubscriber = LTE.LTEDefinition.ResQSubscriber;
        }

        public override bool Error
        {
            // Error is the inverse of Synced, so it stays true until a Query finds a match.
            get { if (Synced)return false; else return true; }
        }

        /// <summary>
        /// Returns DLS_SUCCESS only on a match. A mismatch throws, while a queue not configured for
        /// attach results, or one with no attach event, returns DLS_ERROR without throwing.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {

                string ue_attach_timestamp;
                string timeStamp;
                string description;
                CeAirAccess.AttachTypeEnum attachType;

                CeAirAccess.PDNConnRequestTypeEnum pdnConnReqType;

                CeAirAccess eAARef = (CeAirAccess)PDNRef.CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

                // When the LTE common queue is not running, the attach result is read directly
                // from the instrument; otherwise it has to come from the shared event queue under
                // the subscriber name.
                if (eAARef.IsLTECommonQueueStarted != true)
                {
                    CeAirAccess eAAObj = ((CeAirAccess)PDNRef.CoreNetworkRef.DLSRef.SelectedPlaform
                         .Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);

                    eAAObj.GetAttachResultDetailsFromQ(out ue_attach_timestamp, out timeStamp, out description, out attachType, out pdnConnReqType);


                    // Compares by numeric value because the instrument's enum and the local one
                    // are distinct types; for example an expected Handover (2) matches a reported
                    // value of 2.
                    if ((int)pdnConnReqType == (int)this.PDNConnectonType)
                    {
                        this.Synced = true;
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.DLS, "Attach Type Match");

                        DLSLogging.Trace(DLSLogging.DLSFilter.USR_EVENT, "eventHandover Pass Annotation");
                        retVal = DLSResultEnum.DLS_SUCCESS;
                        return retVal;
                    }
                    else
                    {
                        DLSLogging.WriteLine(DLSLogging.DLSFilter.DLS, "Attach Type is Not " + this.PDNConnectonType + "But " + pdnConnReqType);
                        DLSLogging.Trace(DLSLogging.DLSFilter.USR_EVENT, "eventHandover fail Annotation");
                        throw new Exception("Error Wrong Attach Type");
                    }

                }
                else
                {
                    bool gotRequiredEvent = false;
                    CLTEEventResultQueue.AttachTypeEnum queueAttachType;
                    CLTEEventResultQueue.PDNConnRequestTypeEnum queueRequestType;
                    string extraInfo;
                    string extraDetails;
                    DLSLogging.Trace("DLS Result Queue: GetResults");
                    CLTEEventResultQueue lteEventQueue = eAARef.LTEEventQueue as CLTEEventResultQueue;
                    // The queue must have been configured to collect Result_EPSAttach for this
                    // subscriber; without that, the step returns DLS_ERROR and leaves Synced
                    // false.
                    if (lteEventQueue.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_EPSAttach) != true)
                    {
                        DLSLogging.Trace("Warning:Not configure Result_EPSAttach result type in the queue");
                        retVal = DLSResultEnum.DLS_ERROR;
                        return retVal;
                    }
                    DLSLogging.Trace("Have found the result:Pass");
                    // Only the request type from the returned details is used; the timestamps,
                    // description, attach type and extra fields are read and then dropped.
                    gotRequiredEvent = lteEventQueue.GetAttachResultDetailsFromQ(m_ResQSubscriber, out ue_attach_timestamp, out timeStamp, out description, out queueAttachType, out queueRequestType, out extraInfo, out extraDetails);
                    // If no attach event is found, retVal stays DLS_ERROR and Synced stays false; no
                    // exception is raised.
                    if (gotRequiredEvent)
                    {
                        DLSLogging.Trace("RequestType", queueRequestType);
                        DLSLogging.Trace("PDNConnectonType", this.PDNConnectonType);
                        DLSLogging.Trace("PDNConnectonType ?= RequestType", (int)queueRequestType == (int)this.PDNConnectonType);
                        // Same numeric comparison as the direct path; a mismatch throws rather
                        // than returning DLS_ERROR.
                        if ((int)queueRequestType == (int)this.PDNConnectonType)
                        {
                            this.Synced = true;
                            DLSLogging.WriteLine(DLSLogging.DLSFilter.DLS, "Attach Type Match");
                            DLSLogging.Trace("PDN request Type Match");
                            retVal = DLSResultEnum.DLS_SUCCESS;
                        }
                        else
                        {
                            DLSLogging.WriteLine(DLSLogging.DLSFilter.DLS, "Attach Type is Not " + this.PDNConnectonType + "But " + queueRequestType);
                            DLSLogging.Trace("PDN request Type is Not " + this.PDNConnectonType + "But " + queueRequestType);
                            throw new Exception("Error Wrong PDN request Type");
                        }
                    }
                }
            }
            catch (DLSException err)
            {
                // Only DLSException from the instrument calls is caught and rethrown with added
                // context; other exception types, including the plain mismatch exceptions above,
                // pass to the caller unwrapped.
                DLSMain.InstrumentAPITrace("Exception :" + err.Message);
                throw new DLSException("Exception During PDNConnectionReqType Query" + err.Message);
            }
            return retVal;
        }
    }


    /// <summary>
    /// Reads the connection state of one PDN; hidden from designers and exposed to COM through
    /// GetPDNConnectState.
    /// </summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class GetPNDConnectState : BaseQueryStep
    {
        /// <summary>
        /// [NonSerialized] covers only CNRef; PDNRef and the two flags are serialized with the
        /// step.
        /// </summary>
        [NonSerialized]
        internal CoreNetwork CNRef;
        internal PDN PDNRef;
        private bool m_isConnectedOnLTE;
        private bool m_isConnectedOnePDG;

        [Category("Query Result")]
        public override bool Error
        {
            get { if (Synced)return false; else return true; }
        }

        /// <summary>
        /// Both references are needed: CNRef locates the emulator and PDNRef supplies the PDN
        /// index.
        /// </summary>
        public GetPNDConnectState(CoreNetwork instance, PDN PDNRef)
        {
            CNRef = instance;
            this.PDNRef = PDNRef;
            this.InitializeVars();
        }

        /// <summary>
        /// Meaningful only after a successful Query; it reads false from construction until then,
        /// as does IsConnectedOnePDG.
        /// </summary>
        [Category("Query Read-Only Properties")]
        public bool IsConnectedOnLTE
        {
            get { return m_isConnectedOnLTE; }
        }

        [Category("Query Read-Only Properties")]
        public bool IsConnectedOnePDG
        {
            get { return m_isConnectedOnePDG; }
        }

        protected override void InitializeVars()
        {
            Synced = false;
            m_isConnectedOnLTE = false;
            m_isConnectedOnePDG = false;
        }

        public override DLSResultEnum Query()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, " Enter GetPNDConnectState");
                //get eAA API handle
                eAirAccess.API.eAirAccessAPI eAARef = ((Instruments.CeAirAccess)CNRef.DLSRef.SelectedPlaform
                .Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                CeAirAccess eAAObj = (CeAirAccess)CNRef.DLSRef.SelectedPlaform
                    .Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]; 
                // Always reads from the first PGW, with PDNRef.PDNIndex selecting the PDN; any
                // exception from these reads is wrapped into a DLSException below and leaves
                // retVal unreturned.
                m_isConnectedOnePDG = eAARef.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].IsConnectedOnePDG;
                m_isConnectedOnLTE = eAARef.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].IsConnectedOnLTE;
                
                //if returned with out hit any errors, consider operation success
                this.Synced = true;

                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, " Enter GetPNDConnectState, m_isConnectedOnePDG=" + m_isConnectedOnePDG
                    + ", m_isConnectedOnLTE=" + m_isConnectedOnLTE);

                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception err)
            {
                throw new DLSException(err);
            }

            return retVal;
        }
    }

    /// <summary>
    /// COM-visible, designer-browsable form of GetPNDConnectState; its constructor assigns the same
    /// two references the base constructor already set, so the query behaves the same.
    /// </summary>
    [Serializable]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class GetPDNConnectState : GetPNDConnectState
    {
        public GetPDNConnectState(CoreNetwork instance, PDN PDNRef)
            : base(instance, PDNRef)
        {
            CNRef = instance;
            this.PDNRef = PDNRef;
        }
    }
}
