/*
 * Holds a cell timing delay for one eNodeB, reached through PHYRef, and writes it to the network
 * emulator when Commit runs. Setting Delay only stores the value and marks it dirty. Commit writes
 * the stored value to eNodeB[eNodeBIndex].CellTimingDelay and clears both dirty flags. Reading
 * Delay in validation mode returns the stored value. In other modes it reads the instrument,
 * falling back to m_getCellTimingDelay when there is no eAirAccess object. Instrument errors are
 * rethrown as DLSException.
 */
using System;
using eAirAccess;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using System.ComponentModel;
using System.Runtime.Remoting.Messaging;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Configures Cell Timing Delay of ENB instance
    /// <para> This implementation is only available for LTE systems.</para>
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CellTimingDelay : BaseConfigurationStep
    {


        #region Instance variable declarations

        /// <summary>
        /// Fallback returned by GetCellTimingDelay when no eAirAccess object exists; set to 0 by
        /// InitializeVars and not assigned elsewhere in this class.
        /// </summary>
        int m_getCellTimingDelay;
        bool m_getCellTimingDelay_IsDirty;
        /// <summary>
        /// Pending value that Commit writes; it is 0 after InitializeVars.
        /// </summary>
        int m_setCellTimingDelay;
        bool m_setCellTimingDelay_IsDirty;

        #endregion

        #region Properties

        /// <summary>
        /// Cell Timing Delay.
        /// </summary>
        public int Delay
        {
            get
            {
                // In validation mode the stored value is returned without touching the instrument.
                if (PHYRef.eNodeBRef.LTERef.DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return m_setCellTimingDelay;
                else
                {
                    // Either way the getter reads the instrument, so a value set but not yet
                    // committed is not visible through Delay outside validation mode.
                    if (!m_setCellTimingDelay_IsDirty)
                    {
                        return GetCellTimingDelay();
                    }

                    return GetCellTimingDelay();
                }
            }
            set
            {
                m_setCellTimingDelay = value;
                m_setCellTimingDelay_IsDirty = true;
            }
        }// CellTimeingdelay


        #endregion

        #region Internal Variable
        /// <summary>
        /// Every instrument lookup walks PHYRef.eNodeBRef.LTERef.DLSRef, and eNodeBRef.eNodeBIndex
        /// selects the eNodeB, so this must be set before Delay or Commit is used.
        /// </summary>
        internal PHY PHYRef = null;
        #endregion
        #region Ctor
        /// <summary>
        /// Configures Cell Timing Delay
        /// </summary>
        /// <param name="instance">LTE eNodeB Instance</param>
        public CellTimingDelay(PHY instance)
        {
            PHYRef = instance;
            InitializeVars();
        }


        #endregion

        #region BaseStep Overrides and Initialize

        /// <summary>
        /// Initializes the cell timing delay.
        /// </summary>
        protected override void InitializeVars()
        {

            m_getCellTimingDelay = 0;

            m_setCellTimingDelay = 0;

            // Both flags start dirty, marking the initial value of 0 as not yet sent.
            SetDirtyBits(true);

        }

        /// <summary>
        /// Sets both dirty flags to the same state.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_getCellTimingDelay_IsDirty = DirtyBitState;
            m_setCellTimingDelay_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Commits the configuration to the instrument.
        /// <para>Configures the cell timing delay of the simulated eNodeB.</para>
        /// </summary>
        /// <returns>DLSResultEnum.DLS_SUCCESS/DLSResultEnum.Error</returns>
        public override DLSResultEnum Commit()
        {
            // Commit writes m_setCellTimingDelay whether or not it is dirty; for example,
            // committing right after construction writes 0.
            DLSResultEnum lResult = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccessAPI eAAObj = (((CeAirAccess)this.PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj);
                SetCellTimingDelay(m_setCellTimingDelay);
                m_getCellTimingDelay_IsDirty = false;
                m_setCellTimingDelay_IsDirty = false;
                lResult = DLSResultEnum.DLS_SUCCESS;
                return lResult;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }


        /// <summary>
        /// Commits the configuration to the instrument.
        /// <para>Configures TimingCellDelay to simulated eNodeB </para>
        /// </summary>
        /// <returns>DLSResultEnum.DLS_SUCCESS/DLSResultEnum.Error</returns>
        public DLSResultEnum Commit(int CellTimingDelay)
        {
            // Goes through the Delay setter. For example, Commit(5) stores 5, marks it dirty, and
            // then Commit writes 5 and clears the flags.
            Delay = CellTimingDelay;
            return Commit();
        }

        #endregion

        #region Helper functions

        /// <summary>
        /// Returns the live instrument value, or the fallback field when there is no eAirAccess
        /// connection.
        /// </summary>
        private int GetCellTimingDelay()
        {
            int CellTimingDelay;
            try
            {
                eAirAccessAPI eAAObj =
                   (((CeAirAccess)this.PHYRef.eNodeBRef.LTERef.DLSRef
                   .SelectedPlaform
                   .Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj);
                if (eAAObj == null)
                {
                    return m_getCellTimingDelay;
                }
                DLSLogging.Trace(
                    "get::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].CellTimingDelay" );

                CellTimingDelay = eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].CellTimingDelay;
                return CellTimingDelay;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Configures the cell timing delay.
        /// </summary>
        /// <param name="celltimedelay">Cell time delay</param>
        /// <returns>true or false</returns>
        private bool SetCellTimingDelay(int celltimedelay)
        {
            // Always returns true when it finishes; failures surface only as DLSException, and
            // Commit ignores the return value.
            try
            {
                eAirAccessAPI eAAObj =
                    (((CeAirAccess)this.PHYRef.eNodeBRef.LTERef.DLSRef
                    .SelectedPlaform
                    .Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj);

                DLSLogging.Trace(
                    "set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].CellTimingDelay" , celltimedelay );

                // Unlike the getter, there is no null check here, so a missing eAirAccess object
                // surfaces as a DLSException wrapping the null access.
                eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].CellTimingDelay = celltimedelay;

                return true;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }


        #endregion



    }//CellTimingDelay
}
