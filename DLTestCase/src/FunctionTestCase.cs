/*
 * Defines the flow-control steps of a test case: function calls, If/Else/End, For loops with Break
 * and Continue, Try/Catch, waits, aborts, returns and trace messages. Opening steps (IfThen, For,
 * Try) do not run their bodies themselves. They scan the parent composite's Steps array from their
 * own index with FindEndIndx to find the matching Else, Catch, Break, Continue and End. They then
 * write m_NextIndx on themselves and on those partner steps, and NextIndx exposes the index to
 * execute next. Partner steps only return Success, so their jumps depend on values their opener
 * wrote earlier. CallFunction resolves a function block from the engine's Steps[3] by 1-based
 * index or by name, then runs it inline or on a new thread.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Threading;
using DevelopmentLibraryServices;

namespace DLTestCase
{
    /// <summary>
    /// CompositeStep:Function represent a function steps. Will be instantiated by the Function Template
    /// </summary>
    [Serializable]
    public class CFunctionSteps : CCompositeStep           
    {
        protected CFunctionSteps() { }
        public CFunctionSteps(object parent) : base(parent) { }
       
        /// <summary>
        /// For Function constructor 
        /// </summary>
        /// <param name="val"></param>
        public override void Copy(XmlNode val)
        {
            // Rebuilds m_Elements from the children of val's first child node; any earlier
            // elements are discarded. Each child becomes a new CCompositeStep parented to this
            // step and copies its own node, so a first child with three children yields three
            // elements. val must have at least one child node.
            m_Elements = new object[0];
            for (var i = 0; i < val.ChildNodes[0].ChildNodes.Count; ++i)
            {
                // Growing by one each pass keeps the length at i + 1, so m_Elements[i] is always
                // the newly added last slot.
                System.Array.Resize(ref m_Elements, m_Elements.Length + 1);
                m_Elements[i] = new CCompositeStep(this);
                (m_Elements[i] as CCompositeStep).Copy(val.ChildNodes[0].ChildNodes[i]);
            }
        }
    }

    /// <summary>
    /// Composite step that starts with m_IsDone already true.
    /// </summary>
    [Serializable]
    internal class CInteractive : CCompositeStep
    {
        protected CInteractive() { m_IsDone = true; }
        public CInteractive(object parent) : base(parent) { m_IsDone = true; }
    }

    /// <summary>
    /// Base class for control flow steps.
    /// </summary>
    [Serializable]
    public class CFlowControl : BaseStepEx, IFlowControlStep
    {
        /// <summary>
        /// Outcome of the last Execute; Error returns its inverse. Runtime state only, not
        /// serialized.
        /// </summary>
        [NonSerialized]
        protected bool bPassFail = false;
        
        /// <summary>
        /// Index in the parent's Steps to run after this step; -1 means not yet set. It is internal
        /// so an opening step can write it on its Else, End, Break, Continue or Catch partners.
        /// </summary>
        [NonSerialized]
        internal int m_NextIndx = -1;

        /// <summary>
        /// Ctor for serialization.
        /// </summary>
        protected CFlowControl() { m_IsDone = true; }
        /// <summary>
        /// Ctor for control flow step.
        /// </summary>
        /// <param name="parent"></param>
        public CFlowControl(Object parent) : base(parent) { m_IsDone = true; }

        /// <summary>
        /// Opposite of IStepInterface.Done.
        /// </summary>
        [Browsable(false)]
        public virtual bool Error { get { return (!bPassFail); } }

        /// <summary>
        /// Execute the step.
        /// </summary>
        public virtual DLSResultEnum Execute() { return DLSResultEnum.Failure; }

        /// <summary>
        /// Next (valid) Step-to-Execute index.
        /// </summary>
        [Browsable(false)]
        internal int NextIndx { get { return m_NextIndx; } }

        /// <summary>
        /// Find End index and Other indexes that are unique and match.
        /// </summary>
        /// <param name="elseIndx"></param>
        /// <param name="endIndx"></param>
        /// <param name="breakIndx"></param>
        /// <param name="continueIndx"></param>
        /// <param name="catchIndx"></param>
        /// <returns></returns>
        protected bool FindEndIndx(out int elseIndx, out int endIndx, out int breakIndx, out int continueIndx, out int catchIndx)
        {
            // nestCount counts open blocks from this step onward. The calling opener is at
            // OwnIndx, so it raises the count to 1 on the first pass, and Else and Catch are
            // recorded only at depth 1, meaning they belong to this block. Break and Continue are
            // recorded at any depth, and the last one seen wins. Example with OwnIndx 0 over [For,
            // IfThen, Break, End, End]: counts go 1, 2, breakIndx = 2, back to 1, and the End at
            // index 4 is returned as endIndx.
            int nestCount = 0;
            elseIndx = endIndx = breakIndx = continueIndx = catchIndx = -1;
            // The parent must be a CCompositeStep; otherwise the as-cast yields null and reading
            // Steps throws.
            object[] steps = (m_Parent as CCompositeStep).Steps;
            for (int i = OwnIndx; i < steps.Length; ++i)
            {
                if (steps[i] is IfThen || steps[i] is For || steps[i] is Try) { ++nestCount; continue; }

                if (steps[i] is Else && nestCount == 1) { elseIndx = i; continue; }
                if (steps[i] is Catch && nestCount == 1) { catchIndx = i; continue; }
                if (steps[i] is Break) { breakIndx = i; continue; }
                if (steps[i] is Continue) { continueIndx = i; continue; }
                if (steps[i] is End) { if (nestCount == 1) { endIndx = i; return true; } else --nestCount; }
            }

            // Reached when no End closes the block; every caller turns this into a mismatch
            // exception.
            return false;
        }
    }

    /// <summary>
    /// CallFunction step to call Fucntions by name or index.
    /// </summary>
    [Serializable]
    public class CallFunction : CFlowControl
    {
        protected CallFunction() {}
        public CallFunction(object parent) : base(parent) { }

        /// <summary>
        /// Holds either a 1-based index such as "1" or a function name.
        /// </summary>
        private string m_FunctionName;
        [Description("Call Function block of steps by index or by name. Example: 1 or MyFunction]")]
        public virtual string FunctionName {
            get { return m_FunctionName; }
            set { m_FunctionName = value; }
        }

        [IgnoreDataMember]
        [XmlIgnore]
        [Browsable(false)]
        public override bool Valid { get {
            // Throws instead of returning false when the function cannot be resolved.
            if (Function != null) return true;
            else throw new Exception("CallFunction step mismatch.");
        }}

        /// <summary>
        /// Thread started when Execute takes the m_IsBlocking path.
        /// </summary>
        System.Threading.Thread m_thread = null;
        /// <summary>
        /// Function block resolved by the last Execute; Done and Error delegate to it once it is
        /// set.
        /// </summary>
        public CCompositeStep o = null;

        /// <summary>
        /// returns the FuncitonStep using the FunctionName or index,
        /// </summary>
        internal CCompositeStep Function
        {
            get
            {
                // The engine's Steps[3] is treated as the block holding all functions. "2" parses
                // to 2 and becomes index 1. A name makes TryParse fail, and the loop then searches
                // by Name; with no match it ends at Functions.Length, which fails the bounds check
                // and yields null. "0" becomes -1 and also yields null.
                CCompositeStep Func = null;
                int index;
                bool isInt = Int32.TryParse(m_FunctionName, out index);
                index = index - 1;
                CCompositeStep funcBlk = (CCompositeStep)TCRef.Engine.Steps[3];
                object[] Functions = funcBlk.Steps;
                if (!isInt)
                {
                    for (index = 0; index < Functions.Length; index++)
                    {
                        // Each entry is cast to CCompositeStep before its Name is read, so every
                        // function entry must be one.
                        if (((CCompositeStep)Functions[index]).Name == m_FunctionName)
                            break;
                    }
                }
                if (index >= 0 && index < Functions.Length && Functions[index] != null && Functions[index] is ICompositeStep)
                {
                    Func = (CCompositeStep)Functions[index];
                }
                return Func;
            }
        }

        public override DLSResultEnum Execute()
        {
            // Repeats the lookup from Function so that index refers to the same entry Function
            // returns.
            int index;
            bool isInt = Int32.TryParse(m_FunctionName, out index);
            index = index - 1;
            CCompositeStep funcBlk = (CCompositeStep)TCRef.Engine.Steps[3];
            object[] Functions = funcBlk.Steps;

            if (!isInt)
            {
                for (index = 0; index < Functions.Length; index++)
                {
                    if (((CCompositeStep)Functions[index]).Name == m_FunctionName)
                        break;
                }
            }            
            // Function validates the lookup, and a null result skips straight to Failure.
            o = Function;
            if (o != null)
            {
                o = (CCompositeStep)Functions[index];

                // Without m_IsBlocking the function runs inline, and its result sets bPassFail and
                // m_IsDone and is returned.
                if (!m_IsBlocking)
                {
                    DLSResultEnum result = o.Execute();

                    bPassFail = result == DLSResultEnum.Success;
                    m_IsDone = true;
                    return result;
                }
                else
                {
                    // With m_IsBlocking, ExecuteEx runs on a new MTA thread and Success is
                    // returned at once; completion is then observed through Done, which delegates
                    // to o.
                    m_thread = new Thread(o.ExecuteEx);
                    m_thread.SetApartmentState(ApartmentState.MTA);
                    m_thread.Start();
                    return DLSResultEnum.Success;
                }
            }
            // Failure when no function was resolved; bPassFail and o keep their earlier values
            // only if o was never set, since o was just assigned null.
            return DLSResultEnum.Failure;
        }
        [Browsable(false)]
        public override bool Done
        {
            get 
            {
                // Before a function is resolved, the base Done is used; afterwards, the function
                // block's Done is used.
                return ((o == null) ? base.Done : o.Done);
            }
            set 
            {
                // Assignments are forwarded only to a resolved block other than the parent; with o
                // null the value is dropped, not stored in base.
                if (!(o == null || o == m_Parent)) o.Done = value;
            }
        }

        [Browsable(false)]
        public override bool Error
        {
            get
            {
                // Like Done: base Error until a function is resolved, then the function block's
                // Error.
                return ((o == null) ? base.Error : o.Error);
            }
        }
    }

    /// <summary>
    /// Start an IfThen step.
    /// </summary>
    [Serializable]
    [Description("Start IfThen Else block of steps. Can be nested, matching End step is mandatory, Else step is optional.")]
    public class IfThen : CFlowControl
    {
        /// <summary>
        /// Defaults to "true", so an unedited IfThen always takes the Then branch.
        /// </summary>
        private string m_strCondition = "true";
        /// <summary>
        /// Else and End indexes are cached here by both Valid and Execute.
        /// </summary>
        private int m_ElseIndx = -1;
        private int m_EndIndx = -1;

        /// <summary>
        /// Ctor for serialization.
        /// </summary>
        protected IfThen() { }
        /// <summary>
        /// Ctor for IfThen step.
        /// </summary>
        /// <param name="parent"></param>
        public IfThen(object parent) : base(parent) { }

        /// <summary>
        /// The IF condition to execute code following this step.
        /// </summary>
        [Description("Enter C++/C# style condition. Examples: DLS.SS.LTE.eNodeBCount == 1 && ((For)DL2.Step[1]).Loop == 1")]
        public string Condition
        {
            get { return m_strCondition; }
            set { m_strCondition = value; }
        }


        [IgnoreDataMember]
        [XmlIgnore]
        [Browsable(false)]
        public override bool Valid
        {
            get
            {
                // Re-running FindEndIndx refreshes m_ElseIndx and m_EndIndx; the Break, Continue
                // and Catch results are discarded.
                int uIndx = -1, continueIndx = -1, cIndx = -1;
                if (!FindEndIndx(out m_ElseIndx, out m_EndIndx, out uIndx, out continueIndx, out cIndx))
                    throw new Exception("IfThen (Else) End step mismatch.");

                return true;
            }
        }

        public override DLSResultEnum Execute()
        {
            // Parse builds a callable from the condition text for this step; it is invoked
            // statically with TCRef, DLSRef and the parent, and the result is cast to bool. The
            // condition must therefore evaluate to a boolean.
            bPassFail = (bool) Parse(m_strCondition, OwnIndx, null).Invoke(null,     // here p is null as parse expects 3 args
                new[] { TCRef, DLSRef, m_Parent });

            object[] steps = (m_Parent as CCompositeStep).Steps;
            int uIndx = -1, continueIndx = -1, cIndx = -1;
            // The indexes are found again at run time, so steps inserted after validation are
            // still matched correctly.
            if (!FindEndIndx(out m_ElseIndx, out m_EndIndx, out uIndx, out continueIndx, out cIndx))
                throw new Exception("IfThen (Else) End step mismatch.");

            // Example with [IfThen 2, A 3, Else 4, B 5, End 6]. When true, the next step is 3 and
            // Else gets next 7, so reaching Else skips B. When false, the next step is 5; without
            // an Else it would be 7.
            if (bPassFail) {
                m_NextIndx = m_OwnIndx + 1;
                if (m_ElseIndx >= 0) (steps[m_ElseIndx] as Else).m_NextIndx = m_EndIndx + 1;
            }
            else {
                if (m_ElseIndx >= 0) m_NextIndx = m_ElseIndx + 1;
                else m_NextIndx = m_EndIndx + 1;
            }

            return DLSResultEnum.Success;
        }
    }

    /// <summary>
    /// Start a For loop.
    /// </summary>
    [Serializable]
    [Description("Start For loop block of steps. Loops can be nested, matching End step is mandatory.")]
    public class For : CFlowControl
    {
        /// <summary>
        /// Starts at -1 so the first Execute pre-increments it to 0.
        /// </summary>
        internal int m_Iteration = -1;
        /// <summary>
        /// Defaults to a single pass through the body.
        /// </summary>
        internal int m_Iterations = 1;
        private int m_EndIndx = -1;

        /// <summary>
        /// Ctor for Serialization.
        /// </summary>
        protected For() { }
        /// <summary>
        /// Ctor for For step.
        /// </summary>
        /// <param name="parent"></param>
        public For(object parent) : base(parent) { }

        /// <summary>
        /// Overrides the base step's copy to reset Loop count.
        /// </summary>
        /// <param name="val"></param>
        public override void Copy(XmlNode val)
        {
            // A copied loop restarts counting. Apart from this, only Execute changes m_Iteration,
            // and it never resets it on exit.
            base.Copy(val);
            m_Iteration = -1;
        }

        public int Iteration { get { return m_Iteration; } }

        /// <summary>
        /// How many times should steps be executed.
        /// </summary>
        [Description("Enter number of iterations.")]
        public int Iterations
        {
            get { return m_Iterations; }
            set { m_Iterations = value; }
        }

        [IgnoreDataMember]
        [XmlIgnore]
        [Browsable(false)]
        public override bool Valid
        {
            get
            {
                int uIndx = -1, elseIndx = -1, cIndx = -1, tIndx = -1;
                if (!FindEndIndx(out uIndx, out m_EndIndx, out elseIndx, out cIndx, out tIndx))
                    throw new Exception("For End step mismatch.");

                return true;
            }
        }

        public override DLSResultEnum Execute()
        {
            // With Iterations 3, the passes see 0, 1 and 2 as true and 3 as false, so the body
            // runs three times. Iterations of 0 or less skip the body entirely.
            bPassFail = (++m_Iteration) < m_Iterations;

            int uIndx = -1, breakIndx = -1, continueIndx = -1, cIndx = -1;
            if (!FindEndIndx(out uIndx, out m_EndIndx, out breakIndx, out continueIndx, out cIndx))
                throw new Exception("For End step mismatch.");

            object[] steps = (m_Parent as CCompositeStep).Steps;
            (steps[m_EndIndx] as End).m_NextIndx = OwnIndx;
            // Every Break between this For and its End jumps past the End. Breaks inside a nested
            // For are reassigned when that inner For executes, because it runs later.
            if (breakIndx >= 0)
                for (int i = OwnIndx + 1; i < m_EndIndx; ++i)
                    if (steps[i] is Break) (steps[i] as Break).m_NextIndx = m_EndIndx + 1;
            // Every Continue in the body jumps back to this For, which starts the next iteration
            // or exits.
            if (continueIndx >= 0)
                for (int i = OwnIndx + 1; i < m_EndIndx; ++i)
                    if (steps[i] is Continue) (steps[i] as Continue).m_NextIndx = m_OwnIndx;

            if (bPassFail)
            {
                m_NextIndx = m_OwnIndx + 1;
                // The message shows the 1-based step number and the 0-based iteration.
                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "For (Step " + (OwnIndx + 1) + ") iteration index " + m_Iteration);
            }
            else m_NextIndx = m_EndIndx + 1;

            return DLSResultEnum.Success;
        }
    }

    /// <summary>
    /// Else step.
    /// </summary>
    [Serializable]
    public class Else : CFlowControl
    {
        /// <summary>
        /// Ctor for serialization.
        /// </summary>
        protected Else() { }
        /// <summary>
        /// Ctor for Else step.
        /// </summary>
        /// <param name="parent"></param>
        public Else(object parent) : base(parent) { }

        /// <summary>
        /// Only returns Success; the jump past the else branch comes from the m_NextIndx that
        /// IfThen set when its condition was true.
        /// </summary>
        public override DLSResultEnum Execute() 
        { 
            return DLSResultEnum.Success; 
        }
    }

    /// <summary>
    /// End step.
    /// </summary>
    [Serializable]
    [Description("Close the For or IfThen block of steps.")]
    public class End : CFlowControl
    {
        /// <summary>
        /// Ctor for serialization.
        /// </summary>
        protected End() { }
        /// <summary>
        /// Ctor for End step.
        /// </summary>
        /// <param name="parent"></param>
        public End(object parent) : base(parent) { }

        /// <summary>
        /// Only returns Success; when closing a For, its m_NextIndx was set by that For to loop
        /// back to it.
        /// </summary>
        public override DLSResultEnum Execute() 
        {
            return DLSResultEnum.Success; 
        }
    }

    /// <summary>
    /// Break step.
    /// </summary>
    [Serializable]
    [Description("Break the For loop.")]
    public class Break : CFlowControl
    {
        /// <summary>
        /// Ctor for serialization.
        /// </summary>
        protected Break() { }
        /// <summary>
        /// Ctor for Break step.
        /// </summary>
        /// <param name="parent"></param>
        public Break(object parent) : base(parent) { }   

        /// <summary>
        /// Only returns Success; the enclosing For set m_NextIndx to just after its End.
        /// </summary>
        public override DLSResultEnum Execute()
        {
            return DLSResultEnum.Success; 
        }
    }

    /// <summary>
    /// Continue step.
    /// </summary>
    [Serializable]
    [Description("Skip the rest of the For iteration.")]
    public class Continue : CFlowControl
    {
        /// <summary>
        /// Ctor for serialization.
        /// </summary>
        protected Continue() { }
        /// <summary>
        /// Ctor for Continue step.
        /// </summary>
        /// <param name="parent"></param>
        public Continue(object parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Only returns Success; the enclosing For set m_NextIndx back to itself.
        /// </summary>
        public override DLSResultEnum Execute()
        {
            return DLSResultEnum.Success;
        }
    }

    /// <summary>
    /// Wait step.
    /// </summary>
    [Serializable]
    public class Wait : CFlowControl
    {
        /// <summary>
        /// Ctor for serialization.
        /// </summary>
        protected Wait() { }
        /// <summary>
        /// Ctor for Wait step.
        /// </summary>
        /// <param name="parent"></param>
        public Wait(object parent) : base(parent) { }

        /// <summary>
        /// Duration handed to BaseTestCase.CustomSleep, along with the value 50, when the step
        /// executes.
        /// </summary>
        private double m_SyncTimeOut;
        public double SyncTimeOut
        {
            get { return m_SyncTimeOut; }
            set
            {
                // Each assignment is logged through TCRef.
                TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Set SyncTimeOut :" + value);
                m_SyncTimeOut = value;
            }
        }

        public override DLSResultEnum Execute() 
        {
            TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "CustomSleep :" + m_SyncTimeOut);
            BaseTestCase.CustomSleep(m_SyncTimeOut, 50);            
            return DLSResultEnum.Success; 
        }
    }

    /// <summary>
    /// Wait For Step Complete step.
    /// </summary>
    [Serializable]
    public class WaitForStepComplete: CFlowControl
    {
        protected WaitForStepComplete() { }
        public WaitForStepComplete(object parent) : base(parent) { }

        /// <summary>
        /// The default single space splits into two empty strings, which fail the number check, so
        /// an unedited step returns Failure.
        /// </summary>
        private string m_listofsteps=" ";
        public string ListOfSteps{
            get { return m_listofsteps; }
            set 
            {
                m_listofsteps = value;
            }
        }

        private double m_SyncTimeOut;
        public double SyncTimeOut
        {
            get { return m_SyncTimeOut; }
            set
            {
                TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Set SyncTimeOut :" + value);
                m_SyncTimeOut = value;
            }
        }
        
        /// <summary>
        /// Predicates used with Array.TrueForAll in Execute.
        /// </summary>
        private static bool AllValuesTrue(bool value)
        {
            if (value==true) return true;
            else return false;
        }
        /// <summary>
        /// Accepts only values greater than zero, so both zero and negative numbers are rejected.
        /// </summary>
        private static bool AllValuesNonZero(int value)
        {
            if (value > 0) return true;
            else return false;
        }
        private static bool AllValuesAreNumbers(string value)
        {
            int n;
            bool isNumeric = int.TryParse(value, out n);
            return isNumeric;
        }


        public override DLSResultEnum Execute()
        {
            object[] steps = (m_Parent as CCompositeStep).Steps;
            string[] sequence1;
            int[] sequence2;

            //seperate the string and store in an array
            if (ListOfSteps.Contains(","))
            {
                // A comma takes priority over a space as separator. "1, 2" splits into "1" and "
                // 2", and int.TryParse accepts the leading space; "1  2" yields an empty entry and
                // fails.
                sequence1 = ListOfSteps.Split(',');
            }
            else if (ListOfSteps.Contains(" "))
            {
                sequence1 = ListOfSteps.Split(' ');
            }
            else
            {
                sequence1 = new string[] { ListOfSteps };
            }
            TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Step Numbers Entered " + string.Join(",", sequence1));
            
            // If any of string is not a number return fail
            bool x = Array.TrueForAll(sequence1,AllValuesAreNumbers);
            // Any entry that is not an integer ends the step before any waiting happens.
            if (!x)
            {
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Invalid Step numbers. Step numbers are not in correct format");
                return DLSResultEnum.Failure;
            }
            else
            {
                //make it an array
                sequence2 = Array.ConvertAll(sequence1, int.Parse);

                //if any of integers is zero or negative, it is wrong return fail
                bool y = Array.TrueForAll(sequence2, AllValuesNonZero);
                // Step numbers are 1-based, so anything below 1 is rejected.
                if (!y)
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Invalid Step number. Step numbers are postive integers");
                    return DLSResultEnum.Failure;
                }
                else
                {
                    // One flag per listed step, refilled on every poll.
                    bool[] check = new bool[sequence2.Length];
                    DateTime Time1 = DateTime.Now;
                    DateTime temp = DateTime.Now;
                    TimeSpan TS = temp.Subtract(Time1);
                    // A negative timeout becomes 1 second, since it is compared with TotalSeconds.
                    // A timeout of 0 skips the loop and fails at once.
                    if(SyncTimeOut < 0)
                    {
                        SyncTimeOut = 1;
                    }
                    // Polls every 20 ms until all listed steps are done, the timeout passes, or an
                    // abort is flagged.
                    while (TS.TotalSeconds < SyncTimeOut)
                    {
                        for (int i = 0; i < sequence2.Length; i++)
                        {
                            // A listed step that is not IPreemtive always counts as not done, so
                            // waiting on one always times out. A number above the parent's step
                            // count throws.
                            check[i] = steps[sequence2[i] - 1] is IPreemtive ? ((IPreemtive)steps[sequence2[i] - 1]).Done : false;
                        }

                        if (Array.TrueForAll(check, AllValuesTrue))
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Step Numbers " + string.Join(",", sequence1) + " finished execution");
                            return DLSResultEnum.Success;
                        }
                        else if (BaseTestCase.m_bToAbort || BaseTestCase.m_bIsAborted)
                        {
                            break;
                        }
                        Thread.Sleep(20);
                        temp = DateTime.Now;
                        TS = temp.Subtract(Time1);
                    }
                    // Reached on timeout or abort.
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Step Numbers did not complete execution in the assigned interval");
                    return DLSResultEnum.Failure;
                }
            }
        }
    }

    /// <summary>
    /// Abort a step by name
    /// </summary>
    [Serializable]
    [Description("Abort a (non-blocking) step by index.")]
    public class AbortStep : CFlowControl
    {
        /// <summary>
        /// Ctor for serialization.
        /// </summary>
        protected AbortStep() { }
        /// <summary>
        /// Ctor for AbortStep step.
        /// </summary>
        /// <param name="parent"></param>
        public AbortStep(object parent) : base(parent) { }

        /// <summary>
        /// 1-based index into the parent's Steps; the default -1 must be set before Execute,
        /// because index -2 throws.
        /// </summary>
        private int m_StepIndx = -1;
        public int StepIndex {
            get { return m_StepIndx; }
            set { m_StepIndx = value; }
        }

        public override DLSResultEnum Execute()
        {
            object[] steps = (m_Parent as CCompositeStep).Steps;
            // Only IPreemtive steps are signalled, by setting Done; any other step type is left
            // alone.
            if (steps[m_StepIndx - 1] is IPreemtive)
                (steps[m_StepIndx - 1] as IPreemtive).Done = true;

            return DLSResultEnum.Success;
        }
    }

    /// <summary>
    /// Return step.
    /// </summary>
    [Serializable]
    [Description("Return the control flow with result value.")]
    public class Return : CFlowControl
    {
        /// <summary>
        /// Ctor for serialization.
        /// </summary>
        protected Return() { }
        /// <summary>
        /// Ctor for Return step.
        /// </summary>
        /// <param name="parent"></param>
        public Return(object parent) : base(parent) { }

        private bool m_ReturnValue = true;
        public bool ReturnValue 
        { 
            get { return m_ReturnValue; }
            set { m_ReturnValue = value; }
        }

        public override DLSResultEnum Execute() 
        {
            // Setting NextIndx to Steps.Length, one past the last step, means no further step in
            // this parent follows.
            m_NextIndx = (m_Parent as CCompositeStep).Steps.Length;
            // In Break run mode the user picks the value: Yes means true and No means false,
            // overriding ReturnValue.
            if (RunMode == RunModeType.Break) {
                var msgBox = new MessageBoxEx("Specify the return value.", Description, System.Windows.Forms.MessageBoxButtons.YesNo);
                m_ReturnValue = (msgBox.ShowDialog() == System.Windows.Forms.DialogResult.Yes ? 1 : 0) != 0;
            }
            // A false return value is reported as Failure.
            return (!m_ReturnValue) ? DLSResultEnum.Failure : DLSResultEnum.Success; 
        }
    }

    /// <summary>
    /// TRACE step.
    /// </summary>
    [Serializable]
    [Description("Post a message to the test executive.")]
    public class TRACE : CFlowControl
    {
        /// <summary>
        /// Ctor for serialization.
        /// </summary>
        protected TRACE() { m_SyncTimeOut = 36000; }
        /// <summary>
        /// Ctor for TRACE step.
        /// </summary>
        /// <param name="parent"></param>
        public TRACE(object parent) : base(parent) { m_SyncTimeOut = 36000; }

        private string m_MessageText = "";
        public string MessageText 
        {
            get { return m_MessageText; }
            set { m_MessageText = value; }
        }

        /// <summary>
        /// Selects which posting channel Execute uses.
        /// </summary>
        public enum MessageTypeType{Information,Debug,Result,SummaryResult};
        private MessageTypeType m_MessageType = MessageTypeType.Information;
        public MessageTypeType MessageType 
        {
            get { return m_MessageType; }
            set { m_MessageType = value; }
        }

        /// <summary>
        /// Only used by the Result type, where it is appended as a Color tag.
        /// </summary>
        private string m_MessageColor = "Black";
        public string MessageColor
        {
            get { return m_MessageColor; }
            set { m_MessageColor = value; }
        }

        /// <summary>
        /// Execute the step.
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Execute()
        {
            // The text is first evaluated as an expression. If that throws, it is retried wrapped
            // in quotes as a string literal. If that also throws, the value becomes null and is
            // shown as "null".
            object resultingvalue = m_MessageText;
            try
            {
                resultingvalue = (Parse(m_MessageText, OwnIndx, null).Invoke(null,     // here p is null as parse expects 3 args
                    new[] { TCRef, DLSRef, m_Parent }));
            }
            catch (Exception)
            {
                try
                {
                    resultingvalue = (Parse("\"" + m_MessageText + "\"", OwnIndx, null).Invoke(null,   // test for text
                        new[] { TCRef, DLSRef, m_Parent }));
                }
                catch (Exception)
                {
                    resultingvalue = null;
                }
            }

            // In Break run mode the value is shown in a dialog instead of being posted.
            if (RunMode == RunModeType.Break) 
            {
                if (resultingvalue != null)
                {
                    var msgBox = new MessageBoxEx(resultingvalue.ToString(), Description,
                        System.Windows.Forms.MessageBoxButtons.OK);
                        msgBox.ShowDialog();
                }
                else
                {
                    var msgBox = new MessageBoxEx("null", Description, System.Windows.Forms.MessageBoxButtons.OK);
                    msgBox.ShowDialog();
                }
            }
            else
            {
                switch (m_MessageType)
                {
                    case MessageTypeType.Information:
                        TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, (resultingvalue == null) ? "null" : resultingvalue.ToString());
                        break;
                    case MessageTypeType.Debug:
                        TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, (resultingvalue == null) ? "null" : resultingvalue.ToString());
                        break;
                    case MessageTypeType.Result:
                        // With the defaults, a value 5 posts as "5<Color>Black</Color>"; an empty
                        // color adds no tag.
                        TCRef.PostMessage(BaseTestCase.eEvents.RESULT_LIMIT, ((resultingvalue == null) ? "null" : resultingvalue.ToString()) + ((m_MessageColor != "") ? "<Color>" + m_MessageColor + "</Color>" : ""));
                        break;
                    case MessageTypeType.SummaryResult:
                        // Description is passed as the first argument and the evaluated text as
                        // the third.
                        TCRef.PostSummaryResultMessage(Description, "", (resultingvalue == null) ? "null" : resultingvalue.ToString());
                        break;
                }
            }

            return DLSResultEnum.Success;
        }
    }

    /// <summary>
    /// Try step.
    /// </summary>
    [Serializable]
    [Description("Start Try/Catch block of steps. Try/Catch can be nested, matching End step is mandatory.")]
    public class Try : CFlowControl
    {
        /// <summary>
        /// Ctor for serialization.
        /// </summary>
        protected Try() { }
        /// <summary>
        /// Ctor for Starting Try block.
        /// </summary>
        /// <param name="parent"></param>
        public Try(object parent) : base(parent) { }

        /// <summary>
        /// Filled in from FindEndIndx by both Valid and Execute.
        /// </summary>
        internal int m_CatchIndx = -1, m_EndIndx = -1;

        internal int m_Retries = 0;

        internal int m_Delay = 0;

        [IgnoreDataMember]
        [XmlIgnore]
        [Browsable(false)]
        public override bool Valid
        {
            get
            {
                int uIndx = -1, elseIndx = -1, cIndx = -1;
                // The last out parameter of FindEndIndx is the Catch index, stored in m_CatchIndx.
                if (!FindEndIndx(out uIndx, out m_EndIndx, out elseIndx, out cIndx, out m_CatchIndx))
                    throw new Exception("Try Catch End step mismatch.");

                return true;
            }
        }

        public override DLSResultEnum Execute()
        {
            object[] steps = (m_Parent as CCompositeStep).Steps;
            int uIndx = -1, elseIndx = -1, cIndx = -1;
            if (!FindEndIndx(out uIndx, out m_EndIndx, out elseIndx, out cIndx, out m_CatchIndx))
                throw new Exception("Try Catch End step mismatch.");

            // Execution enters the try body, and Catch is given the index after End, so finishing
            // the body normally skips the catch steps. A Catch at this block's depth is needed
            // here, because with none m_CatchIndx stays -1 and indexing steps throws.
            m_NextIndx = OwnIndx + 1;
            (steps[m_CatchIndx] as Catch).m_NextIndx = m_EndIndx + 1;

            return DLSResultEnum.Success;
        }
    }

    /// <summary>
    /// Catch step.
    /// </summary>
    [Serializable]
    public class Catch : CFlowControl
    {
        /// <summary>
        /// Ctor for serialization.
        /// </summary>
        protected Catch() { }
        /// <summary>
        /// Ctor for Catch step.
        /// </summary>
        /// <param name="parent"></param>
        public Catch(object parent) : base(parent) { }

        /// <summary>
        /// Only returns Success; its jump past the catch body comes from the m_NextIndx that Try
        /// set.
        /// </summary>
        public override DLSResultEnum Execute()
        {
            return DLSResultEnum.Success;
        }
    }
}
