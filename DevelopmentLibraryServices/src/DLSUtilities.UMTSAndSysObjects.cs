/*
 * Gives test code a thin layer over the system simulator reached through m_DLSRef. The UMTS
 * measurement-control setters each fill one value-type parameter block and store it whole on the
 * WCDMA MeasurementControl object. The cell, SIB and TBS setters write properties on a per-cell
 * object and then call Commit on that same object. Query helpers either call Query before reading
 * HSPA properties, or dequeue one event for a subscriber and copy its fields into out or ref
 * parameters. The GetSys_ accessors take 1-based indexes, check them against fixed upper bounds,
 * subtract one and return the simulator object typed as plain object. SetBarredCellStates,
 * EnableSIB5_bis and the TBS setters instead index cells from zero with no check.
 */
using System;
using System.Security.Cryptography;
using System.Net.Sockets;
using NationalInstruments.TestStand.Interop.API;

namespace DevelopmentLibraryServices
{
    public partial class DLSUtilities : Miroria.TestManager.IInstrument
    {
        /*
            UMTS RRC Measurement Control related functions
            Configure Event 1b
         */
        public void ProvideMeasurementControlEvent1bParameters(SS.UMTS.WCDMA.MeasurementControl.triggeringConditions1 tc1,
            double reporting_range, double w, double hysteresis, SS.UMTS.WCDMA.MeasurementControl.timeToTrigger time_to_trigger)
        {
            // The local is declared without new, so C# requires every field of this struct to be
            // assigned before the value is used. A field added to the type must also be set here,
            // or the method stops compiling. The filled block then replaces the Event1bOneShot
            // property in one assignment.
            SS.UMTS.WCDMA.MeasurementControl.event1bOneShot_type ev1bOneShot;

            ev1bOneShot.hysteresis = hysteresis;
            ev1bOneShot.reporting_range = reporting_range;
            ev1bOneShot.tc1 = tc1;
            ev1bOneShot.time_to_trigger = time_to_trigger;
            ev1bOneShot.w = w;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event1bOneShot = ev1bOneShot;
        }
        /// <summary>
        /// Periodic variant of Event 1b. It takes the same five values as the one-shot overload
        /// plus reporting amount and interval, and stores them in the separate Event1bPeriodic
        /// property. Which overload runs depends only on whether the last two arguments are
        /// supplied.
        /// </summary>
        public void ProvideMeasurementControlEvent1bParameters(SS.UMTS.WCDMA.MeasurementControl.triggeringConditions1 tc1,
            double reporting_range, double w, double hysteresis, SS.UMTS.WCDMA.MeasurementControl.timeToTrigger time_to_trigger,
            SS.UMTS.WCDMA.MeasurementControl.reportingAmount reporting_amount, SS.UMTS.WCDMA.MeasurementControl.reportingInterval reporting_interval)
        {
            SS.UMTS.WCDMA.MeasurementControl.event1bPeriodic_type ev1bPeriodic;

            ev1bPeriodic.hysteresis = hysteresis;
            ev1bPeriodic.reporting_range = reporting_range;
            ev1bPeriodic.tc1 = tc1;
            ev1bPeriodic.time_to_trigger = time_to_trigger;
            ev1bPeriodic.w = w;
            ev1bPeriodic.reporting_amount = reporting_amount;
            ev1bPeriodic.reporting_interval = reporting_interval;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event1bPeriodic = ev1bPeriodic;
        }
        // Event 1c
        public void ProvideMeasurementControlEvent1cParameters(double hysteresis, int replacement_activation_threshold,
            SS.UMTS.WCDMA.MeasurementControl.timeToTrigger time_to_trigger,
            SS.UMTS.WCDMA.MeasurementControl.reportingAmount reporting_amount, SS.UMTS.WCDMA.MeasurementControl.reportingInterval reporting_interval)
        {
            // Event 1c takes no triggering condition or weighting, and
            // replacement_activation_threshold is an int passed through unchanged. Fields are set
            // in a different order from the parameters, which does not matter because the struct
            // is stored only once, after all fields are set.
            SS.UMTS.WCDMA.MeasurementControl.event1c_type ev1c;

            ev1c.hysteresis = hysteresis;
            ev1c.replacement_activation_threshold = replacement_activation_threshold;
            ev1c.reporting_amount = reporting_amount;
            ev1c.reporting_interval = reporting_interval;
            ev1c.time_to_trigger = time_to_trigger;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event1c = ev1c;
        }
        // Event 1d
        public void ProvideMeasurementControlEvent1dParameters(double hysteresis,
            SS.UMTS.WCDMA.MeasurementControl.timeToTrigger time_to_trigger)
        {
            // Event 1d carries only hysteresis and time to trigger, so this is the smallest of the
            // event blocks.
            SS.UMTS.WCDMA.MeasurementControl.event1d_type ev1d;

            ev1d.hysteresis = hysteresis;
            ev1d.time_to_trigger = time_to_trigger;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event1d = ev1d;
        }

