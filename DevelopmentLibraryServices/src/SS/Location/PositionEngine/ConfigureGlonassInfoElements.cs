/*
 * Stores nine on/off selections for GLONASS assistance information elements, along with a public
 * dirty flag. Each property setter stores its value and raises the flag, and the constructor
 * clears the flag through InitializeVars. The Commit overload here only stores all nine values,
 * raises the flag, and returns success, without calling any instrument. Because the flag is
 * public, other code can read it and reset it.
 */
using System;
using System.ComponentModel;

/// <summary>
/// Summary description for ConfigureGlonassInfoElements
/// </summary>
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Hidden from IntelliSense and from property grids, and marked serializable. The DLSMain
    /// reference is left out of serialization.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [Serializable]
    public class ConfigureGlonassInfoElements : BaseConfigurationStep
    {
        [NonSerialized]
        internal DLSMain DLSRef;
        public ConfigureGlonassInfoElements(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }
        protected override void InitializeVars()
        {
            // Only the flag is reset. The nine selections keep the default value false.
            m_GlonassIE_IsDirty = false;
        }

        bool m_TimeModel;
        public bool TimeModel
        {
            get { return m_TimeModel; }
            // Each setter raises the flag on every assignment, even when the value does not
            // change. The eight setters that follow work the same way.
            set { m_TimeModel = value; m_GlonassIE_IsDirty = true; }
        }
        bool m_Corrections;
        public bool Corrections
        {
            get { return m_Corrections; }
            set { m_Corrections = value; m_GlonassIE_IsDirty = true; }
        }
        bool m_NavigationModel;
        public bool NavigationModel
        {
            get { return m_NavigationModel; }
            set { m_NavigationModel = value; m_GlonassIE_IsDirty = true; }
        }
        bool m_Almanac;
        public bool Almanac
        {
            get { return m_Almanac; }
            set { m_Almanac = value; m_GlonassIE_IsDirty = true; }
        }
        bool m_RealTimeIntegrity;
        public bool RealTimeIntegrity
        {
            get { return m_RealTimeIntegrity; }
            set { m_RealTimeIntegrity = value; m_GlonassIE_IsDirty = true; }
        }
        bool m_ReferenceMeasurement;
        public bool ReferenceMeasurement
        {
            get { return m_ReferenceMeasurement; }
            set { m_ReferenceMeasurement = value; m_GlonassIE_IsDirty = true; }
        }
        bool m_AuxiliaryInformation;
        public bool AuxiliaryInformation
        {
            get { return m_AuxiliaryInformation; }
            set { m_AuxiliaryInformation = value; m_GlonassIE_IsDirty = true; }
        }
        bool m_UTCModel;
        public bool UTCModel
        {
            get { return m_UTCModel; }
            set { m_UTCModel = value; m_GlonassIE_IsDirty = true; }
        }
        bool m_AddlUTCModel;
        public bool AddlUTCModel
        {
            get { return m_AddlUTCModel; }
            set { m_AddlUTCModel = value; m_GlonassIE_IsDirty = true; }
        }

        /// <summary>
        /// A single flag shared by all nine selections.
        /// </summary>
        bool m_GlonassIE_IsDirty;
        /// <summary>
        /// Dirty flag
        /// </summary>
        [Browsable(false)]
        public bool GlonassIE_IsDirty
        {
            get { return m_GlonassIE_IsDirty; }
            // Public so outside code can clear the flag once it has used the values.
            set
            {
                m_GlonassIE_IsDirty = value;
            }
        }
        /// <summary>
        /// Replaces all nine selections in one call.
        /// </summary>
        public DLSResultEnum Commit(bool l_TimeModel, bool l_Corrections, bool l_NavigationModel, bool l_Almanac, bool l_RealTimeIntegrity, bool l_ReferenceMeasurement, bool l_AuxiliaryInformation, bool l_UTCModel, bool l_AddlUTCModel)
        {
            // Assignments go to the backing fields directly, and the flag is raised once below
            // instead of by each setter.
            m_TimeModel = l_TimeModel;
            m_Corrections = l_Corrections;
            m_NavigationModel = l_NavigationModel;
            m_Almanac = l_Almanac;
            m_RealTimeIntegrity = l_RealTimeIntegrity;
            m_ReferenceMeasurement = l_ReferenceMeasurement;
            m_AuxiliaryInformation = l_AuxiliaryInformation;
            m_UTCModel = l_UTCModel;
            m_AddlUTCModel = l_AddlUTCModel;
            m_GlonassIE_IsDirty = true;
            // Always returns success, because nothing here can fail.
            return (DLSResultEnum.DLS_SUCCESS);
        }
    }
}
