using System;

namespace DevelopmentLibraryServices.SS
{
    public partial class SS
    {
        [NonSerialized]
        private global::DevelopmentLibraryServices.SS.Location.Location m_Location;

        /// <summary>
        /// The Location subtree (DLSMain.SS.Location: GNSS, WiFi, GSS record/playback, position engine), built on first use.
        /// </summary>
        [Element(6)]
        public global::DevelopmentLibraryServices.SS.Location.Location Location
        {
            get
            {
                if (m_Location == null)
                    m_Location = new global::DevelopmentLibraryServices.SS.Location.Location(DLSRef);
                return m_Location;
            }
        }
    }
}