        // Event 1e
        public void ProvideMeasurementControlEvent1eParameters(SS.UMTS.WCDMA.MeasurementControl.triggeringConditions1 tc1, int threshold3G, double hysteresis, SS.UMTS.WCDMA.MeasurementControl.timeToTrigger time_to_trigger)
        {
            // Events 1e and 1f take the same four inputs with the same field names, but they are
            // distinct struct types written to the separate Event1e and Event1f properties.
            SS.UMTS.WCDMA.MeasurementControl.event1e_type ev1e;

            ev1e.hysteresis = hysteresis;
            ev1e.tc1 = tc1;
            ev1e.threshold3G = threshold3G;
            ev1e.time_to_trigger = time_to_trigger;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event1e = ev1e;
        }

        // Event 1f
        public void ProvideMeasurementControlEvent1fParameters(SS.UMTS.WCDMA.MeasurementControl.triggeringConditions1 tc1, int threshold3G, double hysteresis, SS.UMTS.WCDMA.MeasurementControl.timeToTrigger time_to_trigger)
        {
            SS.UMTS.WCDMA.MeasurementControl.event1f_type ev1f;

            ev1f.hysteresis = hysteresis;
            ev1f.tc1 = tc1;
            ev1f.threshold3G = threshold3G;
            ev1f.time_to_trigger = time_to_trigger;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event1f = ev1f;
        }
        
        // Event 2X
        public void ProvideMeasurementControlEvent2XParameters(SS.UMTS.WCDMA.MeasurementControl.measurementTypesInterFdd meas_type, int filterCoeff)
        {

            // Event 2X holds no threshold. It carries the inter-frequency measurement type and a
            // filter coefficient, both copied as given.
            SS.UMTS.WCDMA.MeasurementControl.event2X_type event_2X;
            event_2X.filterCoeff = filterCoeff;
            event_2X.meas_type = meas_type;
            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event2X = event_2X;
        }

        // Event 2b
        public void ProvideMeasurementControlEvent2bParameters(int thresholdUsed, double wUsed, double hysteresis, SS.UMTS.WCDMA.MeasurementControl.timeToTrigger time_to_trigger, int thresholdNonUsed, double wNonUsed)
        {
            // Event 2b needs a threshold and a weight for both the used and the non-used
            // frequency. The parameter order is used threshold, used weight, hysteresis, time to
            // trigger, non-used threshold, non-used weight, so callers must follow the signature
            // rather than the order of the field writes.
            SS.UMTS.WCDMA.MeasurementControl.event2b_type ev2b;
            ev2b.hysteresis = hysteresis;
            ev2b.thresholdNonUsed = thresholdNonUsed;
            ev2b.thresholdUsed = thresholdUsed;
            ev2b.time_to_trigger = time_to_trigger;
            ev2b.wNonUsed = wNonUsed;
            ev2b.wUsed = wUsed;
            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event2b = ev2b;
        }
        // Event 2d
        public void ProvideMeasurementControlEvent2dParameters(int threshold3G, double w, double hysteresis, SS.UMTS.WCDMA.MeasurementControl.timeToTrigger time_to_trigger)
        {
            // Event 2d takes a single threshold3G and weighting w, with no used or non-used split.
            SS.UMTS.WCDMA.MeasurementControl.event2d_type ev2d;
            ev2d.hysteresis = hysteresis;
            ev2d.threshold3G = threshold3G;
            ev2d.time_to_trigger = time_to_trigger;
            ev2d.w = w;
            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event2d = ev2d;
        }

