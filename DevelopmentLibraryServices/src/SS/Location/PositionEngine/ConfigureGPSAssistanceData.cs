/*
 * Holds nine on/off selections of GPS assistance data items and one flag recording that the
 * selection has changed. The defaults turn on reference location, reference time and acquisition
 * assistance and leave the other six off. Every setter stores its value and raises the flag
 * unconditionally, and the Commit overload replaces all nine at once and raises it too; the
 * GPSAssistData_IsDirty property is the only member that can lower it. Nothing in this class sends
 * the selection to an instrument.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// This API class provides property settings allowing users to configure their wireless testing across device types. 
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureGPSAssistanceData: BaseConfigurationStep
    {
        /// <summary>
        /// NonSerialized, so a deserialized instance has a null DLSRef; within this class it is
        /// only stored by the constructor and never read.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef = null;
        private Boolean m_ReferenceTime;
        private Boolean m_ReferenceLocation;
        private Boolean m_DGPSCorrections;
        private Boolean m_NavigationModel;
        private Boolean m_IonosphericModel;
        private Boolean m_UTCModel;
        private Boolean m_Almanac;
        private Boolean m_AcquisitionAssistance;
        private Boolean m_RealTimeIntegrity;
        /// <summary>
        /// A single flag covers all nine selections, so a caller can tell that something changed
        /// but not which item.
        /// </summary>
        private Boolean m_GPSAssistData_IsDirty;

        public ConfigureGPSAssistanceData(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        
        
       /// <summary>
       /// Sets the nine defaults and raises the dirty flag, so a new instance counts its defaults
       /// as pending; calling it again discards any selections made since.
       /// </summary>
       protected override void InitializeVars()
        {
            m_Almanac = false;
            m_UTCModel = false;
            m_IonosphericModel = false;
            m_NavigationModel = false;
            m_DGPSCorrections = false;
            m_ReferenceLocation = true;
            m_ReferenceTime = true;
            m_AcquisitionAssistance = true;
            m_RealTimeIntegrity = false;

            m_GPSAssistData_IsDirty = true; 
        }

        /// <summary>
        /// The setter raises the flag even when the value does not change: after
        /// GPSAssistData_IsDirty is set to false, assigning ReferenceTime = true to an instance
        /// that already holds true makes the flag true again.
        /// </summary>
        public Boolean ReferenceTime
        {
            get
            {
                return m_ReferenceTime;
            }
            set
            {
                m_ReferenceTime = value;
                m_GPSAssistData_IsDirty = true;
            }
        }
        /// <summary>
        /// Hidden from property grids; writing false marks the current selection as applied and
        /// writing true marks it pending, with no change to the nine values.
        /// </summary>
        [Browsable(false)]
        public Boolean GPSAssistData_IsDirty
        {
            get
            {
                return m_GPSAssistData_IsDirty;
            }
            set
            {
                m_GPSAssistData_IsDirty = value;
            }
        }
        public Boolean ReferenceLocation
        {
            get
            {
                return m_ReferenceLocation;
            }
            set
            {
                m_ReferenceLocation = value;
                m_GPSAssistData_IsDirty = true;
            }
        }
        public Boolean DGPSCorrections
        {
            get
            {
                return m_DGPSCorrections;
            }
            set
            {
                m_DGPSCorrections = value;
                m_GPSAssistData_IsDirty = true;
            }
        }
        public Boolean NavigationModel
        {
            get
            {
                return m_NavigationModel;
            }
            set
            {
                m_NavigationModel = value;
                m_GPSAssistData_IsDirty = true;
            }
        }
        public Boolean IonosphericModel
        {
            get
            {
                return m_IonosphericModel;
            }
            set
            {
                m_IonosphericModel = value;
                m_GPSAssistData_IsDirty = true;
            }
        }
        public Boolean UTCModel
        {
            get
            {
                return m_UTCModel;
            }
            set
            {
                m_UTCModel = value;
                m_GPSAssistData_IsDirty = true;
            }
        }
        public Boolean Almanac
        {
            get
            {
                return m_Almanac;
            }
            set
            {
                m_Almanac = value;
                m_GPSAssistData_IsDirty = true;
            }
        }
        public Boolean AcquisitionAssistance
        {
            get
            {
                return m_AcquisitionAssistance;
            }
            set
            {
                m_AcquisitionAssistance = value;
                m_GPSAssistData_IsDirty = true;
            }
        }
        public Boolean RealTimeIntegrity
        {
            get
            {
                return m_RealTimeIntegrity;
            }
            set
            {
                m_RealTimeIntegrity = value;
                m_GPSAssistData_IsDirty = true;
            }
        }
       
        /// <summary>
         /// This method commits supported users's property (s) as configured to the card.   
         /// </summary>
         /// <param name="l_Almanac">ENable or Disable</param>
         /// <param name="l_UTCModel">ENable or Disable</param>
         /// <param name="l_IonosphericModel">ENable or Disable</param>
         /// <param name="l_NavigationModel">ENable or Disable</param>
         /// <param name="l_DGPSCorrections">ENable or Disable</param>
         /// <param name="l_ReferenceLocation">ENable or Disable</param>
         /// <param name="l_ReferenceTime">ENable or Disable</param>
         /// <param name="l_AcquisitionAssistance">ENable or Disable</param>
         /// <param name="l_RealTimeIntegrity">ENable or Disable</param>
         /// <returns>
         /// Return an enumeration value indicating occurrence of either a failure or success. For a 
         /// failure case relevant error strings are finally updated in the DLSConfigStatus property @see DLSMain#DLSConfigStatus. 
         /// </returns>
        public DLSResultEnum Commit(Boolean l_Almanac, Boolean l_UTCModel, Boolean l_IonosphericModel, Boolean l_NavigationModel, Boolean l_DGPSCorrections, Boolean l_ReferenceLocation, Boolean l_ReferenceTime, Boolean l_AcquisitionAssistance, Boolean l_RealTimeIntegrity)
        {
            // The parameter order differs from the property order, with almanac first and
            // real-time integrity last. For example, Commit(true, false, false, false, false,
            // true, true, true, false) turns on Almanac, ReferenceLocation, ReferenceTime and
            // AcquisitionAssistance and turns off the other five.
            m_Almanac = l_Almanac;
            m_UTCModel = l_UTCModel;
            m_IonosphericModel = l_IonosphericModel;
            m_NavigationModel = l_NavigationModel;
            m_DGPSCorrections = l_DGPSCorrections;
            m_ReferenceLocation = l_ReferenceLocation;
            m_ReferenceTime = l_ReferenceTime;
            m_AcquisitionAssistance = l_AcquisitionAssistance;
            m_RealTimeIntegrity = l_RealTimeIntegrity;
            // Raised even if every argument matches the value already stored.
            m_GPSAssistData_IsDirty = true;
            // Always reports success, because no argument can make this overload fail.
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
