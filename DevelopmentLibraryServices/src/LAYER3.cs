/*
 * Groups the BSC layer 3 configuration and query objects under one node and exposes each through a
 * read-only property. These are service negotiation, call processing, strict priority order,
 * message insertion, call state and 1x RTT voice call activity. The constructor builds every child
 * with the owning BSC, not with this object. The node holds no settings of its own: InitializeVars
 * and SetDirtyBits do nothing, and Commit defers to the base class.
 */
using System;
using eAirAccess.API;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices
{
    namespace SS
    {
        namespace C2K
        {
            namespace BSC
            {
                #region public class LAYER3
                /// <summary>
                /// Layer3 Class in the DLS Object Hierarchy
                /// Interface for Base Station Commands
                /// </summary>
                [Serializable]
                [ClassInterface(ClassInterfaceType.AutoDual)]
                public class LAYER3 : BaseConfigurationStep
                {
                    /// <summary>
                    /// NonSerialized applies only to BSCRef; the child objects declared below are
                    /// serialized with this node.
                    /// </summary>
                    [NonSerialized]
                    internal BSC BSCRef = null;
                    /// <summary>
                    /// Holds the same instance as getCallState, so the CallState and GetCallState
                    /// properties return one shared object.
                    /// </summary>
                    internal CallState m_CallState = null;
                    private GetCallState getCallState = null;
                    internal ConfigureServiceNegotiation m_CfgServiceOptions = null;
                    private ConfigureCallProcessing m_CfgCallProc = null;
                    private InitiateMessageInsertion m_InitiateMessageInsert = null;
                    private ConfigureEnforceStrictPriorityOrder m_CfgEnforceStrictPriority = null;
                    public CallState CallState			//!< A composite call state object
                    {
                        get { return m_CallState; }
                    }
                    public GetCallState GetCallState	//!< Get the 1x RTT call state
                    {
                        get { return getCallState; }
                    }
                    private Is1xRTTVoiceCallActive m_Is1xRTTVoiceCallActive;
                    public Is1xRTTVoiceCallActive Is1xRTTVoiceCallActive	//!< Get if voice call is active
                    {
                        get { return m_Is1xRTTVoiceCallActive; }
                    }
                    public ConfigureServiceNegotiation ConfigureServiceNegotiation	//!< Configure Service Option
                    {
                        get { return m_CfgServiceOptions; }
                    }

                    public ConfigureCallProcessing ConfigureCallProcessing	//!< Configure Call Processing
                    {
                        get { return m_CfgCallProc; }
                    }

                    public InitiateMessageInsertion MessageInsertion		//!< Initiate message insertion
                    {
                        get { return m_InitiateMessageInsert; }
                    }

                    public ConfigureEnforceStrictPriorityOrder ConfigureEnforceStrictPriorityOrder  //!< Configure Enforce Strict Priority
                    {
                        get { return m_CfgEnforceStrictPriority; }
                    }

                    /// <summary>
                    /// Constructor calls the InitializeVars routine
                    /// </summary>
                    public LAYER3(BSC instance)
                    {
                        BSCRef = instance;
                        // All children are created before the constructor returns, so the getters
                        // return non-null objects for any instance built here.
                        m_CfgServiceOptions = new ConfigureServiceNegotiation(instance);
                        m_CfgCallProc = new ConfigureCallProcessing(instance);
                        m_CfgEnforceStrictPriority = new ConfigureEnforceStrictPriorityOrder(instance);
                        m_InitiateMessageInsert = new InitiateMessageInsertion(instance);
                        getCallState = new GetCallState(instance);
                        // Stores the GetCallState object in the CallState-typed field; no second
                        // query object is created.
                        m_CallState = getCallState;
                        m_Is1xRTTVoiceCallActive = new Is1xRTTVoiceCallActive(instance);
                        InitializeVars();
                    }

                    /// <summary>
                    /// Send all configuration requests
                    /// </summary>
                    public override DLSResultEnum Commit()
                    {
                        DLSResultEnum ret = DLSResultEnum.DLS_ERROR;
                        try
                        {
                            // The base result is overwritten, so DLS_SUCCESS is returned whenever
                            // base.Commit does not throw, even if it reported an error.
                            ret = base.Commit();
                            ret = DLSResultEnum.DLS_SUCCESS;
                        }
                        catch (Exception e)
                        {
                            // The whole exception text is appended to the message, and the
                            // original exception is not attached as an inner exception.
                            throw new Exception("Exception while Configuring CDMA BSC Layer3 " + e);
                        }
                        return ret;
                    }

                    /// <summary>
                    /// Called either on Prep Device Function, or instantiation of the class
                    /// </summary>
                    protected override void InitializeVars()
                    {
                    }

                    /// <summary>
                    /// No-op: this node keeps no dirty flags, so calling it changes nothing here or
                    /// on the children.
                    /// </summary>
                    internal void SetDirtyBits(bool DirtyBitState)
                    {
                    }

                }
                #endregion			

            }

        }	
    }
}