        // Event 2f
        public void ProvideMeasurementControlEvent2fParameters(int thresholdUsed, double wUsed, double hysteresis, SS.UMTS.WCDMA.MeasurementControl.timeToTrigger time_to_trigger)
        {
            // Event 2f uses the same thresholdUsed and wUsed names as the used side of Event 2b,
            // without the non-used pair.
            SS.UMTS.WCDMA.MeasurementControl.event2f_type event_2f;

            event_2f.hysteresis = hysteresis;
            event_2f.thresholdUsed = thresholdUsed;
            event_2f.time_to_trigger = time_to_trigger;
            event_2f.wUsed = wUsed;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event2f = event_2f;
        }
        // Event 3x
        public void ProvideMeasurementControlEvent3XParameters(SS.UMTS.WCDMA.MeasurementControl.measurementTypesFdd meas_type,
            SS.UMTS.WCDMA.MeasurementControl.bsicVerificationRequired bsic_verify, int utranFilterCoeff, int geranFilterCoeff)
        {
            // The GSM overload of Event 3X carries BSIC verification and a GERAN filter
            // coefficient alongside the UTRAN one, and is stored in Event3XGSM.
            SS.UMTS.WCDMA.MeasurementControl.event3XGSM_type ev3XGSM;

            ev3XGSM.bsic_verify = bsic_verify;
            ev3XGSM.GeranFilterCoeff = geranFilterCoeff;
            ev3XGSM.meas_type = meas_type;
            ev3XGSM.UtranFilterCoeff = utranFilterCoeff;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event3XGSM = ev3XGSM;
        }
        /// <summary>
        /// The LTE overload differs from the GSM overload in its second parameter type, so the
        /// compiler picks between them by argument types. It writes Event3XLTE with E-UTRA
        /// measurement and reporting quantities and an E-UTRA filter coefficient.
        /// </summary>
        public void ProvideMeasurementControlEvent3XParameters(SS.UMTS.WCDMA.MeasurementControl.measurementTypesFdd meas_type,
            SS.UMTS.WCDMA.MeasurementControl.measurementQuantityEUTRA meas_quantity_eutra, int utranFilterCoeff, int eutraFilterCoeff,
            SS.UMTS.WCDMA.MeasurementControl.reportingQuantityEUTRA rep_quantity_eutra)
        {
            SS.UMTS.WCDMA.MeasurementControl.event3XLTE_type ev3XLTE;

            ev3XLTE.EutraFilterCoeff = eutraFilterCoeff;
            ev3XLTE.meas_quantity_eutra = meas_quantity_eutra;
            ev3XLTE.meas_type = meas_type;
            ev3XLTE.rep_quantity_eutra = rep_quantity_eutra;
            ev3XLTE.UtranFilterCoeff = utranFilterCoeff;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event3XLTE = ev3XLTE;
        }
        // Event 3a
        public void ProvideMeasurementControlEvent3aParameters(int threshold3G, int threshold2G, double w, double hysteresis, SS.UMTS.WCDMA.MeasurementControl.timeToTrigger time_to_trigger)
        {
            SS.UMTS.WCDMA.MeasurementControl.event3a_type ev3a;

            ev3a.hysteresis = hysteresis;
            ev3a.threshold3G = threshold3G;
            // The threshold2G argument lands in thresholdOtherTechnology. Only the parameter name
            // mentions 2G; the stored field does not.
            ev3a.thresholdOtherTechnology = threshold2G;
            ev3a.time_to_trigger = time_to_trigger;
            ev3a.w = w;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event3a = ev3a;
        }
        // Event 5x
        public void ProvideMeasurementControlEvent5XParameters(bool voiceTrChUsed, int voiceTrCh1, int voiceTrCh2, int voiceTrCh3, bool dataTrChUsed, int dataTrCh1)
        {
            // Flags record whether the voice and data transport channel numbers are in use. The
            // channel ints are copied whether or not the matching flag is set.
            SS.UMTS.WCDMA.MeasurementControl.event5X_type ev5X;

            ev5X.dataTrCh1 = dataTrCh1;
            ev5X.dataTrChUsed = dataTrChUsed;
            ev5X.voiceTrCh1 = voiceTrCh1;
            ev5X.voiceTrCh2 = voiceTrCh2;
            ev5X.voiceTrCh3 = voiceTrCh3;
            ev5X.voiceTrChUsed = voiceTrChUsed;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event5X = ev5X;
        }
        // Event 6x
        public void ProvideMeasurementControlEvent6XParameters()
        {
            SS.UMTS.WCDMA.MeasurementControl.event6X_type event6X;

            // Event 6X has no inputs and configure is always set to true, so calling this method
            // is the whole request. Nothing here can set it to false.
            event6X.configure = true;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.Event6X = event6X;
        }
        // Periodic measurement
        public void ProvideMeasurementControlPeriodicMeasurementInfoParameters(SS.UMTS.WCDMA.MeasurementControl.reportingAmount reporting_amount,
            SS.UMTS.WCDMA.MeasurementControl.reportingIntervalLong reporting_interval)
        {
            // Periodic reporting takes reportingIntervalLong, a different type from the
            // reportingInterval used by Event 1b periodic and Event 1c.
            SS.UMTS.WCDMA.MeasurementControl.periodicMeasurementInfo info;

            info.reporting_amount = reporting_amount;
            info.reporting_interval = reporting_interval;

            m_DLSRef.SS.UMTS.WCDMA.MeasurementControl.PeriodicMeasurementInfo = info;
        }

