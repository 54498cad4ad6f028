using System;

namespace DevelopmentLibraryServices.SS
{
    public partial class SS
    {
        /// <summary>
        /// Not serialized, so after deserialization the field is null and the getter below builds a
        /// fresh subtree from DLSRef.
        /// </summary>
        [NonSerialized]
        private global::DevelopmentLibraryServices.SS.ChannelEmulator.ChannelEmulator m_ChannelEmulator;

        /// <summary>
        /// The channel emulator subtree (DLSMain.SS.ChannelEmulator: its 16 channels), built on first use.
        /// </summary>
        [Element(7)]
        public global::DevelopmentLibraryServices.SS.ChannelEmulator.ChannelEmulator ChannelEmulator
        {
            get
            {
                if (m_ChannelEmulator == null)
                    m_ChannelEmulator = new global::DevelopmentLibraryServices.SS.ChannelEmulator.ChannelEmulator(DLSRef);
                return m_ChannelEmulator;
            }
        }
    }
}
