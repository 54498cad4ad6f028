using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Groups the MAC-layer configuration steps of one cell; each step is built once here against
    /// the same cell and is committed on its own.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    /// <summary>
    /// Allows to configure or query the MAC entity on network elements
    /// </summary>
    public class MAC : BaseConfigurationStep
    {
        /// <summary>
        /// Not serialized, so a deserialized instance has no cell reference until one is assigned
        /// again.
        /// </summary>
        [NonSerialized()]
        internal Cell CellRef = null;

        /// <summary>
        /// These five fields alias step objects created in the constructor rather than holding
        /// separate state, so a change made through either name is seen through the other.
        /// </summary>
        MACehsConfiguration m_MACEntity;
        MAChsHARQMemory m_HARQMemory;
        MAChsHARQRetransmissions m_HARQRetransmissions;
        MAChsRepetitionFactors m_RepetitionFactors;
        MAChsScheduler m_Scheduler;

        ConfigureMACehsBehavior m_CfgMACehsBehavior;
        ConfigureMAChsHARQMemory m_CfgMAChsHARQMem;
        ConfigureMAChsHARQRetransmissions m_CfgMAChsHARQRetrans;
        ConfigureMAChsRepetitionFactors m_CfgMAChsRepetitionFactors;
        ConfigureMAChsScheduler m_CfgMAChsScheduler ;
        ConfigureCQItoTFRCMapping m_CQItoTFRCMapping;
        ConfigureTBSSelectionMethod m_TBSSelectionMethod;
        ConfigureMACeScheduler m_MACeScheduler;
        ConfigureAGCHCustomPattern m_MACeAGCHCustomPattern;
        ConfigureRGCHCustomPattern m_MACeRGCHCustomPattern;
        ConfigureHICHCustomPattern m_MACeHICHCustomPattern;

        ConfigureETFCIPowerOffsetMap m_EDCHETFCIPOTable;

 
        /// <summary>
        /// Hidden from serialization, the editor and COM; the same objects stay reachable through
        /// the Configure* properties below.
        /// </summary>
        [XmlIgnore]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public MACehsConfiguration MACehsConfiguration
        {
            get { return m_MACEntity; }
        }

        [XmlIgnore]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public MAChsHARQMemory MAChsHARQMemory
        {
            get { return m_HARQMemory; }
        }

        [XmlIgnore]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public MAChsHARQRetransmissions MAChsHARQRetransmissions
        {
            get { return m_HARQRetransmissions; }
        }

        [XmlIgnore]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public MAChsRepetitionFactors MAChsRepetitionFactors
        {
            get { return m_RepetitionFactors; }
        }

        [XmlIgnore]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public MAChsScheduler MAChsScheduler
        {
            get { return m_Scheduler; }
        }

        /// <summary>
        /// This Object represents the properties that need configuration when performing the ConfigureMACehsBehavior function call.
        /// </summary>
        public ConfigureMACehsBehavior ConfigureMACehsBehavior
        {
            get { return m_CfgMACehsBehavior; }
        }

        /// <summary>
        /// This Object represents the properties that need configuration when performing the ConfigureMAChsHARQMemory function call.
        /// </summary>
        public ConfigureMAChsHARQMemory ConfigureMAChsHARQMemory
        {
            get { return m_CfgMAChsHARQMem; }
        }

        /// <summary>
        /// This Object represents the properties that need configuration when performing the ConfigureMAChsHARQRetransmissions function call.
        /// </summary>
        public ConfigureMAChsHARQRetransmissions ConfigureMAChsHARQRetransmissions
        {
            get { return m_CfgMAChsHARQRetrans; }
        }

        /// <summary>
        /// This Object represents the properties that need configuration when performing the ConfigureMAChsRepetitionFactors function call.
        /// </summary>
        public ConfigureMAChsRepetitionFactors ConfigureMAChsRepetitionFactors
        {
            get { return m_CfgMAChsRepetitionFactors; }
        }

        /// <summary>
        /// This Object represents the properties that need configuration when performing the ConfigureMAChsScheduler function call.
        /// </summary>
        public ConfigureMAChsScheduler ConfigureMAChsScheduler
        {
            get { return m_CfgMAChsScheduler; }
        }

        /// <summary>
        /// This Object represents the properties that need configuration when performing the ConfigureTBSSelectionMethod function call.
        /// </summary>
        public ConfigureTBSSelectionMethod ConfigureTBSSelectionMethod
        {
            get { return m_TBSSelectionMethod; }
        }

        /// <summary>
        /// This Object represents the properties that need configuration when performing the ConfigureCQItoTFRCMapping function call.
        /// </summary>
        public ConfigureCQItoTFRCMapping ConfigureCQItoTFRCMapping
        {
            get { return m_CQItoTFRCMapping; }
        }

        /// <summary>
        /// This Object represents the properties that need configuration when performing the ConfigureMACeScheduler function call.
        /// </summary>
        public ConfigureMACeScheduler ConfigureMACeScheduler
        {
            get { return m_MACeScheduler; }
        }

        /// <summary>
        /// This Object represents the properties that need configuration when performing the ConfigureAGCHCustomPattern function call.
        /// </summary>
        public ConfigureAGCHCustomPattern ConfigureAGCHCustomPattern
        {
            get { return m_MACeAGCHCustomPattern; }
        }

        /// <summary>
        /// This Object represents the properties that need configuration when performing the ConfigureRGCHCustomPattern function call.
        /// </summary>
        public ConfigureRGCHCustomPattern ConfigureRGCHCustomPattern
        {
            get { return m_MACeRGCHCustomPattern; }
        }

        /// <summary>
        /// This Object represents the properties that need configuration when performing the ConfigureHICHCustomPattern function call.
        /// </summary>
        public ConfigureHICHCustomPattern ConfigureHICHCustomPattern
        {
            get { return m_MACeHICHCustomPattern; }
        }

        /// <summary>
        /// This Object represents the properties that need configuration when performing the ConfigureETFCIPowerOffsetMap function call.
        /// </summary>
        public ConfigureETFCIPowerOffsetMap ConfigureETFCIPowerOffsetMap
        {
            get { return m_EDCHETFCIPOTable; }
        }


        /// <summary>
        /// Every step receives the same cell instance, so all of them address the same cell when
        /// they commit.
        /// </summary>
        public MAC(Cell instance)

        {
            CellRef = instance;
            m_CfgMAChsRepetitionFactors = new ConfigureMAChsRepetitionFactors(instance);
            m_CfgMAChsHARQRetrans = new ConfigureMAChsHARQRetransmissions(instance);
            m_CfgMAChsHARQMem = new ConfigureMAChsHARQMemory(instance);
            m_CfgMACehsBehavior = new ConfigureMACehsBehavior(instance);
            m_CfgMAChsScheduler         = new ConfigureMAChsScheduler(instance);
            m_TBSSelectionMethod        = new ConfigureTBSSelectionMethod(instance);
            m_CQItoTFRCMapping          = new ConfigureCQItoTFRCMapping(instance);
            m_MACeScheduler = new ConfigureMACeScheduler(instance);
            m_MACeAGCHCustomPattern = new ConfigureAGCHCustomPattern(instance);
            m_MACeRGCHCustomPattern = new ConfigureRGCHCustomPattern(instance);
            m_MACeHICHCustomPattern = new ConfigureHICHCustomPattern(instance);

            m_EDCHETFCIPOTable = new ConfigureETFCIPowerOffsetMap(instance);

            // These assignments must come after the step objects exist; if they moved earlier, the
            // aliases would stay null.
            m_MACEntity = m_CfgMACehsBehavior;
            m_HARQMemory = m_CfgMAChsHARQMem;
            m_HARQRetransmissions = m_CfgMAChsHARQRetrans;
            m_RepetitionFactors = m_CfgMAChsRepetitionFactors;
            m_Scheduler = m_CfgMAChsScheduler;

            // Marks everything dirty so the first commit sends the full configuration.
            Initializevars();
        }

        private void Initializevars()
        {
            SetDirtyBits(true);
        }


        /// <summary>
        /// Empty here, so the dirty state of the child steps is untouched; each step keeps its own
        /// flag.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
        }

        /// <summary>
        /// Commits only through the base class; the child steps are not committed from here.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            return base.Commit();
        }
    }

}