        // Other than Measurement Control related functions
        public void GetHspaActiveCells(out int hsdpaActiveCell, out int hsupaActiveCell)
        {
            // Query is called first, then both active-cell values are read from the same
            // HspaActiveCell object and cast to int.
            m_DLSRef.SS.UMTS.WCDMA.HspaActiveCell.Query();
            hsdpaActiveCell = (int)m_DLSRef.SS.UMTS.WCDMA.HspaActiveCell.HsdpaActiveCell;
            hsupaActiveCell = (int)m_DLSRef.SS.UMTS.WCDMA.HspaActiveCell.HsupaActiveCell;
        }

        public void GetHspaCategories(out int hsdpaCategory, out int hsupaCategory)
        {
            // Follows the same Query-then-read order as GetHspaActiveCells. The category
            // properties are assigned to the int outputs without a cast.
            m_DLSRef.SS.UMTS.WCDMA.HspaCategory.Query();
            hsdpaCategory = m_DLSRef.SS.UMTS.WCDMA.HspaCategory.HsdpaCategory;
            hsupaCategory = m_DLSRef.SS.UMTS.WCDMA.HspaCategory.HsupaCategory;
        }

        public void GetMessageInformationFromQueue(string Subscriber, QueueType queueType,  ref MessageDirection msgDirection, ref LogicalChannel logicalChannel, ref int MessageType, ref int frameNumber)
        {
            // Only the RRC signalling queue is handled. Any other QueueType dequeues nothing and
            // leaves all four ref arguments exactly as the caller passed them.
            if (queueType == QueueType.RRCSignallingQueue)
            {
                SS.UMTS.WCDMA.RRCSignalingQueue.RRCSignalingEvent qMessage = new SS.UMTS.WCDMA.RRCSignalingQueue.RRCSignalingEvent();
                // Each call takes one event for Subscriber from the WCDMA RRC signalling queue.
                qMessage = m_DLSRef.SS.UMTS.WCDMA.RRCSignalingQueue.Dequeue(Subscriber);

                // The raw direction and channel fields are cast to the MessageDirection and
                // LogicalChannel enums. C# enum casts do not check that a value is a defined
                // member.
                msgDirection = (MessageDirection)qMessage.messageDirection;
                logicalChannel = (LogicalChannel)qMessage.logicalChannel;
                MessageType = qMessage.messageType;
                frameNumber = qMessage.frameNumber;
            }
        }

        public void GetMessageInformationFromRRQueue(string Subscriber, ref SS.UMTS.GSM.RREventsQueue.MessageType MessageType
                                                                , ref uint FrameNumber)
        {
            // GSM RR counterpart with no queue-type switch: it always dequeues from the RR events
            // queue for Subscriber and copies the message type and frame number.
            SS.UMTS.GSM.RREventsQueue.RREvent qMessage = new SS.UMTS.GSM.RREventsQueue.RREvent();

            qMessage = m_DLSRef.SS.UMTS.GSM.RREventsQueue.Dequeue(Subscriber);

            MessageType = qMessage.messageType;
            FrameNumber = qMessage.frameNumber;
        }

        #region OTHER
        /// <summary>
        /// Configures the UMTS cells and UMTS BTSs as barred or non-barred.
        /// </summary>
        /// <param name="barredCells">UMTS cells to barred or non-barred.</param>
        public void SetBarredCellStates(SS.UMTS.UMTS.UMTS_CELL_ID_BITMAP_ENUM barredCells)
        {
            // Bits 0 to 5 of barredCells map to WCDMA cells 0 to 5, because mask starts at 1 and
            // doubles on each pass. Every cell is committed on each call, so a clear bit un-bars a
            // cell instead of leaving it alone. For example, barredCells = 5 (bits 0 and 2) bars
            // cells 0 and 2 and commits non-barred to cells 1, 3, 4 and 5.
            for (int i = 0, mask = 1; i < 6; i++, mask <<= 1)
            {
                // (value & mask) == mask is true exactly when the single bit in mask is set.
                m_DLSRef.SS.UMTS.WCDMA.Cell[i].RRC.BarredState.Commit((((uint)barredCells & mask) == mask) ? true : false);
            }

            // GSM cells use bits 16 to 19, since mask starts at 65536, which is 1 << 16. A value
            // of 131072 (bit 17) bars GSM cell 1 and un-bars GSM cells 0, 2 and 3. Bits 6 to 15
            // and those above 19 are never read.
            for (int i = 0, mask = 65536; i < 4; i++, mask <<= 1)
            {
                m_DLSRef.SS.UMTS.GSM.Cell[i].RR.BarredState.Commit((((uint)barredCells & mask) == mask) ? true : false);
            }
        }

