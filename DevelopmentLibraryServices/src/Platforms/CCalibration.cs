/*
 * Holds calibration tables loaded from XML files and answers path-loss and actual-power lookups by
 * step ID and frequency. There are two tables, each mapping a step ID to a list of points in file
 * order: a measured one filled by LoadCalibrationFile and a nominal one filled by
 * LoadCalibrationNominalFile. GetLossFromTable prefers measured data, falls back to nominal when
 * the step has no measured points, and interpolates linearly between neighbouring frequencies. The
 * lookups scan from the start and stop at the first higher frequency, so they assume each list is
 * in ascending frequency order.
 */
using System;

namespace DevelopmentLibraryServices.Platforms
{
    /// <summary>
    /// A lookup made before any file is loaded throws a wrapped exception, while
    /// IsCalibrationDataPresent returns false instead.
    /// </summary>
    [Serializable]
    class CCalibration
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CCalibration()
        {
        }

        ~CCalibration()
        {
            m_CalSteps = null;
        }

        //holds loss points structure
        private System.Collections.Hashtable m_CalSteps = null;
        /// <summary>
        /// Nominal table, with the same shape as m_CalSteps; it stays null if its file was never
        /// found.
        /// </summary>
        private System.Collections.Hashtable m_CalStepsNominal = null;

        /// <summary>
        /// A structure which defines calibration data
        /// </summary>
        [Serializable]
        struct CalDataPoint
        {
            /// <summary>
            /// Whole-number frequency, rounded from the file's value by Convert.ToInt32, which
            /// rounds halves to even (1950.5 becomes 1950).
            /// </summary>
            public int Frequency;
            public double CalculatedPathLoss;
            public double ActualPower;
        }

