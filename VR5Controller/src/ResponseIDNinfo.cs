using AccessPointController;
using System.Collections.Generic;

namespace VR5Controller
{
    /// <summary>
    /// The identification line of a *IDN? reply.
    /// </summary>
    public class ResponseIDNinfo
    {
        public string Identity = "";

        public static ResponseIDNinfo Extract(List<string> Data)
        {
            Debug.WriteTrace("ResponseIDNinfo - Extract()");

            ResponseIDNinfo info = new ResponseIDNinfo();
            // Only a three-line reply is read, and its middle line is the identity. Any other
            // count leaves Identity empty.
            if (Data.Count == 3)
            {
                info.Identity = Data[1].Trim();
            }
            return info;
        }
    }
}
