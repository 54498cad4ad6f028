/*
 * Hosts a WCF chart service on TCP, dual HTTP and named-pipe endpoints and keeps one shared
 * ChartResult that test steps add messages, annotations, registration messages and retry counts
 * to. Each add or update method sets exactly one dirty flag, then calls CallBackToClients, which
 * writes the whole result to an XML file and pushes it to every open callback in Callbacks. Open
 * must run before clients can connect. Close or Dispose tears the host down. ClearData resets the
 * result without notifying anyone.
 */
using System;
using System.Collections.Generic;
using DLTestCaseSteps.DTO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Message = DLTestCaseSteps.DTO.Message;
using System.ServiceModel.Description;
using DLTestCaseSteps.Util;
using System.Diagnostics;

namespace DLTestCaseSteps.ConfigurationSteps
{
    /// <summary>
    /// Only one instance exists; steps reach it through Service, and the WCF host runs
    /// ChartResultService, not this class.
    /// </summary>
    public sealed class ChartService:IChartAction
    {
        //Property for storing the location of the shared result folder accross the processes.
        public string ResultFolder
        {
            get { return resultFolder; }
            // The file path is rebuilt by plain concatenation, so setting "C:\Res" gives
            // "C:\Res\ChartData.xml"; until this setter runs, resultFilePath stays empty.
            set { resultFolder= value; resultFilePath= resultFolder + savedFile; }
        }
        // Property for the list of call back service clients got connected.
        public Dictionary<string,IChartResultCallbackContract> Callbacks { get { return callbacks ;} set{ callbacks=value;} }
        
        // Property that is used to send the chart result data to the call back clients.
        public ChartResult ChartResult { get { return chartResult ;} set { chartResult= value  ;} }
        
        /// <summary>
        /// Private so that the singleton provider is the only way to get an instance.
        /// </summary>
        private ChartService()
        {}

        // Singleton property of the ChartService object.
        public static ChartService Service { get { return SingletonProvider<ChartService>.Instance; } }

        /// <summary>
        /// A null host means "not hosted"; Open and Close both use it as that flag.
        /// </summary>
        private ServiceHost sh = null;
        /// <summary>
        /// The leading backslash lets the name be appended to a folder path that has no trailing
        /// separator.
        /// </summary>
        private string savedFile= @"\ChartData.xml";
        private string resultFilePath="";
        private string resultFolder="";
        
        private Dictionary<string, IChartResultCallbackContract> callbacks = new Dictionary<string, IChartResultCallbackContract>();
        private ChartResult chartResult = new ChartResult();
        
        #region "Service Host Open, Close and Dispose Methods"
        
        // Method to open service hosting object and expose endpoints.
        public void Open()
        {
            if (sh == null)
            {
                Uri tcprBaseAddress = new Uri("net.tcp://127.0.0.1:20115/LTEDAMChart");
                Uri httprBaseAddress = new Uri("http://127.0.0.1:20116/LTEDAMChart");
                Uri pipeBaseAddress = new Uri("net.pipe://127.0.0.1/LTEDAMChart");

                // Each endpoint below uses the relative address "", so it resolves to the base
                // address whose scheme matches its binding.
                sh = new ServiceHost(typeof(ChartResultService), httprBaseAddress, pipeBaseAddress,tcprBaseAddress);

                // TCP binding
                sh.AddServiceEndpoint(typeof(IChartResult), new NetTcpBinding(), "");
                // HTTP binding
                sh.AddServiceEndpoint(typeof(IChartResult), new WSDualHttpBinding(), "");
                // Named Pipe binding.

                NetNamedPipeBinding pipeBinding = new NetNamedPipeBinding();
                // The 23-hour timeouts keep long idle pipe sessions from being dropped by the much
                // shorter WCF default receive timeout.
                pipeBinding.ReceiveTimeout = new TimeSpan(23, 0, 0);
                pipeBinding.SendTimeout = new TimeSpan(23, 0, 0);

                sh.AddServiceEndpoint(typeof(IChartResult), pipeBinding, "");
 
                // Service metadata
                ServiceMetadataBehavior smb = new ServiceMetadataBehavior();
                smb.HttpGetEnabled = true;
                sh.Description.Behaviors.Add(smb);
                sh.AddServiceEndpoint(typeof(IMetadataExchange), MetadataExchangeBindings.CreateMexHttpBinding(), "WSDL");

                // Open the ServiceHost to accept incoming calls.
                try
                {
                    sh.Open();
                }
                catch
                {
                    // Abort releases any listeners that were partly opened, and clearing sh lets a
                    // later Open build a fresh host; the exception still reaches the caller.
                    sh.Abort();
                    sh = null;
                    throw;
                }
            }
        }

