using DevelopmentLibraryServices.SS.C2K.eAN.DOSector;
using System;
using System.ComponentModel;
using Miroria.AirAccessLib30;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.C2K.eAN
{
	/// <summary>
	/// An Object that provides the link between a parent object and the objects that contains this step.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
	
	public partial class eAN : BaseConfigurationStep
	{
        #region Variables and Properties

        /// <summary>
		/// Number of DO sectors supported by this architecture.
		/// </summary>
		public const int MAX_C2K_DO_SUPPORTED = 1;

		[NonSerialized()]
		internal C2K C2KRef;

        /// <summary>
        /// Index of the eAN
        /// </summary>
		private int m_eANIndex;

        public int eANIndex { get { return m_eANIndex; } }

        // Array of DO Sector objects.
        private DOSector.DOSector[] m_DOSector;

        private Session m_Session;
        public Session Session { get { return m_Session; } }

        private LAYER3 m_Layer3;
        public LAYER3 LAYER3 { get { return m_Layer3; } }

        private Stream m_Stream;
        public Stream Stream { get { return m_Stream; } }

        private Application m_Application;
        public Application Application { get { return m_Application; } }

        private MAC m_MAC;
        public MAC MAC { get { return m_MAC; } }

        private Connection m_Connection;
        public Connection Connection { get { return m_Connection; } }

		/// <summary>
		/// Array of Available 1xdo sector SSs (Basestation emulators).
		/// </summary>
		[Element(1), ComVisible(false), Browsable(false)]
		public DOSector .DOSector[] DOSector
		{
			get { return m_DOSector; }
        }
        #endregion

        #region Constructor

        public eAN(C2K instance, int eANIndex)
		{
			C2KRef = instance;
            m_eANIndex = eANIndex;

            // Sized by MAX_C2K_DO_SUPPORTED; with the value 1, only index 0 exists.
            m_DOSector = new DOSector.DOSector[MAX_C2K_DO_SUPPORTED];
            
            // Each child receives this eAN while it is still being constructed. InitializeVars
            // runs only after all children and sectors exist.
            m_Session = new Session(this);
            m_Layer3 = new LAYER3(this);
            m_Stream = new Stream(this);
            m_Application = new Application(this);
            m_MAC = new MAC(this);
            m_Connection = new Connection(this);

			// Sector indices are 0-based, unlike the 1-based eAN index stored above.
			for (int sectorIndex=0;sectorIndex<MAX_C2K_DO_SUPPORTED;sectorIndex++)
			{
				m_DOSector[sectorIndex] = new DOSector.DOSector(this,sectorIndex);
			}

			InitializeVars();
		}
        #endregion

        /// <summary>
        /// Commits the base configuration step
        /// </summary>
        public override DLSResultEnum Commit()
        {
            // The result of base.Commit is discarded, so this method always reports DLS_SUCCESS
            // unless base.Commit throws.
            base.Commit();

            return DLSResultEnum.DLS_SUCCESS;
        }

        /// <see cref="BaseStep.InitializeVars"/>
        protected override void InitializeVars()
        {
     
        }

        #region Internal Methods

        /// <summary>
        /// Does nothing; dirty state for this eAN is not tracked here, and calling it has no effect
        /// on its children.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
		{
		}
        #endregion
    }
}
