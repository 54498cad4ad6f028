using DevelopmentLibraryServices;

namespace DLTestCase
{
    /// <summary>
    /// A step that steers the sequence (If, For, Try, CallFunction, Wait...).
    /// </summary>
    public interface IFlowControlStep
    {
        DLSResultEnum Execute();
    }
}
