/*
 * Distinguishes message-pattern rows that hold a message from rows that hold a timer.
 */
using DLTestCaseSteps.Interfaces;
using System.Drawing.Design;
using System.Windows.Forms;

namespace DLTestCaseSteps.DTO
{
    public enum MessagePatternRowType { Message, Timer };
}
