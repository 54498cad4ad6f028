/*
 * Defines three serializable step types on BaseStepEx, one each for action, config and query,
 * implementing the matching DevelopmentLibraryServices interfaces. Each entry method (Invoke,
 * Commit, Query) only clears Tag and the inherited m_ToBeDone and m_IsDone flags, then returns
 * DLSInvoked. The methods are virtual, so derived steps can replace that reset with their own
 * work.
 */
using System;
using System.Runtime.CompilerServices;

namespace DLTestCase
{
   [Serializable()]
   public class CAction : BaseStepEx, DevelopmentLibraryServices.IActionStep
   {
      #region "Constructors"
#pragma warning disable 169
      /// <summary>
      /// Being protected, this constructor is reachable only from derived classes, so other code
      /// must pass a parent to the public constructor.
      /// </summary>
      protected CAction()
      {
         //Do not allow default constructor
      }
#pragma warning restore 169
      public CAction(object parent):base(parent)
      {
      }
      #endregion

      #region "IActionStep Interface"
      public virtual DevelopmentLibraryServices.DLSResultEnum Invoke()
      {
         // Tag and both flags are cleared on every call, so repeated invocations leave the step in
         // the same reset state.
         Tag        = null;
         m_ToBeDone = false;
         m_IsDone   = false;
         return (DevelopmentLibraryServices.DLSResultEnum.DLSInvoked );
      }
     #endregion
   }

   [Serializable()]
   public class CConfig : BaseStepEx, DevelopmentLibraryServices.ICommitStep
   {
      #region "Constructors"
#pragma warning disable 169
      protected CConfig()
      {
         //Do not allow default constructor
      }
#pragma warning restore 169
      public CConfig(object parent):base(parent)
      {
      }
      #endregion

      #region "ICommitStep Interface"
      public virtual DevelopmentLibraryServices.DLSResultEnum Commit()
      {
         Tag        = null;
         m_ToBeDone = false;
         m_IsDone   = false;
         return (DevelopmentLibraryServices.DLSResultEnum.DLSInvoked );
      }
      #endregion
   }


   [Serializable()]
   public class CQuery : BaseStepEx, DevelopmentLibraryServices.IQueryStep
   {
      protected bool m_Passed = false;
      protected bool m_OnQuery = false;
      protected string m_ErrMsg = "";
      /// <summary>
      /// Starts at int.MaxValue, the largest value an int can hold.
      /// </summary>
      protected int m_nMaxTriggerCount = int.MaxValue;
      #region "Constructors"
#pragma warning disable 169
      protected CQuery()
      {
         //Do not allow default constructor
      }
#pragma warning restore 169
      public CQuery(object parent):base(parent)
      {
      }
      #endregion

      #region "IQueryStep Interface"
      /// <summary>
      /// Like Invoke and Commit, this only resets state before returning DLSInvoked.
      /// </summary>
      public virtual DevelopmentLibraryServices.DLSResultEnum Query()
      {
         Tag        = null;
         m_ToBeDone = false;
         m_IsDone   = false;
         return (DevelopmentLibraryServices.DLSResultEnum.DLSInvoked );
      }

      /// <summary>
      /// Browsable(true) lets a PropertyGrid show this property, while the two timestamp properties
      /// below are hidden with Browsable(false).
      /// </summary>
      [System.ComponentModel.Browsable(true), System.ComponentModel.Description("Indicates the outcome of the query once the query has completed (true equates to failure).")]
      public virtual bool Error
      {
         get
         {
            throw new Exception( "The method or operation is not implemented.");
         }
      }

      [System.ComponentModel.Browsable(false)]
      public virtual System.DateTime TimeStamp
      {
         get
         {
            throw new Exception("The method or operation is not implemented.");
         }
      }
      [System.ComponentModel.Browsable(false)]
      public virtual string TimeStampAsString
      {
         get
         {
            throw new Exception("The method or operation is not implemented.");
         }
      }
      #endregion
   }
}
