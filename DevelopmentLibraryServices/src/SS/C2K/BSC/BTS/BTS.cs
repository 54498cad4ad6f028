/*
 * Models one BTS under a BSC. It keeps a non-serialized back-reference to its BSC and its index,
 * and owns a PHY and a LAYER3 object that each receive this BTS when created. SetDirtyBits and
 * InitializeVars are empty here.
 */
namespace DevelopmentLibraryServices.SS.C2K.BSC.BTS
{
    using System;
    using System.Runtime.InteropServices;

    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class BTS : BaseConfigurationStep
    {
        [NonSerialized()]
        internal BSC BSCRef;
        internal PHY m_PHY;
        internal LAYER3 m_LAYER3;

        private int m_BTSIndex;
        public int BTSIndex
        {
            get { return m_BTSIndex; }
        }

        public PHY PHY
        {
            get { return m_PHY; }
        }

        public LAYER3 LAYER3
        {
            get { return m_LAYER3; }
        }

        /// <summary>
        /// PHY and LAYER3 are built before InitializeVars is called, so both exist when it runs.
        /// </summary>
        public BTS(BSC instance, int BTSIndex)
        {
            this.BSCRef = instance;
            this.m_BTSIndex = BTSIndex;

            m_PHY = new PHY(this);
            m_LAYER3 = new LAYER3(this);

            InitializeVars();
        }

        /// <summary>
        /// This is the internal function which can help us to bulk Enable/bulk Disable the dirty bits of the classes
        /// </summary>
        internal void SetDirtyBits(Boolean DirtyBitState)
        {
        }

        protected override void InitializeVars()
        {
        }
    }
}
