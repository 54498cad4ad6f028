/*
 * Declares the three radio access network kinds, LTE, eHRPD and C2K1xRTT, in the action steps
 * namespace.
 */
using System.Drawing.Design;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.Interfaces;
using System.Windows.Forms;
using DLTestCaseSteps.Util;
using DLTestCaseSteps.ConfigurationSteps;
using System.ServiceModel;

namespace DLTestCaseSteps.ActionSteps
{
    public enum ENUM_RAN_TYPE { LTE, eHRPD, C2K1xRTT };
}
