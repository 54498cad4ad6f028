/*
 * Groups the eAN stream settings around one ConfigureEVDOStreamPersonality step, built against the
 * same eAN instance. InitializeVars and SetDirtyBits do nothing, and Commit only returns the base
 * configuration step's result.
 */
using System;
using System.Runtime.InteropServices;


using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using Miroria.AirAccessLib30;





namespace DevelopmentLibraryServices.SS.C2K.eAN
{

    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Stream : BaseConfigurationStep
	{
        public EVDOStreamPersonality EVDOStreamPersonality
        {
            get { return (this.m_EVDOStreamPersonality); }
        }

        public ConfigureEVDOStreamPersonality ConfigureEVDOStreamPersonality
        {
            get { return (this.configureEVDOStreamPersonality); }
        }

        #region Internal Member

        [NonSerialized]
        private eAN eANRef = null;
        #endregion //Internal Member

        #region Private Member
        private EVDOStreamPersonality m_EVDOStreamPersonality = null;
        ConfigureEVDOStreamPersonality configureEVDOStreamPersonality = null;
        #endregion //Private Member

        public Stream(eAN instance)
        {
            this.eANRef = instance;
            configureEVDOStreamPersonality = new ConfigureEVDOStreamPersonality(instance);
            // The step is stored in both fields, so EVDOStreamPersonality and
            // ConfigureEVDOStreamPersonality return the same instance, and changes made through
            // either are seen by the other.
            this.m_EVDOStreamPersonality = configureEVDOStreamPersonality;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {

        }

        public override DLSResultEnum Commit()
        {
            return base.Commit();
        }

    }   
}
