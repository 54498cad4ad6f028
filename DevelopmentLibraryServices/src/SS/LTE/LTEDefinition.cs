using System;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Names shared by the LTE steps: the subscriber they read the LTE result queue as, the
    /// search and query orders of their queries, the result and target enums they report, and
    /// the attributes that mark the steps and properties the automation layer may reach.
    /// </summary>
    public static class LTEDefinition
    {
        /// <summary>
        /// The subscriber name the LTE queries read the LTE event result queue under.
        /// </summary>
        public const string ResQSubscriber = "LTE";

        /// <summary>
        /// The first four share their values with Instruments.SearchOrderEnum, which they are cast to.
        /// </summary>
        public enum SearchCriterionEnum
        {
            FindFirst = 0,
            FindLast = 1,
            FindNext = 2,
            FindPrev = 3,
            UseCurrent,
            RRCStateConnected
        }

        public enum QueryTypeEnum
        {
            FindFirstResult,
            FindNextResult,
            FindLastResult,
            FindPreviousResult
        }

        public enum Result
        {
            Pass,
            Fail,
            No_Result
        }

        /// <summary>
        /// A handover source or target as a query reports it.
        /// </summary>
        public enum HandoverTargetIdEnum
        {
            Target_NotApplicable,
            Target_EUTRAN_1,
            Target_EUTRAN_2,
            Target_UTRAN_1,
            Target_UTRAN_2,
            Target_GERAN_1,
            Target_GERAN_2,
            Target_UTRAN_CELL_ID_1,
            Target_UTRAN_CELL_ID_2,
            Target_UTRAN_CELL_ID_3,
            Target_UTRAN_CELL_ID_4,
            Target_UTRAN_CELL_ID_5,
            Target_UTRAN_CELL_ID_6,
            Target_LTE_eNodeB1,
            Target_LTE_eNodeB2,
            Target_LTE_eNodeB3,
            Target_LTE_eNodeB4
        }

        /// <summary>
        /// The unit of a GPRS timer (3GPP TS 24.008 GPRS timer IE).
        /// </summary>
        public enum GPRSTimerUnitEnum
        {
            GPRSTimerUnit_2Seconds = 0,
            GPRSTimerUnit_1Minute = 1,
            GPRSTimerUnit_Decihours = 2,
            GPRSTimerUnit_Deactivated = 7
        }

        public enum RadioTechnologyEnum
        {
            RadioTechnology_eutra,
            RadioTechnology_utra_FDD,
            RadioTechnology_utra_TDD,
            RadioTechnology_geran,
            RadioTechnology_cdma2000
        }

        [Flags]
        public enum AttributeEnum
        {
            Invoke = 1,
            Independent = 2
        }

        /// <summary>
        /// The names the automation layer knows the accessible steps and properties by.
        /// </summary>
        public enum APALClassNameEnum
        {
            ssLTEeNodeBConfigureBandwidth,
            ssLTEeNodeBConfigureBandwidth_DownlinkBandWidth,
            ssLTEeNodeBConfigureBandwidth_UplinkBandWidth,
            ssLTEeNodeBInitiateSendDLNASGenericTransportMessage,
            ssLTEeNodeBInitiateSendDLNASGenericTransportMessage_SystemFrameNo,
            ssLTEeNodeBInitiateSendDLNASGenericTransportMessage_SubFrameNo,
            ssLTEeNodeBInitiateSendDLNASGenericTransportMessage_MsgContainer,
            ssLTEeNodeBInitiateSendDLNASGenericTransportMessage_ContainerType,
            ssLTEeNodeBInitiateSendDLNASGenericTransportMessage_AdditionalInfo
        }

        /// <summary>
        /// Marks a step class the automation layer may reach, under its name.
        /// </summary>
        [AttributeUsage(AttributeTargets.Class)]
        public class AccessibleAPI : Attribute
        {
            public readonly APALClassNameEnum Name;
            public AccessibleAPI(APALClassNameEnum name)
            {
                Name = name;
            }
        }

        /// <summary>
        /// Marks a property of an accessible step, under its name.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class AccessibleProperty : Attribute
        {
            public readonly APALClassNameEnum Name;
            public AccessibleProperty(APALClassNameEnum name)
            {
                Name = name;
            }
        }

        /// <summary>
        /// Marks how the automation layer calls a member: invoked, or independent of the others.
        /// </summary>
        [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property)]
        public class APAttribute : Attribute
        {
            public readonly AttributeEnum Attributes;
            public APAttribute(AttributeEnum attributes)
            {
                Attributes = attributes;
            }
        }

        /// <summary>
        /// Splits a protocol tester SCPI reply "result,description" into its result code and its
        /// description (quotes removed). A reply with no comma is all result code.
        /// </summary>
        public static void GetResultAndDescriptionFromPTSCPICmdResp(string response, out string result, out string description)
        {
            result = null;
            description = null;
            if (response == null)
                return;
            int comma = response.IndexOf(',');
            if (comma < 0)
            {
                result = response.Trim();
                return;
            }
            result = response.Substring(0, comma).Trim();
            description = response.Substring(comma + 1).Trim().Trim('"');
        }
    }
}
