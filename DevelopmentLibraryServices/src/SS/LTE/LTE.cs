using System;
using System.Runtime.InteropServices;
using Miroria.LTE.OTA;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// The LTE subtree of the system simulator (DLSMain.SS.LTE): the eNodeBs, the NAS steps and
    /// the LTE-wide steps. Each step is built on first use, with this instance as its owner; the
    /// steps of each group are in a piece of this class beside the group's files.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class LTE : BaseConfigurationStep
    {
        /// <summary>
        /// The most eNodeBs the emulator holds.
        /// </summary>
        public const int MAX_E_NODEB = 4;

        [NonSerialized]
        internal DLSMain DLSRef;

        internal eNodeB.eNodeB[] m_eNodeB;
        private int m_eNodeBCount;

        public LTE(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_eNodeBCount = 1;
            m_eNodeB = new eNodeB.eNodeB[MAX_E_NODEB];
            for (int i = 0; i < MAX_E_NODEB; i++)
                m_eNodeB[i] = new eNodeB.eNodeB(this, i);
        }

        public eNodeB.eNodeB[] eNodeB
        {
            get { return m_eNodeB; }
        }

        /// <summary>
        /// The eNodeBs in use, 1 to MAX_E_NODEB.
        /// </summary>
        public int eNodeBCount
        {
            get { return m_eNodeBCount; }
            set { m_eNodeBCount = value; }
        }

        /// <summary>
        /// The LTE over-the-air message decoder the signalling queues listen to; none in
        /// validation mode.
        /// </summary>
        internal LTEMessages GetLTEMessageInstFromPlatform()
        {
            if (DLSRef == null || DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                return null;
            return LTEOTAUtilities.Instance().LTEMessages;
        }
    }
}