        /// <summary>
        /// Gets loss (dB) from Table for the given frequency
        /// </summary>
        /// <param name="CalStepID"></param>
        /// <param name="Frequency"></param>
        /// <returns></returns>
        public double GetLossFromTable(int CalStepID, int Frequency)
        {
            DLSMain.InstrumentAPITrace("entering into the getlossfromtable "  );
            double loss = 0.0;
            bool CalDataFound = false;
            try
	        {
                CalDataPoint LowerCalDataPoint, HigherCalDataPoint;
                System.Collections.ArrayList CalStepData = null;

                DLSMain.InstrumentAPITrace(" m_calsteps " + m_CalSteps  );
                // Measured data is consulted first for this step.
                if (m_CalSteps != null)
                {
                    CalStepData = (System.Collections.ArrayList) m_CalSteps[CalStepID];
                   DLSMain.InstrumentAPITrace("[GetLossFromTable] m_CalSteps != null, StepPoints.Count=" + (CalStepData == null ? 0 : CalStepData.Count).ToString());
                }
                else
                {
                    DLSMain.InstrumentAPITrace("[GetLossFromTable] m_CalSteps == null" );
                }
                // Nominal points are used only when the measured list for this step is absent or
                // empty.
                if ((CalStepData == null || CalStepData.Count == 0) && m_CalStepsNominal != null)
                {
                    CalStepData = (System.Collections.ArrayList)m_CalStepsNominal[CalStepID];
                    DLSMain.InstrumentAPITrace("[GetLossFromTable] m_CalStepsNominal != null, StepPoints.Count=" + (CalStepData == null ? 0 : CalStepData.Count).ToString());
                }
                else
                {
                    DLSMain.InstrumentAPITrace("[GetLossFromTable] m_CalStepsNominal == null");
                }
                if (CalStepData == null || CalStepData.Count == 0)
                    throw new Exception("No calibration data available for cal step=" + CalStepID.ToString() + ", Frequency=" + Frequency.ToString());


                // Out-of-range frequencies only raise a warning. Lower and Higher then end up as
                // the same edge point, so the slope is zero and the edge point's loss is returned
                // unchanged.
                if (Frequency < ((CalDataPoint)CalStepData[0]).Frequency ||
                    Frequency > ((CalDataPoint)CalStepData[CalStepData.Count - 1]).Frequency)
                {
                    new DLSWarning("No calibration data available for " + Frequency.ToString() + " MHz.  Please recalibrate or use nominal values." );
                }

                //handle case of not needing to go through the array list, if lower and upper calibrated frequencies match the input exactly
                HigherCalDataPoint = LowerCalDataPoint = (CalDataPoint)CalStepData[0];

                // Walks until an exact match or the first point above Frequency, with Lower
                // trailing as the last point below it. For example, with points at 1900, 2000 and
                // 2100 and Frequency 1950, Lower is 1900 and Higher stops at 2000.
                int i = 0;
                for (i = 0; i < CalStepData.Count; i++)
                {
                    HigherCalDataPoint = (CalDataPoint)CalStepData[i];
                    if (Frequency == HigherCalDataPoint.Frequency)
                    {
                        loss = HigherCalDataPoint.CalculatedPathLoss;
                        CalDataFound = true;
                        break;
                    }
                    else if (HigherCalDataPoint.Frequency < Frequency)
                    {
                        LowerCalDataPoint = HigherCalDataPoint;
                    }
                    else break;
                }

                double slope = 0, yIntercept = 0, value = 0;
                if (CalDataFound == false)
                {
                    // A gap of more than 50 MHz between the bracketing points only warns; the
                    // interpolation still runs.
                    if (HigherCalDataPoint.Frequency - LowerCalDataPoint.Frequency > 50)
                    {
                        new DLSWarning("No calibration data available for " + Frequency.ToString() + " MHz.  Please recalibrate, use nominal values, or select a supported frequency." );
                    }

                    if (HigherCalDataPoint.Frequency == LowerCalDataPoint.Frequency)
                    {
                        //Ignore
                        slope = 0;
                    }
                    else
                    {
                        // Straight line through both bracketing points, anchored at the higher
                        // one. For example, 1900 at 2.0 dB and 2000 at 3.0 dB give slope 0.01 and
                        // intercept 3.0 − 20 = −17, so 1950 yields 19.5 − 17 = 2.5 dB.
                        slope = (HigherCalDataPoint.CalculatedPathLoss - LowerCalDataPoint.CalculatedPathLoss) / (HigherCalDataPoint.Frequency - LowerCalDataPoint.Frequency);
                    }

                    yIntercept = HigherCalDataPoint.CalculatedPathLoss - slope * HigherCalDataPoint.Frequency;

                    value = slope * Frequency + yIntercept;
                    DLSMain.InstrumentAPITrace("Interpolated path loss value calculated to be: " + value  );
                    loss = value;
                }
            }

            catch (Exception exp)
            {
                // Step and frequency are passed to the wrapper along with the cause.
                throw new DLSException(exp, CalStepID, Frequency);
            }
            return loss;
        }

        /// <summary>
        /// Gets actual (dB) from Table for the given frequency
        /// </summary>
        /// <param name="CalStepID"></param>
        /// <param name="Frequency"></param>
        /// <returns></returns>
        public double GetActualPowerFromTable(int CalStepID, int Frequency, bool IsNominal)
        {
            // Unlike GetLossFromTable, the caller picks the table with IsNominal, and there is
            // neither a fallback nor interpolation. The result is a point's ActualPower only on an
            // exact frequency match, and 0.0 otherwise.
            double actualPower = 0.0;

            try
            {
                CalDataPoint LowerCalDataPoint, HigherCalDataPoint;
                System.Collections.Hashtable CalSteps;

                if (IsNominal)
                    CalSteps = m_CalStepsNominal;
                else
                    CalSteps = m_CalSteps;

                System.Collections.ArrayList CalStepData = null;
                if (CalSteps != null)
                {
                    CalStepData = (System.Collections.ArrayList)CalSteps[CalStepID];
                }
                else
                {
                    DLSMain.InstrumentAPITrace("[GetLossFromTable] CalSteps == null");
                    throw new  Exception("Cal Step == null");
                }

                if (CalStepData == null || CalStepData.Count == 0)
                    throw new Exception("No calibration data available for cal step=" + CalStepID.ToString() + ", Frequency=" + Frequency.ToString());

                // Out-of-range frequencies only warn, and then normally find no exact match.
                if (Frequency < ((CalDataPoint)CalStepData[0]).Frequency ||
                    Frequency > ((CalDataPoint)CalStepData[CalStepData.Count - 1]).Frequency)
                {
                    new DLSWarning("No calibration data available for " + Frequency.ToString() + " MHz.  Please recalibrate or use nominal values." );
                }

                //handle case of not needing to go through the array list, if lower and upper calibrated frequencies match the input exactly
                HigherCalDataPoint = LowerCalDataPoint = (CalDataPoint)CalStepData[0];

                int i = 0;
                for (i = 0; i < CalStepData.Count; i++)
                {
                    HigherCalDataPoint = (CalDataPoint)CalStepData[i];
                    if (Frequency == HigherCalDataPoint.Frequency)
                    {
                        actualPower = HigherCalDataPoint.ActualPower;
                        break;
                    }
                    else if (HigherCalDataPoint.Frequency < Frequency)
                    {
                        LowerCalDataPoint = HigherCalDataPoint;
                    }
                    else break;
                }
            }
            catch (Exception exp)
            {
                throw new DLSException(exp, CalStepID, Frequency );
            }
            return actualPower;
        }

