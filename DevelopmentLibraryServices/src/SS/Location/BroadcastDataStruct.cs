using System;

namespace DevelopmentLibraryServices.SS.Location
{
    /// <summary>
    /// Structure specifying the supported ESLP DataBroadcast messages
    /// </summary>
    public struct BroadcastDataStruct
    {
        /// <summary>
        /// Type of event  (1 - fax, 2 - voice, 3 - pager, 4 - email, 5 - other)
        /// </summary>
        public int type;
        /// <summary>
        /// Text of DataBroadcast message
        /// </summary>
        public string text;
    }
}
