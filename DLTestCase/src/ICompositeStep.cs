using DevelopmentLibraryServices;

namespace DLTestCase
{
    /// <summary>
    /// A step made of steps (the test case, the engine, its phases and functions).
    /// </summary>
    public interface ICompositeStep
    {
        DLSResultEnum Execute();
    }
}