        /// <summary>
        /// Reports whether usable data exists for a step. With IncludeNominal, measured or nominal
        /// points both count. Without it, measured points count only when there is no nominal list
        /// for the step, or when the first frequency both lists share has a different path loss. If
        /// the lists share no frequency, the result is false, and any exception also gives false.
        /// </summary>
        public bool IsCalibrationDataPresent(int CalStepID, bool IncludeNominal)
        {
            bool IsCalDataAvailable = false;

            try 
	        {	 			    
                System.Collections.ArrayList CalStepData = null;

                if (m_CalSteps != null)
                    CalStepData = (System.Collections.ArrayList)m_CalSteps[CalStepID];

                if ((CalStepData == null || CalStepData.Count == 0) && m_CalStepsNominal != null && IncludeNominal)
                    CalStepData = (System.Collections.ArrayList)m_CalStepsNominal[CalStepID];

                if (CalStepData != null && CalStepData.Count > 0)
                {
                    if (IncludeNominal)
                        IsCalDataAvailable = true;
                    else if (m_CalStepsNominal == null)
                        IsCalDataAvailable = true;
                    else
                    {
                        System.Collections.ArrayList NominalStepData = (System.Collections.ArrayList)m_CalStepsNominal[CalStepID];
                        if (NominalStepData == null || NominalStepData.Count == 0)
                            IsCalDataAvailable = true;
                        else
                        {
                            int i1 = 0, i2 = 0;
                            // Merge-style walk over two frequency-sorted lists that advances
                            // whichever side is lower; only the first common point is compared.
                            // For example, measured 1900, 2000 against nominal 1950, 2000 steps
                            // measured, then nominal, then matches at 2000.
                            while (i1 < CalStepData.Count && i2 < NominalStepData.Count)
                            {
                                int f1 = ((CalDataPoint)CalStepData[i1]).Frequency;
                                int f2 = ((CalDataPoint)NominalStepData[i2]).Frequency;
                                if (f1 == f2)
                                {
                                    if (((CalDataPoint)CalStepData[i1]).CalculatedPathLoss != ((CalDataPoint)NominalStepData[i2]).CalculatedPathLoss)
                                        IsCalDataAvailable = true;
                                    break;
                                }
                                else if (f1 < f2)
                                    i1++;
                                else
                                    i2++;
                            }
                        }
                    }
                }
	        }
	        catch
	        {
	        }

            return IsCalDataAvailable;
        }

        /// <summary>
        /// Replaces the measured table with a fresh one and fills it from the file. A missing file
        /// logs and throws, leaving the previous table in place.
        /// </summary>
        public void LoadCalibrationFile(string CalibrationFilePath)
        {
            if (System.IO.File.Exists(CalibrationFilePath))
            {
                m_CalSteps = new System.Collections.Hashtable();
                DLSMain.InstrumentAPITrace("the m_calsteps in the loadcalibrationfile " + m_CalSteps  );
                System.Diagnostics.Trace.WriteLine("calibration file path hashtable()");
                LoadCalibrationFile(CalibrationFilePath, m_CalSteps);
            }
            else
            {
                DLSLogging.Trace( "Warning: calibration file doesn't be found: " + CalibrationFilePath);
                throw new Exception("calibrcaation path "+CalibrationFilePath);
            }
        }

