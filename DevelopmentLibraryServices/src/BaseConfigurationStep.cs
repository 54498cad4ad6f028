using System;
using System.ComponentModel;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class BaseConfigurationStep : BaseStep, ICommitStep
	{		
        /// <summary>
        /// The editor and the test case set the step's parent here by reflection.
        /// </summary>
        protected object m_Parent;
        #region constractor
        protected BaseConfigurationStep()
        {
        }

        #endregion

        #region methods
        /// <summary>
        /// Commits every committable element, including ones held directly in an array, and keeps
        /// going after a failure so that each element still gets its Commit call.
        /// </summary>
        public virtual DLSResultEnum Commit()
        {
            // Success unless at least one element reports DLS_ERROR; other non-success results do
            // not change it.
            DLSResultEnum nRet  = DLSResultEnum.DLS_SUCCESS;

            // Only the members marked [Element] are committed, read once here: the step properties
            // that Elements also lists (for the editor's tree) hold steps that would send their
            // defaults.
            object[] oElements = GetAttributedElements(this, false);        
           
            foreach (object element in oElements) 
            {               
                if (element is ICommitStep)
                {
                    if (((ICommitStep)element).Commit() == DLSResultEnum.DLS_ERROR)
                        nRet = DLSResultEnum.DLS_ERROR;
                }
                else if (element is Array)
                {
                    foreach (object subElement in element as Array)
                    {
                        if (subElement is ICommitStep)
                        {
                            if (((ICommitStep)subElement).Commit() == DLSResultEnum.DLS_ERROR)
                                nRet = DLSResultEnum.DLS_ERROR;
                        }
                    }
                }
            }           
            return nRet;
        }

        /// <summary>
        /// Validate the specified array to ensure it will be accepted by the target 
        /// RF board
        /// </summary>
        /// <param name="SetArray">The array to be validated</param>
        /// <param name="MaxSize">The maximum size that target RF board requires</param>
        protected virtual void ValidateArray(object[] SetArray, int MaxSize)
        {
            // A null array is rejected rather than being treated as empty.
            if (SetArray == null)
            {
                throw new DLSException("Invalid Array!");
            }
            
            // A length equal to MaxSize is accepted; an empty array passes both checks.
            if (SetArray.Length > MaxSize)
                throw new DLSException("Array size is out of range.");
           
        }

        /// <summary>
        /// validate the settings for the array
        /// </summary>
        /// <param name="bSwitchOnArraySettings">
        /// If a step is just to provide the array settings for module, 
        /// bSwitchOnArraySettingsmust be false. If a step will also switch 
        /// on the array settings at the same time, then bSwitchOnArraySettings
        /// must be true.
        /// </param>
        protected virtual void ValidateArraySettings(bool bSwitchOnArraySettings)
        {
            if (!bSwitchOnArraySettings)
            {
            }
        }
      
       
        /// <summary>
        /// validate the settings for the single item
        /// </summary>
        /// <param name="bSwitchOnArraySettings">
        /// true if the array settings will be used for the single item; 
        /// otherwise it is false.
        /// </param>
        /// <param name="bCommitArraySettings">
        /// true if the array settings will be committed to the module;
        /// otherwise it is false. Note that, it is only applicable when 
        /// bSwitchOnArraySettings is false.
        /// </param>
        protected virtual void ValidateSingleSettings(bool bSwitchOnArraySettings, bool bCommitArraySettings)
        {
            if (bSwitchOnArraySettings && !bCommitArraySettings)
            {
            }
        }     

        #endregion

        #region properties
        /// <summary>
        /// Hidden from property grids, since it lists the step's own attributed members rather than
        /// a setting.
        /// </summary>
        [Browsable(false)]
        public override object[] Elements
        {
            get
            {
                return GetAttributedElements(this);
            }
        }
        #endregion

        #region protected methods
        protected override void InitializeVars()
		{
		}
        #endregion
    }
}
