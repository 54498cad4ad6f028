/*
 * Wraps one instrument control handle, either an AirAccessHSLib or an eAirAccess API object, and
 * hands out its sub-objects (RNC, UE, SR3420, CN, NodeB, NAS, GERAN and statistics) as untyped
 * objects. Each property first checks that the handle is set, then branches on m_ControlApp to
 * cast the handle to the matching API type and walk down to the requested part. The private GeteAA
 * helpers do that walk for eAirAccess. The constructors never set m_ControlApp, so callers holding
 * an eAirAccess handle must set it to EAIRACCESS before reading any property.
 * GetAAHSRANStateFromeAA turns the eAirAccess network configuration into the shared UMTS RAN state
 * value.
 */
using System;
using System.Linq;
using DevelopmentLibraryServices.SS.UMTS;
namespace DevelopmentLibraryServices
{
  [System.Serializable]
  class AAHSWrapper
  {
    /// <summary>
    /// Holds whichever API object the constructor received, typed as object so one field serves
    /// both APIs. Every property throws DLSException "Object not assigned" while it is null, for
    /// example when a constructor was given null.
    /// </summary>
    private object m_AAObj = null;
    /// <summary>
    /// Selects which API type m_AAObj is cast to in every property, so it must match the object
    /// actually stored.
    /// </summary>
    internal enum AAHSControlApplicationEnum
    {
        AAHS = 0,
        EAIRACCESS = 1,
    }

    /// <summary>
    /// Starts as AAHS and is not changed by either constructor. Other code in the assembly sets it,
    /// because it is internal.
    /// </summary>
    internal AAHSControlApplicationEnum m_ControlApp = AAHSControlApplicationEnum.AAHS;

    /// <summary>
    /// Stores the handle only. m_ControlApp keeps its AAHS default, which matches this API type.
    /// </summary>
    public AAHSWrapper(AirAccessHSLib.AirAccessHSAPI aa)
    {
        this.m_AAObj = aa;            
    }
    /// <summary>
    /// Stores the handle but leaves m_ControlApp at AAHS. Until it is set to EAIRACCESS, the AAHS
    /// branches cast this object to AirAccessHSAPI, and that cast throws InvalidCastException.
    /// </summary>
    public AAHSWrapper(eAirAccess.API.eAirAccessAPI aa)
    {
            this.m_AAObj = aa;
    }

    #region Destructor
    /// <summary>
    /// Runs on the garbage collector's finalizer thread at an unpredictable time. It only writes a
    /// trace line and drops the handle reference.
    /// </summary>
    ~AAHSWrapper()
    {
      System.Diagnostics.Trace.WriteLine("DLS:AAHSWRAPPER DESTructor");
      this.m_AAObj = null;
    }
    #endregion  //Destructor


    #region AAHS Object Definitions
        /// <summary>
        /// Each GeteAA helper casts m_AAObj to eAirAccessAPI and throws InvalidCastException if the
        /// other API is stored. The properties call them only in their EAIRACCESS branch. The RNC
        /// is taken at index 1, the same index the AAHS path uses.
        /// </summary>
        private object GeteAARNCObject()
        {
            return ((eAirAccess.API.eAirAccessAPI)m_AAObj).UTRAN.RNC[1];
        }

        private object GeteAAUEObject()
        {
            return ((eAirAccess.API.eAirAccessAPI)m_AAObj).UE.UTRANInfo;
        }

        private object GeteAA3420Object()
        {
            return ((eAirAccess.API.eAirAccessAPI)m_AAObj).Instruments.SR3420;
        }

        private object GeteAACNObject()
        {
            return ((eAirAccess.API.eAirAccessAPI)m_AAObj).CoreNetwork;
        }

        private object GeteAANASObject()
        {
            return ((eAirAccess.API.eAirAccessAPI)m_AAObj).UTRAN.NAS;
        }

        /// <summary>
        /// Reads the eAirAccess RNC at index 1 through the AirAccessHSLib RNC interface to reach
        /// its NodeB, so that RNC item must implement IAirAccessHSRNCAPI.
        /// </summary>
        private object GeteAANodeBObject()
        {
            return ((AirAccessHSLib.IAirAccessHSRNCAPI)((eAirAccess.API.eAirAccessAPI)m_AAObj).UTRAN.RNC[1]).NodeB;
        }

        private object GeteAAGERANBSCObject()
        {
            return ((eAirAccess.API.eAirAccessAPI)m_AAObj).GERAN.BSC;
        }

