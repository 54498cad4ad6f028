/*
 * Runs a test case in fixed phases over four child composites: configuration, test, cleanup and
 * function steps. The internal constructor builds them in that order, and their index positions
 * are tied to eCCompositeStepIndex. Copy loads general parameters from XML into ThisStepVariables,
 * and Execute logs them, then runs configuration and test under a watchdog. Execute stops early on
 * an error unless that composite's ErrorHandling is Continue. It then sets Done, which folds the
 * error flags into bPassFail and waits for delayed steps. Cleanup always runs after that, with the
 * abort flag cleared and later restored.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using System.ComponentModel.Design;
using System.Threading;
using System.Diagnostics;
using System.Reflection.Emit;
using System.Xml.XPath;

namespace DLTestCase
{
    [Serializable]
    public class CEngine : CCompositeStep
    {
        protected CEngine()
        {
        }

        internal CEngine(object parent)
            : base(parent)
        {
            // The parent must be a BaseDLTestCase, or this cast throws InvalidCastException.
            m_TC = (BaseDLTestCase)parent;

            //Note: The index order here must match the Index enumeration declaration order.
            m_Elements = new object[]
            {
                new CCompositeStep(this), // Configuration
                new CCompositeStep(this), // Test
                new CCompositeStep(this), // Cleanup
                new CFunctionSteps(this) // Functions
            };
        }

        public override void Copy(XmlNode val)
        {
            // Parameters are replaced only when a Params node exists, and without one both
            // variable lists are left as they were.
            XmlNode ParamsNode = DevelopmentLibraryServices.BaseStep.SelectSingleNode(val, "Params");
            if (ParamsNode != null)
            {
                ThisStepVariables.Clear();
                StepsVariables.Clear();

                foreach (XmlNode paramNode in ParamsNode.ChildNodes)
                {
                    // Each child of Params needs both a Name and a Value child, because either one
                    // missing gives a null node and the InnerText read below throws.
                    XmlNode nameNode = DevelopmentLibraryServices.BaseStep.SelectSingleNode(paramNode, "Name");
                    XmlNode valueNode = DevelopmentLibraryServices.BaseStep.SelectSingleNode(paramNode, "Value");
                    // Each parameter becomes an input-only variable with its Value text as the
                    // initial value.
                    CCompositeStep.Variable v = new CCompositeStep.Variable(this, nameNode.InnerText, null, valueNode.InnerText, CCompositeStep.Variable.EPassBy.In, null, -1);
                    ThisStepVariables.Add(v);
                }
            }
        }

        ~CEngine()
        {
        }

        //-----------------------------------------------------
        // ------ C A L L E D   F R O M   C H I L D S T E P
        //-----------------------------------------------------
        internal static int currIt = -1; // -1 while running cleanup or executing a function


        /// <summary>
        /// Executes the configuration/test/cleanup steps.
        /// </summary>
        /// <remarks>Called by C# TestCases.</remarks>
		public override DLSResultEnum Execute()
		{
			// Starts each run as passing, and only a stopping error in configuration or test, or
			// an error flag found by the Done setter, clears it.
			bPassFail = true; // R00

			watchdog.Elapsed += new System.Timers.ElapsedEventHandler(TCRef.watchdog_Elapsed);
			watchdog.Interval = 36E6; // 10 hours

			// Logs the initial value of each general parameter, numbered from 1.
			for (int idx = 0; idx < ThisStepVariables.Count; idx++)
			{
				TCRef.PostMessage(BaseTestCase.eEvents.EVENT, "General Param " + (idx + 1) + ": " + ThisStepVariables[idx].m_Name + " (Init) " + ThisStepVariables[idx].Value);
			}
			 
			// Execute Configuration and Test Steps
            for (currIndx = 0; (currIndx < Composites.Length - 2) && (!BaseTestCase.m_bToAbort); currIndx++)
			{
				if (currIndx == (int)eCCompositeStepIndex.Configuration)
				{
					TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Initial Conditions - Executing Configuration Steps");
				}
				else if (currIndx == (int)eCCompositeStepIndex.Test)
				{
					TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Test Conditions - Executing Test Steps");
				}

				try
				{
					if (currIndx == (int)eCCompositeStepIndex.Test)
					{
						// Call processing is started only just before the test steps, never before
						// configuration.
						TCRef.StartCallProcessing();
					}

					CCompositeStep currStep = (CCompositeStep)Composites[currIndx];
					watchdog.Start(Name + " " + currStep);
					DLSResultEnum result = currStep.Execute();
					watchdog.Stop();
				}
				catch (Exception ex)
				{
					// A thread abort or a raised watchdog flag is reported as a timeout.
					// ResetAbort cancels the pending abort so this thread can still reach cleanup.
					if ((ex is ThreadAbortException) || (watchdog.bIsThrown))
					{
						Trace.WriteLine("watchdog_Caught " + watchdog.Name);
						ex = new TimeoutException("Timeout");
						Thread.ResetAbort();
					}

					// Stops the watchdog on the error path as well, so it cannot fire later during
					// another phase.
					watchdog.Stop();

					TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
				}
				// The composite's Error flag is checked whether or not an exception was thrown.
				// Continue moves on to the next phase with the result unchanged, and any other
				// handling fails the run and skips the remaining phases, so a failed configuration
				// never runs the test steps.
				if (((CCompositeStep)Composites[currIndx]).Error)
				{
					if (((CCompositeStep)Composites[currIndx]).ErrorHandling == ErrorHandlingType.Continue)
					{
						// Do Nothing.
					}
					else
					{
						bPassFail = false; // R00
						break;
					}
				}

				if (currIndx == (int)eCCompositeStepIndex.Configuration)
				{
					TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Initial Conditions - Configuration Steps Execution Complete");
				}
				else if (currIndx == (int)eCCompositeStepIndex.Test)
				{
					TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Test Conditions - Test Steps Execution Complete");
				}

            } // for (Initial/Test Steps loop)

            // Execute Cleanup Steps
            currIndx = (int)eCCompositeStepIndex.Cleanup;
            // Going through the Done setter here waits for delayed and non-blocking steps from
            // configuration and test, and folds their errors into bPassFail, before cleanup
            // begins.
            Done = true;

			try 
			{
				// Call processing is stopped even when the test phase never started, and a failure
				// here is only logged so cleanup still runs.
				TCRef.StopCallProcessing();
			}
			catch(Exception ex)
			{ 
				TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
			}

			TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Cleanup Conditions - Executing Cleanup Steps");

			// Saves the abort request so it can be put back once cleanup has finished.
			Boolean isAborted = BaseTestCase.m_bToAbort;
			BaseTestCase.m_bToAbort = false; // Must set to false to allow cleanup steps to execute.

			try
			{
				CCompositeStep currStep = (CCompositeStep)Composites[currIndx];
				watchdog.Interval = 300000; // 5 minutes - to allow ample time for Cleanup to complete.
				watchdog.Start(Name + " " + currStep);
				DLSResultEnum result = currStep.Execute();
				watchdog.Stop();
            }
            catch (Exception ex)
			{
				if ((ex is ThreadAbortException) || (watchdog.bIsThrown))
				{
					Trace.WriteLine("watchdog_Caught " + watchdog.Name);
					ex = new TimeoutException("Timeout");
					Thread.ResetAbort();
				}

				watchdog.Stop();

	            TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
			}

			// Marks the cleanup composite done directly, ignoring any failure, because the
			// engine's own Done setter skips the cleanup index.
			try
			{
				((CCompositeStep)Composites[currIndx]).Done = true;
			}
			catch
			{
			}

			BaseTestCase.m_bToAbort = isAborted;

			TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Cleanup Conditions - Cleanup Steps Execution Complete");       
			TCRef.PostSummaryResultMessage("Current Step", "", "");
			TCRef.PostSummaryResultMessage("Step Status", "", "");
			m_IsDone = true; // Signal done for UI, but don't trigger Done property.
			// Cleanup errors never change the result, and only the configuration and test phases
			// decide pass or fail.
			return ((!bPassFail) ? DLSResultEnum.dlsFAILED : DLSResultEnum.dlsSUCCESS); // R00

		}//end public override Execute()

        [XmlIgnore()]
        public override bool Done
        {
            // The assigned value is ignored, and any set marks every composite except cleanup as
            // done.
            set
            {
                //Mark init and test code as done in case cleanup skipped (preemptively stopped).
                for (int i = 0; i < Composites.Length; i++)
                {
                    if (i != (int)eCCompositeStepIndex.Cleanup)
                    {
                        try
                        {
                            ((CCompositeStep)Composites[i]).Done = true;
                        }
                        catch { }
                    }

                    // Only init and test steps affect pass/fail results.
                    if ((bPassFail == true) && (i < (int)eCCompositeStepIndex.Cleanup) && (((CCompositeStep)Composites[i]).Error == true))
                    {
                        // Only indices below Cleanup count, that is configuration (0) and test
                        // (1), so errors in cleanup or function steps never fail the run.
                        bPassFail = false;
                    }
                }

                // Wait for delayed steps to finish.
                foreach (object o in DelayedSteps)
                {
                    try
                    {
                        ((IPreemtive)o).Done = true;
                    }
                    catch { }
                }
                DelayedSteps.Clear();

                // Wait for parallel delayed steps to finish.
                foreach (object o in DelayedParallelSteps)
                {
                    if (o is CallFunction)
                    {
                        // Polls each CallFunction until it reports done, with no time limit, and
                        // entries of other types are skipped.
                        while (!((CallFunction)o).Done)
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Waiting for Non-Blocking test steps to finish in Init/Test Steps");
                            BaseTestCase.CustomSleep(1, 50);
                        }
                    }
                }
                DelayedParallelSteps.Clear();

                // Clears the shared expression method table after all delayed work has ended.
                BaseStepEx.ExpressionMethods.Clear();
                                
                BaseTestCase.CustomSleep(1, 50);
            }
		}
	}//public class CEngine : CCompositeStep
}//end namespace DLTestCase
