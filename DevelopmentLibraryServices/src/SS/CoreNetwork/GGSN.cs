using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable] 
	public class GGSN: BaseConfigurationStep
	{
		[NonSerialized]
		internal DLSMain DLSRef;

        #region ConfigureAPNBehavior
		
		public ConfigureAPNBehavior ConfigureAPNBehavior
		{
			get { return m_ConfigureAPNBehavior; }
		}
		private ConfigureAPNBehavior m_ConfigureAPNBehavior;
        #endregion



        public GGSN(DLSMain instance)
		{
			DLSRef = instance;
			m_ConfigureAPNBehavior = new ConfigureAPNBehavior(instance);
            InitializeVars();    
        }

		~GGSN()
		{
            m_ConfigureAPNBehavior = null;
		}
        internal void  SetDirtyBits(bool DirtyBitState)
        {
            // Present so it matches the other configuration objects. There is nothing here to
            // flag.
            ;//No Dirty bits exist in the GGSN object itself; it is just a container of other objects.
        }
        protected override void InitializeVars()
        {
            ;//No common variables exist in the GGSN object itself; it is just a container of other objects.
        }

    }
}