        private object GeteAAGERANNEObject()
        {
            return ((eAirAccess.API.eAirAccessAPI)m_AAObj).GERAN.NEAPI;
        }

        
    /// <summary>
        /// 1UEAASW_LLD_Def_Req_8: Gets the RNC object
    /// </summary>
        public object RNC
        {
            get
            {
                // Same shape as the other properties: a null handle throws DLSException, and
                // otherwise the control mode picks the cast. The final else throws for any enum
                // value outside the two defined ones.
                if (m_AAObj != null)
                {
                    // On the AAHS path the RNC is not a direct member. It is reached as API.CN,
                    // cast to the CN interface, then its RNC collection, indexed at 1.
                    if (this.m_ControlApp == AAHSControlApplicationEnum.EAIRACCESS)
                        return GeteAARNCObject();
                    else if(this.m_ControlApp == AAHSControlApplicationEnum.AAHS)
                        return ((AirAccessHSLib.IAirAccessHSRNCCollection)((AirAccessHSLib.IAirAccessHSCNAPI)((AirAccessHSLib.AirAccessHSAPI)m_AAObj).CN).RNC)[1];
                    else
                      throw new DLSException("RNC Object not supported");                   
                }
                else
                {
                    throw new DLSException("Object not assigned");
                }
            }
        }

    /// <summary>
        /// 1UEAASW_LLD_Def_Req_9: Gets the UE object
    /// </summary>
        public object UE
        {
            get
            {
                if (m_AAObj != null)
                {
                    // For AAHS the UE is a direct member of the API. For eAirAccess it is the UE's
                    // UTRANInfo sub-object.
                    if (m_ControlApp == AAHSControlApplicationEnum.AAHS)
                        return ((AirAccessHSLib.AirAccessHSAPI)m_AAObj).UE;
                    else if (m_ControlApp == AAHSControlApplicationEnum.EAIRACCESS)
                        return GeteAAUEObject();
                    else
                        throw new DLSException("UE Object not supported");
                }
                else
                {
                    throw new DLSException("Object not assigned");
                }
            }

        }

    /// <summary>
        /// 1UEAASW_LLD_Def_Req_10: Returns SR3420 object
    /// </summary>
        public object SR3420
        {
            get
            {
                if (m_AAObj != null)
                {
                    // For eAirAccess the SR3420 is found under the Instruments member rather than
                    // directly on the API.
                    if (m_ControlApp == AAHSControlApplicationEnum.AAHS)
                        return ((AirAccessHSLib.AirAccessHSAPI)m_AAObj).SR3420;
                    else if (m_ControlApp == AAHSControlApplicationEnum.EAIRACCESS)
                        return GeteAA3420Object();
                    else
                        throw new DLSException("SR3420 Object not supported");
                }
                else
                {
                    throw new DLSException("Object not assigned");
                }
            }
        }

        
    /// <summary>
        /// 1UEAASW_LLD_Def_Req_11: Returns AAHS API control object handle (UEAASW only)
        /// </summary>
        public object AAHS
        {
            get
            {
                if (m_AAObj != null)
                {
                    // Returns the raw AAHS API handle, so this property works only in AAHS mode.
                    // In EAIRACCESS mode it throws DLSException even though the handle is set.
                    if (m_ControlApp == AAHSControlApplicationEnum.AAHS)
                        return (AirAccessHSLib.AirAccessHSAPI)m_AAObj;
                    else
                        throw new DLSException("AAHS API Object not supported");
                }
                else
                {
                    throw new DLSException("Object not assigned");
                }
            }
        }
       
    /// <summary>
        /// 1UEAASW_LLD_Def_Req_12: Gets AAHS statistics object
    /// </summary>
        public object Stats
        {
            get
            {
                if (m_AAObj != null)
                {
                    // Statistics exist only on the AAHS API, so EAIRACCESS mode throws.
                    if (m_ControlApp == AAHSControlApplicationEnum.AAHS)
                        return ((AirAccessHSLib.AirAccessHSAPI)m_AAObj).Stats;
                    else
                        throw new DLSException("Stats Object not supported");
                }
                else
                {
                    throw new DLSException("Object not assigned");
                }
            }

        }

    /// <summary>
        /// 1UEAASW_LLD_Def_Req_13: Gets the NodeB object
    /// </summary>
        public object NodeB
        {
            get
            {
                if (m_AAObj != null)
                {
                    // Follows the same CN, RNC collection and index 1 chain as the RNC property,
                    // then casts that RNC to reach its NodeB.
                    if (m_ControlApp == AAHSControlApplicationEnum.AAHS)
                        return ((AirAccessHSLib.IAirAccessHSRNCAPI)((AirAccessHSLib.IAirAccessHSRNCCollection)((AirAccessHSLib.IAirAccessHSCNAPI)((AirAccessHSLib.AirAccessHSAPI)m_AAObj).CN).RNC)[1]).NodeB;
                    else if (m_ControlApp == AAHSControlApplicationEnum.EAIRACCESS)
                        return this.GeteAANodeBObject();
                    else
                        throw new DLSException("NodeB Object not supported");
                }
                else
                {
                    throw new DLSException("Object not assigned");
                }
            }
        }

