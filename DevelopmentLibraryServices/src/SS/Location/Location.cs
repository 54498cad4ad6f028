/*
 * Groups the location configuration objects: GNSS, WiFi, GSSRPS engine, position engine, and HLTS
 * parameters. Each one is built with the same DLSMain reference. Commit looks at the selected
 * platform's instrument table and commits a child only when that instrument's entry is non-null,
 * in the order GNSS, GSSRPS, position engine, WiFi. The HLTS parameters object is exposed but is
 * not committed here. An exception from any child passes straight out of Commit, and the children
 * after it are skipped.
 */
using System;
using System.ComponentModel;
using DevelopmentLibraryServices.SS.Location.GNSS;
using DevelopmentLibraryServices.SS.Location.WiFi;
using DevelopmentLibraryServices.SS.Location.GSSRPS;
using DevelopmentLibraryServices.SS.Location.PositionEngine;

/// <summary>
/// Summary description for Location
/// </summary>
/// 
namespace DevelopmentLibraryServices.SS.Location
{
    public class Location : BaseConfigurationStep
    {
        /// <summary>
        /// Shared with every child object. It is excluded from runtime serialization.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;
        /// <summary>
        /// Created in InitializeVars rather than in the constructor, unlike the other children.
        /// </summary>
        private ConfigureHLTSParameters m_ConfigureHLTSParameters;
        private GNSS.GNSS m_GNSS;
        private WiFi.WiFi m_WiFi;
        private GSSRPS.GSSRPSEngine m_GSSRPSEngine;
        private PositionEngine.PositionEngine m_PositionEngine; 
        
        /// <summary>
        ///  Gets Configure HLTS Parameters object.
        /// </summary>
        public ConfigureHLTSParameters ConfigureHLTSParameters
        {
            get
            {
                return m_ConfigureHLTSParameters;
            }
        }

        /// <summary>
        /// Gets GNSS Object
        /// </summary>
        [Element(1)]
        [Browsable(false)]
        public GNSS.GNSS GNSS
        {
            get
            {
                return m_GNSS;
            }
        }

        /// <summary>
        /// Gets WiFi Object
        /// </summary>
        [Element(2)]
        [Browsable(false)]
        public WiFi.WiFi WiFi
        {
            get
            {
                return m_WiFi;
            }
        }

        /// <summary>
        /// Gets GSSRPSEngine Object
        /// </summary>
        [Element(3)]
        [Browsable(false)]
        public GSSRPS.GSSRPSEngine GSSRPSEngine
        {
            get
            {
                return m_GSSRPSEngine;
            }
        }

        /// <summary>
        /// Gets PositionEngine Object
        /// </summary>
        [Element(4)]
        [Browsable(false)]
        public PositionEngine.PositionEngine PositionEngine
        {
            get
            {
                return m_PositionEngine;
            }
        }
        
        public Location(DLSMain instance)
        {
            DLSRef = instance;
            m_GNSS = new GNSS.GNSS(DLSRef);
            m_WiFi = new WiFi.WiFi(DLSRef);
            m_GSSRPSEngine = new GSSRPS.GSSRPSEngine(DLSRef);
            m_PositionEngine = new PositionEngine.PositionEngine(DLSRef);

            // Runs after the four children exist, and only creates the HLTS parameters object.
            InitializeVars();
        }

        /// <summary>
        /// Initializes All class variables to default values.
        /// </summary>
        protected override void InitializeVars()
        {
            // Calling InitializeVars again replaces the HLTS parameters object with a fresh one.
            m_ConfigureHLTSParameters = new ConfigureHLTSParameters(DLSRef);
        }

        /// <summary>
        /// Commits all the associated dirty bits. Throws exception on error.
        /// </summary>
        /// <returns>DLSResult</returns>
        public override DLSResultEnum Commit()
        {
            // A child whose instrument is absent from the selected platform is skipped entirely,
            // so its pending changes stay unsent.
            if (DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN] != null)
                m_GNSS.Commit();

            if (DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS] != null)
                m_GSSRPSEngine.Commit();

            if (DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_POSITION_SERVER] != null)
                m_PositionEngine.Commit();

            if (DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR] != null)
                m_WiFi.Commit();

            // Always reports success. The return values of the child Commit calls are ignored.
            return (DLSResultEnum.DLS_SUCCESS);
        }
    } // End of LocationObject
}
