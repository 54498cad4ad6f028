/*
 * Groups the eAN connection settings around a ConfigureIdleStateProtocol step, built against the
 * same eAN instance and exposed read-only. InitializeVars and SetDirtyBits do nothing, and Commit
 * returns whatever the base configuration step returns.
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
    public class Connection : BaseConfigurationStep
	{
        public ConfigureIdleStateProtocol ConfigureIdleStateProtocol
        {
            get { return (this.configureIdleStateProtocol); }
        }
        #region Internal Member
        [NonSerialized]
		private eAN eANRef = null;
		#endregion //Internal Member
        
        private ConfigureIdleStateProtocol configureIdleStateProtocol = null;

		public Connection(eAN instance)
		{
			this.eANRef = instance;
            // Created before InitializeVars runs, so the child step exists for the whole lifetime
            // of the Connection.
            configureIdleStateProtocol = new ConfigureIdleStateProtocol(instance);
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
            DLSResultEnum result = DLSResultEnum.DLS_SUCCESS;
            result = base.Commit();
            return result;
            
		}
	}
}
