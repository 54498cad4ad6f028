namespace DevelopmentLibraryServices
{
    /// <summary>
    /// Result of a DLS step
    /// </summary>
    public enum DLSResultEnum
    {
        /// <summary>
        /// Zero is success. Steps start at DLS_ERROR and switch to success only on completion.
        /// </summary>
        DLS_SUCCESS = 0,
        DLS_ERROR = 1,

        // The other names the steps, controllers and test cases use for the same two results.
        Pass = DLS_SUCCESS, Success = DLS_SUCCESS, SUCCESS = DLS_SUCCESS, Passed = DLS_SUCCESS, ePassed = DLS_SUCCESS,
        DLS_OK = DLS_SUCCESS, Dls_OK = DLS_SUCCESS, DLSOk = DLS_SUCCESS, DLS_PASS = DLS_SUCCESS, DLSPass = DLS_SUCCESS,
        dlsSUCCESS = DLS_SUCCESS, dlsTRUE = DLS_SUCCESS, dlsResultPass = DLS_SUCCESS, DLSResult_Pass = DLS_SUCCESS,
        DLSCommon_Result_Pass = DLS_SUCCESS, NoError = DLS_SUCCESS, Done = DLS_SUCCESS, Complete = DLS_SUCCESS,
        Continue = DLS_SUCCESS, Found = DLS_SUCCESS, DLSInvoked = DLS_SUCCESS,
        Fail = DLS_ERROR, Failed = DLS_ERROR, eFailed = DLS_ERROR, Failure = DLS_ERROR, FAILURE = DLS_ERROR,
        Error = DLS_ERROR, Dls_Error = DLS_ERROR, dlsFAILED = DLS_ERROR, dlsFALSE = DLS_ERROR, DLSResult_Fail = DLS_ERROR,
        DLSCommon_Result_Fail = DLS_ERROR, UserError = DLS_ERROR, NotFound = DLS_ERROR,
    }
}
