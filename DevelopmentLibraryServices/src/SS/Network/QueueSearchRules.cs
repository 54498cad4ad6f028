#region Using Directives


#endregion

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// Defines queue search rules
    /// </summary>
    public class QueueSearchRules
    {
        #region Public Enums
        /// <summary>
        /// Queue Navigation Methods
        /// </summary>
        public enum QueueNavigationMethod
        {
            /// <summary>
            /// Explicit values keep each method's numeric code fixed if entries are reordered.
            /// </summary>
            FindNext = 0,
            FindPrevious=1,
            FindFirst=2,
            FindLast=3,
        };
        #endregion
        #region Private Members
        /// <summary>
        /// Queue navigation Method
        /// </summary>
        private QueueNavigationMethod m_SearchMethod = QueueNavigationMethod.FindNext;
        /// <summary>
        /// False means searches move from the queue object's operation index, not from the calling
        /// class's own queue index.
        /// </summary>
        private bool m_UseInternalQueuePointer = false;
        #endregion
        #region Public Configurable Parameters
        #region Properties
        /// <summary>
        /// Queue navigation Method
        /// </summary>
        public QueueNavigationMethod SearchMethod
        {
            get
            {
                return this.m_SearchMethod;
            }
            set
            {
                this.m_SearchMethod = value;
            }
        }

        /// <summary>
        /// Indicates whether to use internal q pointer or not
        /// </summary>
        /// <remarks>
        /// If this is true, the search will be operated from each class's Q index.
        /// If false, then the internal Q search will not be executed from the Q index
        /// .e.g: <br> 
        /// If this is set to TRUE, .Previous() from the class means - go to the previous of the index of the class <br>
        /// If this is set to FALSE, .Previous() from the class means - go to the previous of the OPERATION INDEX of the Q object <br>
        /// </remarks>
        public bool UseInternalQueuePointer
        {
            get
            {
                return this.m_UseInternalQueuePointer;
            }
            set
            {
                this.m_UseInternalQueuePointer = value;
            }
        }
        #endregion
        #endregion
        #region Main Methods
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Method">Defines queue navigation method</param>
        /// <param name="UseInternalQueuePointer">Indicates whether to use queue pointer internally or not</param>
        public QueueSearchRules(QueueNavigationMethod Method=QueueNavigationMethod.FindNext, bool UseInternalQueuePointer = false)
        {
            this.SearchMethod = Method;
            this.UseInternalQueuePointer = UseInternalQueuePointer;
        }
        public override string ToString()
        {
            // Prints the enum member name, such as FindNext, not its number.
            return string.Format("Search Method = {0}, UseInternalQPointer = {1}", this.m_SearchMethod, this.m_UseInternalQueuePointer);
        }
        #endregion
    }
}