        /// <summary>
        /// Same as above for the nominal table, except that a missing file only logs and the
        /// previous nominal table stays.
        /// </summary>
        public void LoadCalibrationNominalFile(string CalibrationFilePath)
        {
            if (System.IO.File.Exists(CalibrationFilePath))
            {
                m_CalStepsNominal = new System.Collections.Hashtable();
                LoadCalibrationFile(CalibrationFilePath, m_CalStepsNominal);
            }
            else
            {
                DLSLogging.Trace("Warning: nominal calibration file not found: " + CalibrationFilePath);
            }
        }
        /// <summary>
        /// Parses the XML into the given table: one entry per step element, keyed by its integer ID
        /// and holding its points in document order. Step elements are CalibrationStep, or
        /// CalibrationPath when there are none of the first. Points may sit directly under the step
        /// or inside a DataPoints element. A repeated ID makes Hashtable.Add throw. Because the
        /// table is already attached to its field, steps read before a failure remain in it.
        /// </summary>
        private void LoadCalibrationFile(string CalibrationFilePath, System.Collections.Hashtable CalSteps)
        {
            int CalStep = 0;
            try
            {

                System.Xml.XmlDocument XDom = new System.Xml.XmlDocument();
                // With a null resolver the document does not fetch external resources such as DTDs
                // while loading.
                XDom.XmlResolver = null;

                DLSMain.InstrumentAPITrace("Loading Calibration File:", CalibrationFilePath);
                System.Diagnostics.Trace.WriteLine("Loading Calibration File:", CalibrationFilePath);
                XDom.Load(CalibrationFilePath);

                System.Xml.XmlNodeList XNodeListCalSteps = XDom.GetElementsByTagName("CalibrationStep");
                if (0 == XNodeListCalSteps.Count)
                {
                    //We will attempt to read the GenArb format if the GT-5GCT default format is not found.
                    XNodeListCalSteps = XDom.GetElementsByTagName("CalibrationPath");
                }
                for (int i = 0; i < XNodeListCalSteps.Count; i++)
                {
                    System.Collections.ArrayList TableData = new System.Collections.ArrayList();
                    System.Xml.XmlNode XNode = XNodeListCalSteps.Item(i);
                    // ID, Frequency, ActualPow and PathLoss are child elements; if one is missing,
                    // the indexer returns null and the load fails.
                    CalStep = System.Convert.ToInt32(XNode["ID"].InnerText);

                    //We will attempt to read the GenArb format if the GT-5GCT default format is not found.
                    System.Xml.XmlNodeList XNodeListDataPoints = XNode.SelectNodes("DataPoint");
                    if (0 == XNodeListDataPoints.Count)
                    {
                        XNodeListDataPoints = XNode.SelectNodes("DataPoints/DataPoint");
                    }
                    foreach (System.Xml.XmlNode Node in XNodeListDataPoints)
                    {
                        CalDataPoint DataPoint = new CalDataPoint();
                        // Parsed as a double first so decimal frequencies in the file are
                        // accepted, then rounded to an int.
                        double frequency = System.Convert.ToDouble(Node["Frequency"].InnerText);
                        DataPoint.Frequency = System.Convert.ToInt32(frequency);
                        DataPoint.ActualPower = System.Convert.ToDouble(Node["ActualPow"].InnerText);
                        DataPoint.CalculatedPathLoss = System.Convert.ToDouble(Node["PathLoss"].InnerText);
                        // Points are kept in file order without sorting, so the lookups depend on
                        // the file listing frequencies in ascending order.
                        TableData.Add(DataPoint);
                    }

                    CalSteps.Add(CalStep, TableData);
                }

                DLSMain.InstrumentAPITrace("Successfully loaded Calibration File");
            }
            catch (Exception exp)
            {
                throw new DLSException(exp);
            }
        }

    }
}
