using System;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// The test case's step browser (DLTestCase BaseTestCase) walks DLSMain as a step whose
    /// elements are the SS tree and UEUtils, to list the DevelopmentLibraryServices steps.
    /// </summary>
    public partial class DLSMain : IStep, IElement
    {
        int IStep.SyncTimeOut { get; set; }

        bool IStep.RaiseException { set { } }

        Exception IStep.LastException { get { return null; } }

        object[] IElement.Elements { get { return new object[] { SS, UEUtils }; } }
    }
}