        public void Close()
        {
            // A host that is already closing or closed is not closed again. sh is cleared either
            // way, because a closed ServiceHost cannot be reopened and Open must create a new one.
            if (sh != null && (sh.State != CommunicationState.Closed && sh.State != CommunicationState.Closing))
            {
                sh.Close();
            }
            sh = null;
        }

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The lock and the disposed flag make repeated or concurrent Dispose calls run Close
            // only once.
            lock (this)
            {
                if (disposed)
                    return;

                if (disposing)
                {
                    CleanupManagedResouces();
                }

                // The host teardown runs whether or not Dispose was called with disposing set.
                CleanupUnManagedResouces();

                disposed = true;

            }
        }
        private void CleanupManagedResouces()
        {}
        private void CleanupUnManagedResouces()
        {
            Close();
        }
        #endregion

        #region "IChartAction interface implementation"
        /// <summary>
        /// Only the data and the flags are reset. No file is written and no callback is made, so
        /// clients keep showing the old chart until the next add or update.
        /// </summary>
        public void ClearData()
        {
            ChartResult.MessageList.Clear();
            ChartResult.AnnotationList.Clear();
            ChartResult.RetryCountList.Clear();
            ChartResult.RegistrationMessageList.Clear();

            ChartResult.IsAnnotationListDirty = false;
            ChartResult.IsMessageListDirty = false;
            ChartResult.IsRetryCountListDirty = false;
            ChartResult.IsRegistrationMessageDirty = false;
        }

