/*
 * Switches the GNSS simulator's POSAPP dummy mode on or off by sending a user-settings string
 * through UpdUserSettings. The Enable flag is the only state. InitializeVars sets it to false, so
 * a plain Invoke without setting it sends the disable command. Invoke(bool) stores the flag and
 * then runs Invoke, so the flag keeps that value for later calls.
 */
using System;
using System.Runtime;
using System.Xml.Serialization;
using Miroria.Drivers.GPSSimulator;

namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    /// <summary>
    /// This action enables/disables POSAPP dummy mode.
    /// e.g: DLSRef.Location.GNSS.InitiateEnablePosappDummyMode(Enable = true).Invoke();
    /// DLSRef.Location.GNSS.InitiateEnablePosappDummyMode(Enable = false).Invoke();
    /// </summary>
    public class InitiateEnablePosappDummyMode : BaseActionStep
    {
        [NonSerialized]
        internal DLSMain DLSRef = null;

        private bool m_Value = false;

        ///<summary>
        ///Enable PosappDummyMode
        ///</summary>
        public bool Enable
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }

        public InitiateEnablePosappDummyMode(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_Value = false;
        }

        /// <summary>
        /// GNSS-EnablePosappDummyMode
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retResult = DLSResultEnum.DLS_ERROR;
            
            GPSSimulator instrumentHandle = null;
            try
            {
                // Both branches get the same simulator handle and trace before sending. They
                // differ only in the literal they pass: true to enable and false to disable.
                if (m_Value)
                {
                    instrumentHandle = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                    string posappDummyCmdStr = "{dummy run:true}";

                    //Trace command to be invoked
                    DLSMain.InstrumentAPITrace("GNSS.UpdUserSettings", posappDummyCmdStr);

                    instrumentHandle.UpdUserSettings(posappDummyCmdStr);


                }
                else
                {
                    instrumentHandle = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                    string posappDummyCmdStr = "{dummy run:false}";
                    
                    //Trace command to be invoked
                    DLSMain.InstrumentAPITrace("GNSS.UpdUserSettings", posappDummyCmdStr);

                    instrumentHandle.UpdUserSettings(posappDummyCmdStr);
                }

                // Any failure in the lookup, the cast or UpdUserSettings is rethrown as a
                // DLSException, so the DLS_ERROR set above is never returned.
                retResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException("GNSS Engine Enabling/Disabling PosApp Dummy Mode Failed. Error: " + e.Message, e);
            }
            return retResult;
        }

            public DLSResultEnum Invoke(bool enable)
            {
                DLSResultEnum retResult = DLSResultEnum.DLS_ERROR;
                // The property is set before the call, so a later Invoke() repeats this mode. For
                // example, Invoke(true) followed by Invoke() sends the enable string twice.
                Enable = enable;
                retResult =  Invoke();
               
                return retResult;
            }
    }
}