        #region SIB5_bis
        /// <summary>
        /// cellIndex is used directly as a zero-based index with no range check, unlike the 1-based
        /// GetSys_ accessors.
        /// </summary>
        public DLSResultEnum EnableSIB5_bis(int cellIndex, bool isSIB5_bisEnabled)
        {
            DLSResultEnum result = DLSResultEnum.dlsFALSE;

            try
            {
                // The flag is set on ConfigureSIBContents before Commit is called on that same
                // object, so the new value is in place when the commit runs.
                m_DLSRef.SS.UMTS.WCDMA.Cell[cellIndex].RRC.ConfigureSIBContents.SIB5_bis_Enabled = isSIB5_bisEnabled;

                m_DLSRef.SS.UMTS.WCDMA.Cell[cellIndex].RRC.ConfigureSIBContents.Commit();

                result = DLSResultEnum.dlsTRUE;
            }
            catch (Exception ex)
            {
                // Any exception becomes a DLSError whose message is this text followed by the
                // caught exception converted to a string. The method therefore either returns
                // dlsTRUE or throws; it never returns dlsFALSE.
                throw new DLSError("Error occurred in enabling/disabling SIB5_bis" + ex);
            }
            return result;
        }

        #endregion

        #region UMTS Controller and MAC
        
        #region TBS Size using Fixed TbsLookup
        /// <summary>
        /// All four values are written to ConfigureTBSSelectionMethod before a single Commit.
        /// ModulationScheme and MACdPDUSize arrive as ints and are cast to their enums, and because
        /// a C# enum cast accepts any int, an undefined value is not rejected here.
        /// </summary>
        public DLSResultEnum SetFixedTBSParams(int cellIndex, int TBS, int ModulationScheme, int NumHSPDSCHCodes, int MACdPDUSize)
        {
            DLSResultEnum result = DLSResultEnum.dlsFALSE;

            try
            {
                m_DLSRef.SS.UMTS.WCDMA.Cell[cellIndex].MAC.ConfigureTBSSelectionMethod.TBS = TBS;

                m_DLSRef.SS.UMTS.WCDMA.Cell[cellIndex].MAC.ConfigureTBSSelectionMethod.ModulationScheme =
                    (SS.UMTS.WCDMA.Cell.ConfigureTBSSelectionMethod.ModulationSchemeEnum)ModulationScheme;

                m_DLSRef.SS.UMTS.WCDMA.Cell[cellIndex].MAC.ConfigureTBSSelectionMethod.NumHSPDSCHCodes = NumHSPDSCHCodes;

                // Fixed TBS (Fixed TbsLookup) related attributes.
                m_DLSRef.SS.UMTS.WCDMA.Cell[cellIndex].MAC.ConfigureTBSSelectionMethod.m_MACdPDUSize_FixedTBS =
                    (SS.UMTS.WCDMA.Cell.ConfigureTBSSelectionMethod.MACdPDUSizesEnum)(MACdPDUSize);

                // Commit comes last, so all four staged values are set when it runs.
                m_DLSRef.SS.UMTS.WCDMA.Cell[cellIndex].MAC.ConfigureTBSSelectionMethod.Commit();

                result = DLSResultEnum.dlsTRUE;
            }
            catch (Exception e)
            {
                // As in EnableSIB5_bis, any exception is rethrown as DLSError with the original's
                // text appended, so the method returns dlsTRUE whenever it returns at all.
                throw new DLSError("Error occurred while commiting the Fixed TBS Params" + e);
            }
            return result;
        }

        /// <summary>
        /// Sets only the selection method and commits it. It works on the same
        /// ConfigureTBSSelectionMethod object as SetFixedTBSParams, and each method calls its own
        /// Commit; the caller decides the order of the two calls.
        /// </summary>
        public DLSResultEnum SetFixedTBSSelectionMethod(int cellIndex, int TBSSelectionMethod)

        {
            DLSResultEnum result = DLSResultEnum.dlsFALSE;

            try
            {
                m_DLSRef.SS.UMTS.WCDMA.Cell[cellIndex].MAC.ConfigureTBSSelectionMethod.FixedTBS_SelectionMethod = (SS.UMTS.WCDMA.Cell.ConfigureTBSSelectionMethod.TBSSelectionMethodEnum)TBSSelectionMethod;
                m_DLSRef.SS.UMTS.WCDMA.Cell[cellIndex].MAC.ConfigureTBSSelectionMethod.Commit();
                result = DLSResultEnum.dlsTRUE;
            }
            catch (Exception e)
            {
                throw new DLSError("Error occurred while commiting the Fixed TBS Selection Method" + e);
            }
            return result;
        }

