/*
 * Groups the BTS layer 3 configuration objects for system, extended system, access and identity
 * parameters under one node. The constructor builds each object with the owning BTS. It stores
 * three of them in two fields each, so SystemParameters, AccessParameters and Identity return the
 * same instances as their Configure-named counterparts. The node keeps no settings of its own:
 * InitializeVars and SetDirtyBits are empty, and Commit returns whatever the base class Commit
 * returns.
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
                namespace BTS
                {
                    #region public class LAYER3
                    /// <summary>
                    /// BTS LAYER3 Class For CDMA BroadcastSite functionality
                    /// Interface for Base Station Commands
                    /// </summary>
                    [Serializable]
                    [ClassInterface(ClassInterfaceType.AutoDual)]
                    public class LAYER3 : BaseConfigurationStep
                    {
                        /// <summary>
                        /// NonSerialized covers only BTSRef; the parameter objects below are
                        /// serialized with this node.
                        /// </summary>
                        [NonSerialized]
                        private BTS BTSRef = null;
                        /// <summary>
                        /// After construction this holds the same object as
                        /// configureSystemParameters; m_AccParam and m_Identity pair with their
                        /// Configure fields the same way.
                        /// </summary>
                        private SystemParameters m_SysParam = null;
                        private ConfigureExtendedSystemParameters m_ExtSysParam = null;
                        private AccessParameters m_AccParam = null;
                        private Identity m_Identity = null;

                        private ConfigureSystemParameters configureSystemParameters = null;
                        private ConfigureAccessParameters configureAccessParameters = null;
                        private ConfigureIdentity configureIdentity = null;

                        public SystemParameters SystemParameters			//!< Get/Set System parameters
                        {
                            get { return m_SysParam; }
                        }
                        /// <summary>
                        /// The only child without a second alias; it is created separately from the
                        /// other three.
                        /// </summary>
                        public ConfigureExtendedSystemParameters ConfigureExtendedSystemParameters 	//!< Get/Set Extended System parameters	
                        {
                            get { return m_ExtSysParam; }
                        }
                        public AccessParameters AccessParameters			//!< Get/Set Access parameters
                        {
                            get { return m_AccParam; }
                        }
                        public Identity Identity							//!< Get/Set Identity parameters
                        {
                            get { return m_Identity; }
                        }

                        /// Access to ConfigureSystemParameters Options.
                        public ConfigureSystemParameters ConfigureSystemParameters
                        {
                            get { return configureSystemParameters; }
                        }

                        /// Access to ConfigureAccessParameters Options.
                        public ConfigureAccessParameters ConfigureAccessParameters
                        {
                            get { return configureAccessParameters; }
                        }

                        /// Access to ConfigureIdentity Options.
                        public ConfigureIdentity ConfigureIdentity
                        {
                            get { return configureIdentity; }
                        }

                        /// <summary>
                        /// Construct all configuration sub components for the BTS entity
                        /// </summary>
                        public LAYER3(BTS instance)
                        {
                            BTSRef = instance;
                            // The Configure objects are created first so the alias fields below
                            // can point at them. A value set through either property therefore
                            // changes the one shared object.
                            configureSystemParameters = new ConfigureSystemParameters(instance);
                            configureAccessParameters = new ConfigureAccessParameters(instance);
                            configureIdentity = new ConfigureIdentity(instance);
                            m_SysParam = configureSystemParameters;
                            m_AccParam = configureAccessParameters;
                            m_Identity = configureIdentity;
                            // Built with the BTS like the others, after the aliases are assigned.
                            m_ExtSysParam = new ConfigureExtendedSystemParameters(instance);
                            InitializeVars();
                        }

                        /// <summary>
                        /// Commit all configuration request
                        /// </summary>
                        public override DLSResultEnum Commit()
                        {
                            // The initial DLS_SUCCESS is always overwritten by the base result.
                            // Exceptions from base.Commit are not caught here and reach the caller
                            // unchanged.
                            DLSResultEnum ret = DLSResultEnum.DLS_SUCCESS;
                            ret = base.Commit();
                            return (ret);
                        }

                        /// <summary>
                        /// Initialize variables, called on "Prep Device" or instantiation
                        /// </summary>
                        protected override void InitializeVars()
                        {
                        }

                        /// <summary>
                        /// No-op: this node keeps no dirty flags of its own and does not forward
                        /// the call to its children.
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
}
