using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// One eNodeB of the LTE subtree (DLSMain.SS.LTE.eNodeB[i]): its PHY, MAC, RRC, RLC and NAS
    /// step groups and the steps that act on the whole eNodeB. Steps are built on first use, with
    /// this eNodeB (or its group) as owner.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class eNodeB : BaseConfigurationStep
    {
        [NonSerialized]
        internal LTE LTERef;
        internal int eNodeBIndex;

        private PHY m_PHY;
        private MAC m_MAC;
        private RRC m_RRC;
        private RLC m_RLC;
        private NAS m_NAS;

        public eNodeB(LTE instance, int index)
        {
            LTERef = instance;
            eNodeBIndex = index;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_PHY = new PHY(this);
            m_MAC = new MAC(this);
            m_RRC = new RRC(this);
            m_RLC = new RLC(this);
            m_NAS = new NAS(this);
        }

        public PHY PHY { get { return m_PHY; } }
        public MAC MAC { get { return m_MAC; } }
        public RRC RRC { get { return m_RRC; } }
        public RLC RLC { get { return m_RLC; } }
        public NAS NAS { get { return m_NAS; } }

        /// <summary>
        /// Removes the empty elements (no text, no children) under val, as the editor writes an
        /// unset field; the position of each among its siblings is added to deletedNodes, in
        /// document order.
        /// </summary>
        internal void CleanupEmptyNodes(ref XmlNode val, ref ArrayList deletedNodes)
        {
            if (val == null)
                return;
            ArrayList empty = new ArrayList();
            foreach (XmlNode child in val.SelectNodes(".//*"))
            {
                if (!child.HasChildNodes && (child.Attributes == null || child.Attributes.Count == 0 || child.Attributes["nil", "http://www.w3.org/2001/XMLSchema-instance"] != null))
                    empty.Add(child);
            }
            foreach (XmlNode node in empty)
            {
                int pos = 0;
                for (XmlNode n = node.PreviousSibling; n != null; n = n.PreviousSibling)
                {
                    if (n.NodeType == XmlNodeType.Element)
                        pos++;
                }
                deletedNodes.Add(pos);
                node.ParentNode.RemoveChild(node);
            }
        }

        /// <summary>
        /// True when val holds a list of field sets (an element named ...FieldSets with entries).
        /// </summary>
        internal bool CheckForFieldSets(XmlNode val)
        {
            if (val == null)
                return false;
            foreach (XmlNode child in val.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element && child.LocalName.EndsWith("FieldSets") && child.SelectNodes("*").Count > 0)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The physical layer steps of one eNodeB (eNodeB[i].PHY).
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class PHY : BaseConfigurationStep
    {
        [NonSerialized]
        internal eNodeB eNodeBRef;

        public PHY(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// The MAC scheduler steps of one eNodeB (eNodeB[i].MAC).
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class MAC : BaseConfigurationStep
    {
        [NonSerialized]
        internal eNodeB eNodeBRef;

        public MAC(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// The RRC steps of one eNodeB (eNodeB[i].RRC): system information, identifiers, security,
    /// connection release and state.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class RRC : BaseConfigurationStep
    {
        [NonSerialized]
        internal eNodeB eNodeBRef;

        public RRC(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// The RLC steps of one eNodeB (eNodeB[i].RLC).
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class RLC : BaseConfigurationStep
    {
        [NonSerialized]
        internal eNodeB eNodeBRef;

        public RLC(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// The NAS steps of one eNodeB (eNodeB[i].NAS).
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class NAS : BaseConfigurationStep
    {
        [NonSerialized]
        internal eNodeB eNodeBRef;

        public NAS(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
    }
}
