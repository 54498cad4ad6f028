/*
 * Query step whose settings all live on an inner GetSIPMessage object held in the inherited
 * sipMessage field. Every property reads from or writes through that object. When the object is
 * null, reads return a fixed default and writes are ignored. The constructor always creates it, so
 * the defaults show only if it is later cleared. Query hands straight to the base query, and
 * VerifyExists is pinned to Exists. The Extensions class adds a byte-to-string helper and
 * tolerance comparisons.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using DLTestCase;
using DLTestCaseSteps.Util;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS.Network;
using DLTestCaseSteps.QuerySteps;
using DLTestCaseSteps.ActionSteps;
using DLTestCaseSteps.DTO;

namespace DLTestCaseSteps.QuerySteps
{
    public class GetSIPMessageIPSec : BaseSIPMessageIPSec
    {
        #region Miscellaneous Parameters

        [Category("Misc")]
        [Description("SIP header matching the query conditions; otherwise no value.")]
        public string MessageBuffer
        {
            get
            {
                // The property reads assume sipMessage is a GetSIPMessage; the constructor stores
                // one.
                return sipMessage != null ? (sipMessage as GetSIPMessage).MessageBuffer : String.Empty;
            }
        }

        [Category("Misc")]
        public int InstanceID
        {
            get
            {
                return sipMessage != null ? (sipMessage as GetSIPMessage).InstanceID : 0;
            }
        }

        [Category("Conditions")]
        [Description("Which server to query for messages")]
        public int ServerNum
        {
            get
            {
                // Defaults to server 1 when there is no inner message.
                return sipMessage != null ? (sipMessage as GetSIPMessage).ServerNum : 1;
            }
            set
            {
                if (sipMessage != null)
                {
                    (sipMessage as GetSIPMessage).ServerNum = value;
                }
            }
        }

        #endregion Miscellaneous Parameters

        #region Conditions

        [Description("Direction for SIP message")]
        [Category("Conditions")]
        public override QueryPacketLog<SIPInfo>.TransferDirectionType Direction
        {
            get
            {
                // Reads the inner message's direction and converts between the two enums by
                // numeric value, so their members must line up by number; with no inner message
                // this reads as value 0.
                return (QueryPacketLog<SIPInfo>.TransferDirectionType)(sipMessage != null ? (int)(sipMessage as GetSIPMessage).Direction : 0);
            }
            set
            {
                if (sipMessage != null)
                {
                    // Sets the base direction first, then mirrors the same numeric value onto the
                    // inner message; both steps are skipped when there is no inner message.
                    base.Direction = value;
                    (sipMessage as GetSIPMessage).Direction = (SIPMessageDefinition.MessageDirection)value;
                }
            }
        }

        [Category("Conditions")]
        [Description("Query target type")]
        public SIPMessage.tagTargetType TargetType
        {
            get
            {
                return (SIPMessage.tagTargetType)(sipMessage != null ? (int)(sipMessage as GetSIPMessage).TargetType : 0);
            }
            set
            {
                if (sipMessage != null)
                    (sipMessage as GetSIPMessage).TargetType = value;
            }
        }

        public int TimeOut
        {
            get
            {
                // 60 is only the fallback used without an inner message; otherwise the inner
                // object's value is returned.
                return sipMessage != null ? (sipMessage as GetSIPMessage).TimeOut : 60;
            }
            set
            {
                if (sipMessage != null)
                    (sipMessage as GetSIPMessage).TimeOut = value;
            }
        }

        #region Options
        [Category("Options")]
        [Description("Time Tolerance for message query")]
        public int DelayMin
        {
            get
            {
                // Both delay bounds fall back to 0.
                return sipMessage != null ? (sipMessage as GetSIPMessage).DelayMin : 0;
            }
            set
            {
                if (sipMessage != null)
                    (sipMessage as GetSIPMessage).DelayMin = value;
            }
        }

        [Description("Time Tolerance for message query")]
        [Category("Options")]
        public int DelayMax
        {
            get
            {
                return sipMessage != null ? (sipMessage as GetSIPMessage).DelayMax : 0;
            }
            set
            {
                if (sipMessage != null)
                    (sipMessage as GetSIPMessage).DelayMax = value;
            }
        }

        #endregion

        #region Criteria

        [Category("Conditions")]
        [Description("Method Type of SIP message")]
        public SIPMessageDefinition.Method Method
        {
            get
            {
                // Method, like TargetType, is converted to its int and back, so a missing inner
                // message reads as the enum member numbered 0.
                return (SIPMessageDefinition.Method)(sipMessage != null ? (int)(sipMessage as GetSIPMessage).Method : 0);
            }
            set
            {
                if (sipMessage != null)
                {
                    (sipMessage as GetSIPMessage).Method = value;
                }
            }
        }

        [Category("Conditions - Criteria")]
        [Description("Header of SIP message")]
        public string Header
        {
            get
            {
                return sipMessage != null ? (sipMessage as GetSIPMessage).Header : String.Empty;
            }
            set
            {
                if (sipMessage != null)
                {
                    (sipMessage as GetSIPMessage).Header = value;
                }
            }
        }

        [Description("Value of SIP message")]
        [Category("Conditions - Criteria")]
        public string Value
        {
            get
            {
                return sipMessage != null ? (sipMessage as GetSIPMessage).Value : String.Empty;
            }
            set
            {
                if (sipMessage != null)
                {
                    (sipMessage as GetSIPMessage).Value = value;
                }
            }
        }

        [Description("Keep searching until matching message is found, or timeout occurs.\nThis feature is not applicable for the CURRENT method type.")]
        [Category("Misc")]
        public bool KeepSearching
        {
            get
            {
                return sipMessage != null ? (sipMessage as GetSIPMessage).KeepSearching : false;
            }
            set
            {
                if (sipMessage != null)
                    (sipMessage as GetSIPMessage).KeepSearching = value;
            }
        }
        #endregion

        #endregion Conditions

        [Browsable(false)]
        public override QueryPacketLog<SIPInfo>.VerifyExistsType VerifyExists
        {
            // The check is fixed to Exists and hidden from the property grid; having no setter, it
            // cannot be changed through this class.
            get
            {
                return QueryPacketLog<SIPInfo>.VerifyExistsType.Exists;
            }
        }

        public GetSIPMessageIPSec()
        {
            // Creating the inner message here is what makes every forwarding property above live
            // from the start.
            sipMessage = new GetSIPMessage();
        }

        public override DLSResultEnum Query()
        {
            // No extra checks; the result of the base query is passed back unchanged.
            DLSResultEnum result = base.Query();
            return result;
        }
    }

    // Extension methods
    static class Extensions
    {
        internal static string GetString(this byte[] data)
        {
            // Code page 28591 is ISO-8859-1, which maps each byte 0-255 to the character with the
            // same code, so bytes convert one-to-one with no decoding errors.
            System.Text.Encoding encodeing = System.Text.Encoding.GetEncoding(28591);
            return encodeing.GetString(data);
        }

        public static bool AboutEqual(this int value1, int value2, int tolerance)
        {
            // The comparison is strict: 5 and 7 with tolerance 2 give false, and with tolerance 3
            // give true; a tolerance of 0 or below is never met.
            return Math.Abs(value1 - value2) < tolerance;
        }

        public static bool AboutEqual(this double value1, double value2, double tolerance)
        {
            return Math.Abs(value1 - value2) < tolerance;
        }

        public static bool AboutEqual(this double value1, int value2, int tolerance)
        {
            // In this mixed overload the int converts to double before subtracting, so 4.5 against
            // 5 with tolerance 1 gives true.
            return Math.Abs(value1 - value2) < tolerance;
        }
    }
}
