/*
 * Groups the instruments held in the inherited m_Instruments hashtable and fans each
 * platform-level operation out to all of them, in whatever order the hashtable enumerates them.
 * Connect and Disconnect track which instrument is being handled, so a failure is wrapped in a
 * DLSException naming that instrument. The other operations let an instrument's exception
 * propagate unwrapped. Instruments reached before a failure stay in their new state, since nothing
 * is rolled back.
 */
using System;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.Platforms
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	public class CTestPlatform : BasePlatform
	{
        [NonSerialized]
		private DLSMain DLSRef = null;
        //##################################################################
        //			Constructor of the SR3538 Dev-Test platform class
        //##################################################################
        public CTestPlatform(DLSMain DLSRef)
		{
            // Logs entry before DLSRef is stored; the trace call receives the constructor argument
            // directly.
            DLSLogging.FunctionTrace(DLSRef, DLSLogging.EOP, this.InstanceName);
			this.DLSRef = DLSRef;
			//Instantiate the hashtable of instruments..
			this.m_Instruments = new System.Collections.Hashtable();
        }

        //##################################################################
        //				Connect the platform
        //##################################################################
        public override void Connect()
        {
            DevelopmentLibraryServices.Instruments.IInstrument currInstrument = null;
            try
            {
                // Each instrument's Connect runs in turn, and the first exception stops the loop,
                // so later instruments are never connected.
                foreach (IInstrument myinstru in this.m_Instruments.Values)
                {
                    currInstrument = (DevelopmentLibraryServices.Instruments.IInstrument)myinstru;
                    currInstrument.Connect();
                }
                currInstrument = null;
            }
            catch (Exception en)
            {
                // currInstrument is the last instrument assigned, normally the one whose Connect
                // threw. It is passed so the exception can identify it, and the original exception
                // is kept as the inner exception.
                throw new DLSException("Test Platform Connect Error: " + en.Message, en, currInstrument);
            }
        }

        //##################################################################
        //			Disconnect the platform
        //##################################################################
        public override void Disconnect()
        {
            DevelopmentLibraryServices.Instruments.IInstrument currInstrument = null;
            try
            {
                // Disconnects in the same enumeration order as Connect, not in reverse, and stops
                // at the first failure, leaving the remaining instruments connected.
                foreach (IInstrument myinstru in this.m_Instruments.Values)
                {
                    currInstrument = (DevelopmentLibraryServices.Instruments.IInstrument)myinstru;
                    currInstrument.Disconnect();
                }
                currInstrument = null;
            }
            catch (Exception en)
            {
                throw new DLSException("CTestPlatform Disconnect Error: " + en.Message, en, currInstrument);
            }
        }

        //##################################################################
        //				StartTransmission
        //##################################################################
        public override void StartTransmission()
        {
            // There is no try/catch here, so one instrument's exception leaves later instruments
            // unstarted and reaches the caller as thrown.
            foreach (IInstrument myinstru in this.m_Instruments.Values)
            {
                myinstru.StartCallProcessing();
            }
        }

        //##################################################################
        //				StopTransmission
        //##################################################################
        public override void StopTransmission()
        {
            foreach (IInstrument myinstru in this.m_Instruments.Values)
            {
                myinstru.StopCallProcessing();
            }
        }

        //##################################################################
        //				EnsureIdle
        //##################################################################
        public override void EnsureIdle()
        {
            // Delegates the idle check to every instrument; the Wi-Fi instrument implements it as
            // a no-op.
            foreach (IInstrument myinstru in this.m_Instruments.Values)
            {
                myinstru.EnsureIdle();
            }
        }

        //##################################################################
        //				Reset
        //##################################################################
        public override void Reset()
        {
            foreach (IInstrument myinstru in this.m_Instruments.Values)
            {
                myinstru.Reset();
            }
        }

    }
}
