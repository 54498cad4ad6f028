using System;
using System.Collections;
using System.Drawing.Design;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// Base class for logging steps. Options, StartLogging and StopLogging all throw until a
    /// derived class overrides them, so calling them on the base is always an error.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public abstract class BaseLoggingStep : BaseStep, ILoggingStep, IStep
    {
        #region enum

        /// <summary>
        /// Options for a logging step
        /// </summary>
        public enum LoggingStepOption : int
        {
            /// <summary>
            /// An array of filters that specify what to listen for
            /// </summary>
            FILTER = 0,

            /// <summary>
            /// The frequency necessary, in seconds
            /// </summary>
            FREQUENCY = 1,

            /// <summary>
            /// The maximum number of elements to obtain
            /// </summary>
            MAX_ELEMENTS = 2,

            /// <summary>
            /// The maximum time allowed, in seconds
            /// </summary>
            MAX_TIMESPAN = 3
        };
        #endregion

        #region Fields

        /// <summary>
        /// True is logging is occurring.  Not initialized, must be set by child.
        /// </summary>
        protected bool m_IsLogging;

        /// <summary>
        /// Path to save logs.  Not initialized, must be set by child.
        /// </summary>
        protected string m_FilePath; 

        #endregion

        protected BaseLoggingStep()
        {
        }

        #region Component Properties
        [System.ComponentModel.Browsable(false)]
        public virtual Hashtable Options
        {
            get
            {
                // Both accessors throw, so serialising or binding this property fails unless a
                // derived class overrides it.
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        #endregion
        
        /// <summary>
        /// Starts the Logging Step
        /// </summary>
        /// <returns></returns>
        public virtual DLSResultEnum StartLogging()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Stops the Logging Step
        /// </summary>
        /// <returns></returns>
        public virtual DLSResultEnum StopLogging()
        {
            throw new Exception("The method or operation is not implemented.");
        }

     

    }
}
