/*
 * Declares the query-step enums: verification labels, IP store-or-verify operations, and the same
 * three radio types found in ActionSteps.
 */
using DLTestCaseSteps.Util;
using DLTestCaseSteps.DTO;
using System.Windows.Forms;
using System.Drawing.Design;

namespace DLTestCaseSteps.QuerySteps
{
    public enum ENUM_VERIFY_LABLE { ToVerify, Verified };
    public enum ENUM_IP_OPERATION { StoreIP, VerifyIP };

    public enum ENUM_RAN_TYPE { LTE, eHRPD, C2K1xRTT };
}
