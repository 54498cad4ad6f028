using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /// <summary>
    /// The radio resource layer of a GSM cell (Cell[i].RR): its system information messages.
    /// Each message has one object, reached under its step name and its Configure name.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RR : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell BTSRef;

        private ConfigureSIB1 m_SI1;
        private ConfigureSIB2 m_SI2;
        private ConfigureSIB3 m_SI3;
        private ConfigureSIB4 m_SI4;
        private ConfigureSI13 m_SI13;

        public RR(Cell instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_SI1 = new ConfigureSIB1(BTSRef);
            m_SI2 = new ConfigureSIB2(BTSRef);
            m_SI3 = new ConfigureSIB3(BTSRef);
            m_SI4 = new ConfigureSIB4(BTSRef);
            m_SI13 = new ConfigureSI13(BTSRef);
        }

        [Element(1)]
        public ConfigureSIB1 ConfigureSIB1 { get { return m_SI1; } }
        [Element(2)]
        public ConfigureSIB2 ConfigureSIB2 { get { return m_SI2; } }
        [Element(3)]
        public ConfigureSIB3 ConfigureSIB3 { get { return m_SI3; } }
        [Element(4)]
        public ConfigureSIB4 ConfigureSIB4 { get { return m_SI4; } }
        [Element(5)]
        public ConfigureSI13 ConfigureSI13 { get { return m_SI13; } }

        /// <summary>The cell's barred state, reached from its RR node as well.</summary>
        public BarredState BarredState { get { return BTSRef.BarredState; } }

        public SI1 SI1 { get { return m_SI1; } }
        public SI2 SI2 { get { return m_SI2; } }
        public SI3 SI3 { get { return m_SI3; } }
        public SI4 SI4 { get { return m_SI4; } }
        public SI13 SI13 { get { return m_SI13; } }
    }
}
