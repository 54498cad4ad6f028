/*
 * Says whether a timing value is relative or absolute.
 */
using DLTestCaseSteps.Interfaces;

namespace DLTestCaseSteps.DTO
{
    public enum TimingType { Relative, Absolute};
}
