using System;
using System.Runtime.InteropServices;
namespace DevelopmentLibraryServices
{
    /// <summary>
    /// Custom developer can extend this class for implmenting own Probe classes
    /// </summary>
    [Serializable]
    [ClassInterface(
        ClassInterfaceType.AutoDual)]
    public abstract class BaseActionStep : BaseStep, IActionStep
    {
        /// <summary>
        /// The editor and the test case set the step's parent here by reflection.
        /// </summary>
        protected object m_Parent;
        #region Public Constructors Area..
        /// <summary>
        /// Protected so only derived steps can be constructed.
        /// </summary>
        protected BaseActionStep() { }
        #endregion

        #region Public Methods Area...
        /// <summary>
        /// Invoke method should be implemented in each probe that need to override.
        /// </summary>
        public virtual DLSResultEnum Invoke() { throw new Exception("The method or operation is not implemented."); }
        #endregion
    }
}
