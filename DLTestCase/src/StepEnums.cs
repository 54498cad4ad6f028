namespace DLTestCase
{
    /// <summary>
    /// Kind of step, as the test case XML names it in Type (the editor also edits Composite and
    /// SubSequence steps).
    /// </summary>
    public enum StepType
    {
        None,
        Configuration,
        Action,
        Query,
        Logging,
        FlowControl,
        Composite,
        Interactive,
        SubSequence
    }

    public enum RunModeType
    {
        Normal,
        Skip,
        Break
    }

    public enum ErrorHandlingType
    {
        Fail,
        Continue,
        ContinueButFail,
        Incomplete,
        Retry,
        Break
    }

    /// <summary>
    /// Order of the engine's composites (CEngine's constructor).
    /// </summary>
    public enum eCCompositeStepIndex
    {
        Configuration = 0,
        Test = 1,
        Cleanup = 2,
        Functions = 3
    }
}