        #endregion

        #endregion

        #endregion

        #region New DLS API

        #region C2K API

        /// <summary>
        /// Exposes the C2K COM Object to the Software Officer.
        /// </summary>
        /// <returns>Handle to C2K DLS COM Object</returns>
        public object GetSys_C2K_Object()
        {
            // Returns the C2K object typed as object, so callers need a cast or late binding to
            // use its members. No index applies here.
            object C2kRef = null;

            C2kRef = m_DLSRef.SS.C2K;

            return C2kRef;
        }

        public object GetSys_C2K_BSC_Object(int BSCNdx)
        {
            object BSCRef = null;

            // Valid BSC indexes are 1 and 2. The index is 1-based and decremented before use, so 1
            // selects BSC[0]; any other value throws a plain Exception.
            if ((BSCNdx < 1) || (BSCNdx > 2))
                throw new Exception("Invalid BSC Index for GetSys_C2K_BSC_Object()[1...MAX_BSC]");

            BSCRef = m_DLSRef.SS.C2K.BSC[BSCNdx - 1];

            return BSCRef;
        }

        public object GetSys_C2K_BTS_Object(int BSCNdx, int BTSNdx)
        {
            object BTSRef = null;

            // Both indexes are checked, each 1 to 2, before anything is read. For example, BSCNdx
            // = 2 and BTSNdx = 1 return BSC[1].BTS[0].
            if ((BSCNdx < 1) || (BSCNdx > 2))
                throw new Exception("Invalid BSC Index for GetBTS()");

            if ((BTSNdx < 1) || (BTSNdx > 2))
                throw new Exception("Invalid BTS Index for GetBTS()[1...MAX_BTS]");

            BTSRef = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].BTS[BTSNdx - 1];

            return BTSRef;
        }

        public object GetSys_C2K_eAN_Object(int ANIndex)
        {
            object ANRef = null;

            // eAN indexes 1 and 2 map to eAN[0] and eAN[1].
            if ((ANIndex < 1) || (ANIndex > 2))
                throw new Exception("Invalid AN Index for GetAN()[1...MAX_AN]");

            ANRef = m_DLSRef.SS.C2K.eAN[ANIndex - 1];

            return ANRef;
        }

        public object GetSys_C2K_SECTOR_Object(int ANIndex, int SectorNdx)
        {
            object SectorRef = null;

            if ((ANIndex < 1) || (ANIndex > 2))
                throw new Exception("Invalid AN Index for GetSector()[1...MAX_AN]");

            // The sector range is 1 to 1, so SectorNdx must be exactly 1 and always yields
            // DOSector[0] of the chosen eAN.
            if ((SectorNdx < 1) || (SectorNdx > 1))
                throw new Exception("Invalid Sector Index for GetSector()[1...MAX_SECTOR]");

            SectorRef = m_DLSRef.SS.C2K.eAN[ANIndex - 1].DOSector[SectorNdx - 1];

            return SectorRef;
        }

        #endregion

        #region LTE API

        #region LTE Common

        /// <summary>
        /// Exposes the LTE COM Object to the Software Officer.
        /// </summary>
        /// <returns>Handle to LTE DLS COM Object</returns>
        public object GetSys_LTE_Object()
        {
            object LTERef = null;

            LTERef = m_DLSRef.SS.LTE;

            return LTERef;
        }

        public object GetSys_LTE_LogStatistics_Object()
        {
            object LTELogRef = null;

            // Returns the LogStatistics object under LTE; it takes no index.
            LTELogRef = m_DLSRef.SS.LTE.LogStatistics;

            return LTELogRef;
        }

        #endregion

        #region LTE eNodeB

        public object GetSys_LTE_eNodeB_Object(int eNodeBNdx)
        {
            object eNodeBRef = null;

            // eNodeB indexes run from 1 to 4 and map to eNodeB[0] through eNodeB[3].
            if ((eNodeBNdx < 1) || (eNodeBNdx > 4))
                throw new Exception("Invalid eNodeB Index for GeteNodeB()[1...MAX_E_NODEB]");

            eNodeBRef = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1];