        public void CallBackToClients()
        {
            try
            {
                // The file is written before any client is called, so it holds the latest state
                // even with no clients connected. Serialization errors are swallowed so that they
                // never stop the push.
                XmlSerializerService.Service.SerializeToFile(ChartResult, resultFilePath);
            }
            catch
            {

            }
            // Clients register on WCF threads while a step pushes an update, so the table is
            // locked while it is walked, as ChartResultService locks it while it changes it.
            lock (Callbacks)
            {
                foreach (IChartResultCallbackContract callback in Callbacks.Values)
                {
                    if (callback != null)
                    {
                        // Every callback must also implement IChannel, or this cast throws
                        // InvalidCastException. Closed or faulted callbacks stay in the dictionary
                        // and are traced again on each push.
                        CommunicationState state = ((IChannel)callback).State;
                        if (state != CommunicationState.Closed && state != CommunicationState.Faulted)
                        {
                            // Each client receives the full ChartResult, and the dirty flags tell
                            // it which single list just changed.
                            callback.ChartResultCallback(ChartResult);
                        }
                        else
                        {
                            Trace.WriteLine("Communication State is: " + state);
                        }
                    }
                }
            }
        }
        public void AddAnnotation(string description)
        {
            // The local time is recorded with four fractional digits, that is, tenths of a
            // millisecond.
            ChartResult.AnnotationList.Add(new Annotation() { TimeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff"), Description = description });
            // Exactly one flag is left true, so a client can redraw only the list that grew.
            ChartResult.IsRetryCountListDirty = false;
            ChartResult.IsMessageListDirty = false;
            ChartResult.IsRegistrationMessageDirty = false;
            ChartResult.IsAnnotationListDirty = true;

            CallBackToClients();
        }
        public void AddAnnotationWithTimeStamp(string description, string timeStamp)
        {
            // The caller's timestamp is stored verbatim, without any format check.
            ChartResult.AnnotationList.Add(new Annotation() { TimeStamp = timeStamp, Description = description });
            ChartResult.IsRetryCountListDirty = false;
            ChartResult.IsMessageListDirty = false;
            ChartResult.IsRegistrationMessageDirty = false;
            ChartResult.IsAnnotationListDirty = true;
            CallBackToClients();
        }

        public void AddSessionFirstMessage(string messageName)
        {
            // SessionInit false with an empty description marks the first message of a session;
            // AddSessionMessage adds the later ones with SessionInit true.
            ChartResult.RegistrationMessageList.Add(new RegistrationMessage() { TimeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff"), MessageName = messageName, SessionInit = false, Description = "" });

            ChartResult.IsRetryCountListDirty = false;
            ChartResult.IsMessageListDirty = false;
            ChartResult.IsRegistrationMessageDirty = true;
            ChartResult.IsAnnotationListDirty = false;
            CallBackToClients();
        }

        public void AddSessionMessage(string messageName, string description)
        {
            ChartResult.RegistrationMessageList.Add(new RegistrationMessage() { TimeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff"), MessageName = messageName, SessionInit = true, Description = description });

            ChartResult.IsRetryCountListDirty = false;
            ChartResult.IsMessageListDirty = false;
            ChartResult.IsRegistrationMessageDirty = true;
            ChartResult.IsAnnotationListDirty = false;
            CallBackToClients();

        }
        public void AddSessionMessageWithTimeStamp(string timeStamp, string messageName, string description)
        {
            ChartResult.RegistrationMessageList.Add(new RegistrationMessage() { TimeStamp = timeStamp, MessageName = messageName, SessionInit = true, Description = description });
            ChartResult.IsRetryCountListDirty = false;
            ChartResult.IsMessageListDirty = false;
            ChartResult.IsRegistrationMessageDirty = true;
            ChartResult.IsAnnotationListDirty = false;
            CallBackToClients();
        }

        public void AddTransmission(string TechType)
        {
            // The technology type string is stored as the message name.
            ChartResult.MessageList.Add(new Message() { TimeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff"), MessageName = TechType });
            ChartResult.IsRetryCountListDirty = false;
            ChartResult.IsMessageListDirty = true;
            ChartResult.IsRegistrationMessageDirty = false;
            ChartResult.IsAnnotationListDirty = false;
            CallBackToClients();

        }
        public void AddTransmissionWithTimeStamp(string TechType, string timeStamp)
        {
            ChartResult.MessageList.Add(new Message() { TimeStamp = timeStamp, MessageName = TechType });
            ChartResult.IsRetryCountListDirty = false;
            ChartResult.IsMessageListDirty = true;
            ChartResult.IsRegistrationMessageDirty = false;
            ChartResult.IsAnnotationListDirty = false;
            CallBackToClients();
        }

        public void UpdateCount(string messageName, int count)
        {
            bool isAlreadyAvailable = false;
            // There is no break, so every entry with a matching name gets the increment. The match
            // is case-sensitive. For example, with {"Attach", 2} stored, UpdateCount("Attach", 3)
            // gives 5. A negative count subtracts.
            foreach (RetryCount routingcount in ChartResult.RetryCountList)
            {
                if (routingcount.MessageName.Equals(messageName))
                {
                    routingcount.Count += count;
                    isAlreadyAvailable = true;
                }
            }
            // An unknown name adds a new entry: UpdateCount("Detach", 1) on the list above appends
            // {"Detach", 1}.
            if (!isAlreadyAvailable)
            {
                ChartResult.RetryCountList.Add(new RetryCount() { MessageName = messageName, Count = count });
            }

            ChartResult.IsRetryCountListDirty = true;
            ChartResult.IsMessageListDirty = false;
            ChartResult.IsRegistrationMessageDirty = false;
            ChartResult.IsAnnotationListDirty = false;

            CallBackToClients();
        }

        #endregion


    }
}
