/*
 * Abstract base for steps that read state back from the instrument rather than configure it. Query
 * and the Error, TimeStamp and TimeStampAsString getters all throw an Exception unless a subclass
 * overrides them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public abstract class BaseQueryStep : BaseStep, IQueryStep, IStep, IElement
	{
		/// <summary>
		/// The editor and the test case set the step's parent here by reflection.
		/// </summary>
		protected object m_Parent;
		/// <summary>
		/// Subclasses set this when a Query completes; ActiveSet reports Error as its negation.
		/// </summary>
		protected bool Synced;
		protected bool m_OnQuery;
		/// <summary>
		/// Starts empty rather than null, so subclasses can append to or compare it without a null
		/// check.
		/// </summary>
		protected string m_ErrMsg = "";
		protected int m_nMaxTriggerCount = int.MaxValue;

		protected BaseQueryStep()
		{
		}

		public virtual DLSResultEnum Query()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		[Description("Indicates the outcome of the query after query is completed.")]
		[Browsable(true)]
		public virtual bool Error
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		[Browsable(false)]
		public virtual DateTime TimeStamp
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		[Browsable(false)]
		public virtual string TimeStampAsString
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}
	}
}