    /// <summary>
        /// 1UEAASW_LLD_Def_Req_14: Gets the UTRAN CN object
    /// </summary>
        public object CN
        {
            get
            {
                if (m_AAObj != null)
                {
                    // For AAHS this returns API.CN. The RNC and NodeB properties walk through this
                    // same member, while eAirAccess returns its CoreNetwork member.
                    if (m_ControlApp == AAHSControlApplicationEnum.AAHS)
                        return ((AirAccessHSLib.AirAccessHSAPI)m_AAObj).CN;
                    else if (m_ControlApp == AAHSControlApplicationEnum.EAIRACCESS)
                        return this.GeteAACNObject();
                    else
                        throw new DLSException("CN Object not supported");                                        
                }
                else
                {
                    throw new DLSException("Object not assigned");
                }
            }
        }

    /// <summary>
        /// 1UEAASW_LLD_Def_Req_15: Gets the NAS control object
    /// </summary>
        public object NAS
        {
            get
            {
                if (m_AAObj != null)
                {
                    // Unlike the other properties, NAS is available only through eAirAccess. Both
                    // the AAHS branch and the fallback throw the same message.
                    if (m_ControlApp == AAHSControlApplicationEnum.AAHS)
                        throw new DLSException("NAS Object not supported");
                    else if (m_ControlApp == AAHSControlApplicationEnum.EAIRACCESS)
                        return this.GeteAANASObject();
                    else
                        throw new DLSException("NAS Object not supported");                                        
                }
                else
                {
                    throw new DLSException("Object not assigned");
                }
            }
        }

    /// <summary>
        /// 1UEAASW_LLD_Def_Req_16: Gets the GERAN NE object
    /// </summary>
        public object GERANNE
        {
            get
            {
                if (m_AAObj != null)
                {
                    // For eAirAccess the GERAN network element object is the NEAPI member under
                    // GERAN.
                    if (m_ControlApp == AAHSControlApplicationEnum.AAHS)
                        return ((AirAccessHSLib.AirAccessHSAPI)m_AAObj).GERANNE;
                    else if (m_ControlApp == AAHSControlApplicationEnum.EAIRACCESS)
                        return GeteAAGERANNEObject();
                    else
                        throw new DLSException("GERANNE Object not supported");
                }
                else
                {
                    throw new DLSException("Object not assigned");
                }
            }

        }

    /// <summary>
        /// 1UEAASW_LLD_Def_Req_17: Gets the GERAN NE BSC object
    /// </summary>
        public object GERANNEBSC
        {
            get
            {
                if (m_AAObj != null)
                {
                    // For AAHS the BSC hangs off GERANNE, which must first be cast to IGERANNEAPI.
                    // eAirAccess exposes BSC directly under GERAN.
                    if (this.m_ControlApp == AAHSControlApplicationEnum.AAHS)
                        return ((AirAccessHSLib.IGERANNEAPI)((AirAccessHSLib.AirAccessHSAPI)m_AAObj).GERANNE).BSC;
                    else if (this.m_ControlApp == AAHSControlApplicationEnum.EAIRACCESS)
                        return GeteAAGERANBSCObject();
                    else
                        throw new DLSException("GERANNEBSC Object not supported");
                }
                else
                {
                    throw new DLSException("Object not assigned");
                }
            }
        }

        /// <summary>
        /// Gets the RAN state from eAA
        /// </summary>
        public UMTS.UMTS_RAN_STATE_ENUM GetAAHSRANStateFromeAA()
        {
            // This default is also the result when the handle is null or when the network
            // configuration matches none of the three cases below. No exception is raised in
            // either situation.
            UMTS.UMTS_RAN_STATE_ENUM result = UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_ENABLED;

            if (m_AAObj != null)
            {
                if (this.m_ControlApp == AAHSControlApplicationEnum.EAIRACCESS)
                {
                    // Maps each eAirAccess network configuration to one RAN state. For example
                    // eOperatingIn2G gives AAHS_GERAN_ENABLED, and eOperatingIn3G2GInDualMode
                    // gives AAHS_UTRAN_GERAN_ENABLED.
                    switch (((eAirAccess.API.eAirAccessAPI)m_AAObj).NetworkConfiguration)
                    {
                        case eAirAccessInterfaces.eAANetworkConfigEnum.eOperatingIn3G:
                            result = UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_ENABLED;
                            break;
                        case eAirAccessInterfaces.eAANetworkConfigEnum.eOperatingIn2G:
                            result = UMTS.UMTS_RAN_STATE_ENUM.AAHS_GERAN_ENABLED;
                            break;
                        case eAirAccessInterfaces.eAANetworkConfigEnum.eOperatingIn3G2GInDualMode:
                            result = UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_GERAN_ENABLED;
                            break;
                    }
                }
                else
                {
                    // In AAHS mode no configuration is queried, and the state is reported as UTRAN
                    // only.
                    result = UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_ENABLED;
                }
            }

                return result;
        }
        #endregion //AAHS Object Definitions
    }
}
