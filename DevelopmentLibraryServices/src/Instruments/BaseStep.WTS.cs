using System;
using System.Xml.Linq;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// The WTS members of the step base: the bridge the WTS instrument sends its DLAPI commands
    /// through, and the check of the WTS reply.
    /// </summary>
    public abstract partial class BaseStep
    {
        internal static WTSAdaptor.Connector convert = WTSAdaptor.Connector.GetConnectorInstance();

        /// <summary>
        /// Sends one WTS command line through the bridge: DLS_ERROR when no reply came back,
        /// otherwise the reply's status as CommonHandlingWTSResponse reads it.
        /// </summary>
        internal static DLSResultEnum ConvertToWTS(string Command)
        {
            string sRetBuffer = "";
            DLSLogging.InstrumentTrace("Sending WTS Command " + Command);
            if (convert.SendWTSCommand(Command, ref sRetBuffer) != 0)
                return DLSResultEnum.DLS_ERROR;
            string Results;
            return CommonHandlingWTSResponse(Command, sRetBuffer, out Results);
        }

        /// <summary>
        /// Reads the Status of a WTS reply (attribute or element): "Success" gives DLS_SUCCESS,
        /// anything else, or a reply that is not XML, DLS_ERROR. Results holds the status text.
        /// </summary>
        internal static DLSResultEnum CommonHandlingWTSResponse(string APIName, string Response, out string Results)
        {
            Results = Response;
            try
            {
                XElement root = XElement.Parse(Response);
                XAttribute statusAttribute = root.Attribute("Status");
                XElement statusElement = root.Element("Status");
                string status = statusAttribute != null ? statusAttribute.Value : (statusElement != null ? statusElement.Value : null);
                if (status == null)
                    return DLSResultEnum.DLS_ERROR;
                Results = status;
                return status.Equals("Success", StringComparison.OrdinalIgnoreCase) ? DLSResultEnum.DLS_SUCCESS : DLSResultEnum.DLS_ERROR;
            }
            catch (System.Xml.XmlException)
            {
                return DLSResultEnum.DLS_ERROR;
            }
        }
    }
}
