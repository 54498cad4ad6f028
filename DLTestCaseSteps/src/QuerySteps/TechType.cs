/*
 * Lists the four technologies LTE, UMTS, GSM and CDMA in the query steps namespace.
 */
using System.Xml.Serialization;
using DLTestCaseSteps.DTO;
using PacketDotNet;
using SharpPcap;
using System.Windows.Forms;
using DLTestCaseSteps.Interfaces;

namespace DLTestCaseSteps.QuerySteps
{
    public enum TechType { LTE, UMTS, GSM, CDMA };
}