            return eNodeBRef;
        }

        public object GetSys_LTE_eNodeB_API_Object(int eNodeBNdx, LTEeNODEBAPIObjectEnum APIEnum)
        {
            object eNodeBAPIRef = null;

            if ((eNodeBNdx < 1) || (eNodeBNdx > 4))
                throw new Exception("Invalid eNodeB Index for GeteNodeB()[1...MAX_E_NODEB]");

            // After the index check, APIEnum picks one configuration or logging member of the
            // chosen eNodeB. Any value not listed throws, so null comes back only if the selected
            // property itself is null.
            switch (APIEnum)
            {
                case LTEeNODEBAPIObjectEnum.L3LogCtrl:
                    eNodeBAPIRef = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].ConfigureL3LogCtrl;
                    break;

                case LTEeNODEBAPIObjectEnum.LogRLCMACStatistics:
                    eNodeBAPIRef = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].LogRLCMACStatistics;
                    break;

                case LTEeNODEBAPIObjectEnum.ConfigureCQILog:
                    eNodeBAPIRef = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].ConfigureCQIlog;
                    break;

                case LTEeNODEBAPIObjectEnum.EnableL3SendRRCRecfg:
                    eNodeBAPIRef = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].EnableLayer3SendRLCRecfg;
                    break;

                case LTEeNODEBAPIObjectEnum.EnabledWaitUlNasDuringHOReestablish:
                    eNodeBAPIRef = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].ConfigureWaitUlNasDuringHoReestablish;
                    break;

                case LTEeNODEBAPIObjectEnum.TotalNumOfSoftChannelBit:
                    eNodeBAPIRef = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].ConfigureTotalNumOfSoftChannelBits;
                    break;

                default:
                    throw new Exception("Invalid LTEeNODEBAPIObjectEnum specified for GetSys_LTE_eNodeB_API_Object");

            }

            return eNodeBAPIRef;
        }

        #endregion

        #endregion

        #region UMTS API

        public object GetSys_UMTS_Object()
        {
            object UMTSRef = null;

            UMTSRef = m_DLSRef.SS.UMTS;

            return UMTSRef;
        }

        public object GetSys_GSM_Object()
        {
            object GSMRef = null;

            // The GSM object is reached under the UMTS object rather than directly under SS.
            GSMRef = m_DLSRef.SS.UMTS.GSM;

            return GSMRef;
        }

        public object GetSys_UMTS_WCDMA_Cell_Object(int CellNdx)
        {
            object CellRef = null;

            //UMTS enumeration starts from zero, so converted to one based index
            if ((CellNdx < 1) || (CellNdx > 6))
                throw new Exception("Invalid Cell Index for UMTS GetSys_UMTS_WCDMA_Cell_Object()[1...MAX_WCDMA_CELLS]");

            // CellNdx 1 to 6 maps to Cell[0] through Cell[5], the same WCDMA cells that
            // SetBarredCellStates addresses as 0 to 5.
            CellRef = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1];

            return CellRef;
        }

        public object GetSys_NAS_Object()
        {
            object NASRef = null;

            // NAS is reached under the UMTS object, not under CoreNetwork.
            NASRef = m_DLSRef.SS.UMTS.NAS;

            return NASRef;

        }

        public object GetSys_UMTS_GSM_Cell_Object(int CellNdx)
        {
            object CellRef = null;

            //UMTS enumeration starts from zero, so converted to one based index
            if ((CellNdx < 1) || (CellNdx > 4))
                throw new Exception("Invalid BTS Index for UMTS GetSys_UMTS_GSM_Cell_Object()[1...MAX_UMTS_BTS_SUPPORTED]");

            // CellNdx 1 to 4 maps to GSM Cell[0] through Cell[3], the four GSM cells that
            // SetBarredCellStates sets from bits 16 to 19.
            CellRef = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1];

            return CellRef;
        }

        #endregion

        #region NAS API

        #region Core Network API

        public object GetSys_CoreNetwork_Object()
        {
            object CoreNetworkRef = null;

            CoreNetworkRef = m_DLSRef.SS.CoreNetwork;

            return CoreNetworkRef;
        }

        public object GetSys_CoreNetwork_PDN_Object(int PDNNdx)
        {
            object PDNRef = null;

            //UMTS enumeration starts from zero, so converted to one based index
            if ((PDNNdx < 1) || (PDNNdx > 6))
                throw new Exception("Invalid PDN Index [1...MAX_PDN_SUPPORTED]");

            // PDN indexes 1 to 6 map to PDN[0] through PDN[5].
            PDNRef = m_DLSRef.SS.CoreNetwork.PDN[PDNNdx - 1];

            return PDNRef;
        }

        public object GetSys_CoreNetwork_PDN_API_Object(int PDNNdx, PDNAPIObjectEnum APIObject)
        {
            object APIRef = null;

            //UMTS enumeration starts from zero, so converted to one based index
            if ((PDNNdx < 1) || (PDNNdx > 6))
                throw new Exception("Invalid PDN Index [1...MAX_PDN_SUPPORTED]");

            // After PDNNdx is checked, the enum picks either the disconnect member or the
            // connected-state member of that PDN. Any other value throws.
            switch (APIObject)
            {
                case PDNAPIObjectEnum.DISCONNECT:
                    APIRef = m_DLSRef.SS.CoreNetwork.PDN[PDNNdx - 1].DisconnectFromPDN;
                    break;

                case PDNAPIObjectEnum.IS_CONNECTED:
                    APIRef = m_DLSRef.SS.CoreNetwork.PDN[PDNNdx - 1].PDNConnected;
                    break;

                default:
                    throw new Exception("Invalid PDNAPIObjectEnum");
            }

            return APIRef;

        }

        public object GetSys_CoreNetwork_API_Object(CoreNetworkAPIObjectEnum APIObject)
        {
            object APIRef = null;

            // No index is needed here: the enum alone picks one of four core-network members, and
            // any other value throws.
            switch (APIObject)
            {
                case CoreNetworkAPIObjectEnum.IMS_REGISTRATION:
                    APIRef = m_DLSRef.SS.CoreNetwork.IMSRegistration;
                    break;

                case CoreNetworkAPIObjectEnum.IMS_MESSAGES:
                    APIRef = m_DLSRef.SS.CoreNetwork.IMSMessages;
                    break;

                case CoreNetworkAPIObjectEnum.IMS_SMS:
                    APIRef = m_DLSRef.SS.CoreNetwork.IMSSMS;
                    break;

                case CoreNetworkAPIObjectEnum.CFG_FIXEDIP:
                    APIRef = m_DLSRef.SS.CoreNetwork.ConfigureFixedIPMode;
                    break;

                default:
                    throw new Exception("Invalid CoreNetworkAPIObjectEnum");
            }

            return APIRef;
        }

        #endregion

        #region PDN Dedicated Bearer

        public object GetSys_CoreNetwork_PDN_DedicatedBearer_API_Object(int PDNNdx, int DedicatedBearerNdx, DedicatedBearerAPIObjectEnum APIObject)
        {
            object APIRef = null;

            // Both indexes are checked first, PDN 1 to 6 and bearer 1 to 2. PDNNdx = 3 with
            // DedicatedBearerNdx = 2 addresses PDN[2].DedicatedBearer[1].
            if ((PDNNdx < 1) || (PDNNdx > 6))
                throw new Exception("Invalid PDN Index [1...MAX_PDN_SUPPORTED]");

            if ((DedicatedBearerNdx < 1) || (DedicatedBearerNdx > 2))
                throw new Exception("Invalid DedicatedBearerNdx Index [1...MAX_DEDICATED_BEARERS_SUPPORTED]");

            // CONFIGURE_DEDICATED_BEARER returns the bearer object itself, and the other cases
            // return one of its members. There is no default branch, so an unlisted enum value
            // returns null rather than throwing.
            switch (APIObject)
            {
                case DedicatedBearerAPIObjectEnum.CONFIGURE_DEDICATED_BEARER:
                    APIRef = m_DLSRef.SS.CoreNetwork.PDN[PDNNdx - 1].DedicatedBearer[DedicatedBearerNdx - 1];
                    break;

                case DedicatedBearerAPIObjectEnum.ACTIVATE:
                    APIRef = m_DLSRef.SS.CoreNetwork.PDN[PDNNdx - 1].DedicatedBearer[DedicatedBearerNdx - 1].Activate;
                    break;

                case DedicatedBearerAPIObjectEnum.DEACTIVATE:
                    APIRef = m_DLSRef.SS.CoreNetwork.PDN[PDNNdx - 1].DedicatedBearer[DedicatedBearerNdx - 1].Deactivate;
                    break;

                case DedicatedBearerAPIObjectEnum.IS_ACTIVATED:
                    APIRef = m_DLSRef.SS.CoreNetwork.PDN[PDNNdx - 1].DedicatedBearer[DedicatedBearerNdx - 1].Activated;
                    break;

            }

            return APIRef;
        }

        #endregion

        #endregion

        #region 3GPP Network

        public object GetSys_Network_Object()
        {
            object NetworkRef = null;

            // Returns the top-level Network object, which holds the IMS entries indexed below.
            NetworkRef = m_DLSRef.SS.Network;

            return NetworkRef;
        }

        #region IMS

        public object GetSys_Network_IMS_Object(int IMSNdx)
        {
            object IMSRef = null;

            // The IMS range is 1 to 1, so only IMSNdx = 1 is accepted, and it maps to IMS[0].
            if ((IMSNdx < 1) || (IMSNdx > 1))
                throw new Exception("Invalid IMS Index [1...MAX_IMS_SUPPORTED]");

            IMSRef = m_DLSRef.SS.Network.IMS[IMSNdx - 1];

            return IMSRef;
        }

        #endregion

        #endregion
        #endregion

    }
}
