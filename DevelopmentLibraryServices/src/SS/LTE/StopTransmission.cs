/*
 * Hidden action step whose Invoke always ends in an exception: the switch on the platform type has
 * only a default case, which throws, and the catch replaces that exception with a general one.
 */
using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Serializable]
    // Hide this class on DLS Menu
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class StopTransmission: BaseActionStep
    {
        [NonSerialized]
        private DLSMain DLSRef;

        public StopTransmission(DLSMain instance)
        {
            // Invoke reads the platform type through this reference.
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retCode = DLSResultEnum.DLS_ERROR;
            try
            {
                switch (DLSRef.m_PlatformType)
                {
                    default:
                        throw new Exception("StopTransmission.Invoke not supported for Selected Platform");
                }
            }
            catch
            {
                // The bare catch drops the inner exception and its platform message.
                throw new Exception("Error occurred during StopTransmission Invoke");
            }

            return retCode;
        }
    }
}
