using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.C2K.BSC
{
    /// <summary>
    /// One base station controller of the C2K tree (DLSMain.SS.C2K.BSC[i]): its PHY and LAYER3
    /// steps and its BTSs.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    public class BSC : BaseConfigurationStep
    {
        /// <summary>
        /// Number of BTSs under one BSC.
        /// </summary>
        public const int MAX_C2K_BTS_SUPPORTED = 2;

        [NonSerialized()]
        internal C2K C2KRef;

        private int m_BSCIndex;
        public int BSCIndex { get { return m_BSCIndex; } }

        private PHY m_PHY;
        [Element(1)]
        public PHY PHY { get { return m_PHY; } }

        private LAYER3 m_LAYER3;
        [Element(2)]
        public LAYER3 LAYER3 { get { return m_LAYER3; } }

        private BTS.BTS[] m_BTS;
        [Element(3), ComVisible(false), Browsable(false)]
        public BTS.BTS[] BTS { get { return m_BTS; } }

        public BSC(C2K instance, int BSCIndex)
        {
            C2KRef = instance;
            m_BSCIndex = BSCIndex;
            m_PHY = new PHY(this);
            m_LAYER3 = new LAYER3(this);
            m_BTS = new BTS.BTS[MAX_C2K_BTS_SUPPORTED];
            for (int btsIndex = 0; btsIndex < MAX_C2K_BTS_SUPPORTED; btsIndex++)
                m_BTS[btsIndex] = new BTS.BTS(this, btsIndex);
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_PHY.SetDirtyBits(DirtyBitState);
            m_LAYER3.SetDirtyBits(DirtyBitState);
            foreach (BTS.BTS bts in m_BTS)
                bts.SetDirtyBits(DirtyBitState);
        }
    }

    /// <summary>
    /// Whether a 1x voice call is up on this BSC: the call state read through CallState is
    /// Conversation.
    /// </summary>
    [Serializable()]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Is1xRTTVoiceCallActive : CallState
    {
        public Is1xRTTVoiceCallActive(BSC instance) : base(instance)
        {
        }

        public bool IsActive
        {
            get { return State == C2K.CallStateEnum.AACallState_Conversation; }
        }
    }
}
