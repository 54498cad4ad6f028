using System;

namespace DevelopmentLibraryServices.SS
{
    public partial class SS
    {
        [NonSerialized]
        private global::DevelopmentLibraryServices.SS.CoreNetwork.CoreNetwork m_CoreNetwork;

        /// <summary>
        /// The core network subtree (DLSMain.SS.CoreNetwork): PDNs, bearers, P-GW, ePDG and IMS
        /// core steps, built on first use.
        /// </summary>
        [Element(4)]
        public global::DevelopmentLibraryServices.SS.CoreNetwork.CoreNetwork CoreNetwork
        {
            get
            {
                if (m_CoreNetwork == null)
                    m_CoreNetwork = new global::DevelopmentLibraryServices.SS.CoreNetwork.CoreNetwork(DLSRef);
                return m_CoreNetwork;
            }
        }

        [NonSerialized]
        private global::DevelopmentLibraryServices.SS.Network.Network m_Network;

        /// <summary>
        /// The IMS network subtree (DLSMain.SS.Network), built on first use.
        /// </summary>
        [Element(5)]
        public global::DevelopmentLibraryServices.SS.Network.Network Network
        {
            get
            {
                if (m_Network == null)
                    m_Network = new global::DevelopmentLibraryServices.SS.Network.Network(DLSRef);
                return m_Network;
            }
        }
    }
}
