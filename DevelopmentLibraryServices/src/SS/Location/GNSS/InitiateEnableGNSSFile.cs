/*
 * Enables one aiding file on the platform's GNSS simulator instrument as an action step. The file
 * path and aiding index are held as properties. Invoke checks the path, traces the call, fetches
 * the simulator handle through the DLSMain reference and calls EnableFile with the immediate
 * option and the aiding object type. The two-argument Invoke sets both properties and then runs
 * the same path.
 */
using System;
using Miroria.Drivers.GPSSimulator;

namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    /// <summary>
    /// Enable GNSS step class
    /// </summary>
    public class InitiateEnableGNSSFile : DevelopmentLibraryServices.BaseActionStep
    {
        [NonSerialized]
        internal DevelopmentLibraryServices.DLSMain DLSRef;

        string m_GNSSFile;

        short m_AidingIndex;

        public string GNSSFile
        {
            get { return m_GNSSFile; }
            set { m_GNSSFile = value; }
        }

        public short AidingIndex
        {
            get { return m_AidingIndex; }
            set { m_AidingIndex = value; }
        }

        /// <summary>
        /// Initiated EnableGNSSFile step class
        /// </summary>
        /// <param name="instance">Object reference to DLSMain</param>
        public InitiateEnableGNSSFile(DevelopmentLibraryServices.DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_GNSSFile = "";
            m_AidingIndex = 0;
        }

        /// <summary>
        /// GNSS engine enable file function
        /// </summary>
        /// <returns>Return vale of type DLSMain.DLSResultEnum</returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum tmp = DLSResultEnum.DLS_ERROR;
            try
            {
                Miroria.Drivers.GPSSimulator.GPSSimulator GNSSObj = null;
                // A null or empty path throws before the instrument is looked up; that
                // DLSException is caught below and rethrown wrapped with the step's failure
                // prefix.
                if (!string.IsNullOrEmpty(m_GNSSFile))
                {
                    DLSMain.InstrumentAPITrace("GNSS.EnableFile", SIMGENDRVLib.Option.Immediate, m_GNSSFile, SIMGENDRVLib.ObjectType.Aiding, AidingIndex);
                    // The handle is cast to GPSSimulator, so an instrument of another type fails
                    // here with an InvalidCastException, which is wrapped the same way.
                    GNSSObj = (Miroria.Drivers.GPSSimulator.GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                    GNSSObj.EnableFile(SIMGENDRVLib.Option.Immediate, m_GNSSFile, SIMGENDRVLib.ObjectType.Aiding, AidingIndex);
                }
                else
                {
                    throw new DLSException("No file to enable");
                }
                tmp = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Every exception leaves as a DLSException with the inner exception attached, so
                // DLS_SUCCESS is the only value this method returns.
                throw new DLSException("GNSS Engine InitiateEnableGNSSFile Failed. Error: " + e.Message, e);
            }
            return tmp;
        }
        /// <summary>
        /// GNSS engine enable file  function
        /// </summary>
        /// <returns>Return vale of type DLSMain.DLSResultEnum</returns>
        public DLSResultEnum Invoke(string GNSSFile, short AidingIndex)
        {
            DLSResultEnum tmp = DLSResultEnum.DLS_ERROR;
            this.GNSSFile = GNSSFile;
            this.AidingIndex = AidingIndex;
            tmp = Invoke();
            return tmp;
        }
    }
}
