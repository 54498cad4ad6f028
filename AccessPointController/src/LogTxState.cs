/*
 * Tallies transmit data-rate states across calls to StartLogging and keeps a running percentage
 * breakdown of them. Each call either clears the shared tallies, when the Reset flag is set, or
 * counts the current TxState text into one fixed bucket or the unknown bucket, rebuilds
 * TxStateResult from the non-zero buckets, and appends one line with the raw state, RSSI and SNR
 * to a text file. The counters and the reset flag are static and shared, while the state text,
 * readings, path and result string belong to each instance. Properties are set before StartLogging
 * is called; StopLogging and Commit only mark the step done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms.Design;

using DevelopmentLibraryServices;
using DLTestCase;

namespace AccessPointController
{
    /// <summary>
    /// Represents the AP TxState logging step 
    /// </summary>
    [
    EditorBrowsable(EditorBrowsableState.Always),
    Browsable(true),
    TypeConverter(typeof(PropertySorter))
    ]
    public class LogTxState : BaseStepEx, ILoggingStep
    {

        #region Member Fields
        /// <summary>
        /// Matched exactly, case and spacing included, against the switch labels in StartLogging.
        /// The empty starting value matches no label, so a call made before TxState is set counts
        /// toward the unknown bucket.
        /// </summary>
        private string _txState = "";
        /// <summary>
        /// Empty until the first counting call on this instance, and emptied again when this
        /// instance runs ResetStats.
        /// </summary>
        private string _txStateResult = "";

        /// <summary>
        /// Per instance, unlike the counters, so each step writes its own last readings to the
        /// file.
        /// </summary>
        private float _rssi;
        private float _snr;

        /// <summary>
        /// Combined with the file name through Path.Combine when each line is written. The
        /// directory is created on first write if it does not exist.
        /// </summary>
        private string _directory = @"c:\\temp";
        private string _filename = @"ClientDetails.txt";
        private List<string> _txStates = new List<string>();

        /// <summary>
        /// Static, like every counter below, so all LogTxState steps in the process share one tally
        /// and one pending reset flag. Setting Reset or changing Filename on any instance clears
        /// the counts for all of them.
        /// </summary>
        private static Boolean _reset = false;


        /// <summary>
        /// Counts every StartLogging call that is not a reset, including unrecognised states. It is
        /// the divisor in ConvertToPercentage, so the bucket percentages add up to roughly 100.
        /// </summary>
        private static Int32 _totalNumberOfMeasurements = 0;

        // 802.11a/b/g
        private static Int32 _1 = 0;
        private static Int32 _2 = 0;
        private static Int32 _5_5 = 0;
        private static Int32 _11 = 0;
        private static Int32 _6 = 0;
        private static Int32 _9 = 0;
        private static Int32 _12 = 0;
        private static Int32 _18 = 0;
        private static Int32 _24 = 0;
        private static Int32 _36 = 0;
        private static Int32 _48 = 0;
        private static Int32 _54 = 0;

        // 802.11n
        private static Int32 _MCS0 = 0;
        private static Int32 _MCS1 = 0;
        private static Int32 _MCS2 = 0;
        private static Int32 _MCS3 = 0;
        private static Int32 _MCS4 = 0;
        private static Int32 _MCS5 = 0;
        private static Int32 _MCS6 = 0;
        private static Int32 _MCS7 = 0;
        private static Int32 _MCS8 = 0;
        private static Int32 _MCS9 = 0;
        private static Int32 _MCS10 = 0;
        private static Int32 _MCS11 = 0;
        private static Int32 _MCS12 = 0;
        private static Int32 _MCS13 = 0;
        private static Int32 _MCS14 = 0;
        private static Int32 _MCS15 = 0;

        /// <summary>
        /// One bucket per "mN/0.0" state text, N from 0 to 15. These are kept apart from the plain
        /// "mN" buckets and are listed as "MN/0.0" in the result.
        /// </summary>
        private static Int32 _M0_0pt0 = 0;
        private static Int32 _M1_0pt0 = 0;
        private static Int32 _M2_0pt0 = 0;
        private static Int32 _M3_0pt0 = 0;
        private static Int32 _M4_0pt0 = 0;
        private static Int32 _M5_0pt0 = 0;
        private static Int32 _M6_0pt0 = 0;
        private static Int32 _M7_0pt0 = 0;
        private static Int32 _M8_0pt0 = 0;
        private static Int32 _M9_0pt0 = 0;
        private static Int32 _M10_0pt0 = 0;
        private static Int32 _M11_0pt0 = 0;
        private static Int32 _M12_0pt0 = 0;
        private static Int32 _M13_0pt0 = 0;
        private static Int32 _M14_0pt0 = 0;
        private static Int32 _M15_0pt0 = 0;

        /// <summary>
        /// One bucket per "mN ss1" state text, N from 0 to 15, listed as "MN SS1" in the result.
        /// </summary>
        private static Int32 _M0_SS1 = 0;
        private static Int32 _M1_SS1 = 0;
        private static Int32 _M2_SS1 = 0;
        private static Int32 _M3_SS1 = 0;
        private static Int32 _M4_SS1 = 0;
        private static Int32 _M5_SS1 = 0;
        private static Int32 _M6_SS1 = 0;
        private static Int32 _M7_SS1 = 0;
        private static Int32 _M8_SS1 = 0;
        private static Int32 _M9_SS1 = 0;
        private static Int32 _M10_SS1 = 0;
        private static Int32 _M11_SS1 = 0;
        private static Int32 _M12_SS1 = 0;
        private static Int32 _M13_SS1 = 0;
        private static Int32 _M14_SS1 = 0;
        private static Int32 _M15_SS1 = 0;

        /// <summary>
        /// One bucket per "mN ss2" state text, N from 0 to 15, listed as "MN SS2" in the result.
        /// </summary>
        private static Int32 _M0_SS2 = 0;
        private static Int32 _M1_SS2 = 0;
        private static Int32 _M2_SS2 = 0;
        private static Int32 _M3_SS2 = 0;
        private static Int32 _M4_SS2 = 0;
        private static Int32 _M5_SS2 = 0;
        private static Int32 _M6_SS2 = 0;
        private static Int32 _M7_SS2 = 0;
        private static Int32 _M8_SS2 = 0;
        private static Int32 _M9_SS2 = 0;
        private static Int32 _M10_SS2 = 0;
        private static Int32 _M11_SS2 = 0;
        private static Int32 _M12_SS2 = 0;
        private static Int32 _M13_SS2 = 0;
        private static Int32 _M14_SS2 = 0;
        private static Int32 _M15_SS2 = 0;

        /// <summary>
        /// Counts every state text that matches no switch label, so the total always equals the sum
        /// of all the buckets.
        /// </summary>
        private static Int32 _unknown = 0;

        private string _errorDescription = "NO ERROR";
        private Boolean _error = false;
        #endregion

        #region Properties

        //
        // General Settings 
        //
        [Category("1. General Settings"),
        Description("Logs the current Tx State."),
        DisplayName("Tx State"),
        PropertyOrder(100)
        ]
        public string TxState
        {
            // Write-only. The text is read only by StartLogging, for the switch and the file line.
            set { _txState = value; }
        }

        /// <summary>
        /// This instance's copy of the breakdown. Because the counters are shared, it includes
        /// samples logged by every instance up to this instance's last counting call, not the
        /// totals as they stand now.
        /// </summary>
        [Category("1. General Settings"),
        Description("Returns the Tx State information."),
        DisplayName("Tx State Result"),
        PropertyOrder(200)
        ]
        public string TxStateResult
        {
            get { return _txStateResult; }
        }

        [Category("1. General Settings"),
        Description("Resets the counters to zero"),
        DisplayName("Reset"),
        PropertyOrder(300)
        ]
        public Boolean Reset
        {
            // Write-only. While set, the next StartLogging resets the counts instead of logging.
            set { _reset = value; }
        }

        [Category("1. General Settings"),
        Description("Logs the RSSI value"),
        DisplayName("RSSI"),
        PropertyOrder(400)
        ]
        public Single RSSI
        {
            // Stored as given. RSSI and SNR only affect the text written to the file, never the
            // counters or the percentages.
            set { _rssi = value; }
        }

        [Category("1. General Settings"),
        Description("Logs the SNR value"),
        DisplayName("SNR"),
        PropertyOrder(500)
        ]
        public Single SNR
        {
            set { _snr = value; }
        }

        [Category("1. General Settings"),
        Description("Direcoty where the log file will be written."),
        DisplayName("Directory Name"),
        PropertyOrder(600)
        ]
        public string DirectoryName
        {
            // Unlike Filename, changing the directory does not clear the counts, so one running
            // tally can continue into files in different directories.
            set { _directory = value; }
        }

        [Category("1. General Settings"),
        Description("Filename for the log file."),
        DisplayName("Filename"),
        PropertyOrder(700)
        ]
        public string Filename
        {
            set 
            {
                // Setting the same name leaves the tally alone. Any different name clears the
                // shared counts before it is stored, including the first change away from the
                // default name. The log file itself is not touched.
                if (_filename != value)
                {
                    ResetStats();
                }
                _filename = value; 
            }
        }


        // 
        // Error Info
        //
        [Category("2. Error Info"),
        Description("Contains the error description."),
        DisplayName("Error Description"),
        PropertyOrder(200)
        ]
        public string ErrorDescription
        {
            get { return _errorDescription; }
        }

        [Category("2. Error Info"),
        Description("Indicates if an error has occured."),
        DisplayName("Error Status"),
        PropertyOrder(300)
        ]
        public Boolean Error
        {
            get { return _error; }
        }


        #endregion

        public LogTxState()
        {
        }

        /// <summary>
        /// ILoggingStep's options, unused by this step as by its sibling Log steps.
        /// </summary>
        [Browsable(false)]
        public Hashtable Options
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #region BaseStep Member Overrides

        [Browsable(false)]
        public override bool Done
        {
            get
            {
                // Always reports finished, whatever was assigned. The setter still passes the
                // value on to the base step.
                return true;
            }
            set
            {
                base.Done = value;
            }
        }
        #endregion

        #region ILoggingStep Members

        public virtual DLSResultEnum StartLogging()
        {

            // Never reassigned, so any call that returns gives 0. Failures reach the caller only
            // as the rethrown exception.
            DLSResultEnum result = 0;

            Debug.WriteTrace("LogTxState - StartLogging()");

            try
            {
                // A reset call only clears the shared counters and the flag, then returns. It
                // counts nothing, rebuilds no result string and writes no line to the file.
                if (_reset)
                {
                    ResetStats();
                }
                else
                {

                    // Counted before the switch so the current sample is included. This also keeps
                    // the total at one or more, so ConvertToPercentage never divides by zero on
                    // this path.
                    _totalNumberOfMeasurements++;

                    // Check the data rate state and clculate the percentage
                    switch (_txState)
                    {
                        // Plain "mN" labels, N from 0 to 15, feed the MCS buckets. Matching is
                        // ordinal and case-sensitive, so "M7" or "m7 " with a trailing space falls
                        // through to the default.
                        case "m0":
                            _MCS0++;
                            break;
                        case "m1":
                            _MCS1++;
                            break;
                        case "m2":
                            _MCS2++;
                            break;
                        case "m3":
                            _MCS3++;
                            break;
                        case "m4":
                            _MCS4++;
                            break;
                        case "m5":
                            _MCS5++;
                            break;
                        case "m6":
                            _MCS6++;
                            break;
                        case "m7":
                            _MCS7++;
                            break;
                        case "m8":
                            _MCS8++;
                            break;
                        case "m9":
                            _MCS9++;
                            break;
                        case "m10":
                            _MCS10++;
                            break;
                        case "m11":
                            _MCS11++;
                            break;
                        case "m12":
                            _MCS12++;
                            break;
                        case "m13":
                            _MCS13++;
                            break;
                        case "m14":
                            _MCS14++;
                            break;
                        case "m15":
                            _MCS15++;
                            break;

                        // Rate labels must match with their ".0" suffix. "1.0" is counted here,
                        // but "1" or "1.00" goes to the unknown bucket.
                        case "1.0":
                            _1++;
                            break;
                        case "2.0":
                            _2++;
                            break;
                        case "5.5":
                            _5_5++;
                            break;
                        case "11.0":
                            _11++;
                            break;
                        case "6.0":
                            _6++;
                            break;
                        case "9.0":
                            _9++;
                            break;
                        case "12.0":
                            _12++;
                            break;
                        case "18.0":
                            _18++;
                            break;
                        case "24.0":
                            _24++;
                            break;
                        case "36.0":
                            _36++;
                            break;
                        case "48.0":
                            _48++;
                            break;
                        case "54.0":
                            _54++;
                            break;
                            
                        // These labels are distinct from the plain "mN" ones, so "m7" and "m7/0.0"
                        // are tallied and reported as two separate entries.
                        case "m0/0.0":
                            _M0_0pt0++;
                            break;
                        case "m1/0.0":
                            _M1_0pt0++;
                            break;
                        case "m2/0.0":
                            _M2_0pt0++;
                            break;
                        case "m3/0.0":
                            _M3_0pt0++;
                            break;
                        case "m4/0.0":
                            _M4_0pt0++;
                            break;
                        case "m5/0.0":
                            _M5_0pt0++;
                            break;
                        case "m6/0.0":
                            _M6_0pt0++;
                            break;
                        case "m7/0.0":
                            _M7_0pt0++;
                            break;
                        case "m8/0.0":
                            _M8_0pt0++;
                            break;
                        case "m9/0.0":
                            _M9_0pt0++;
                            break;
                        case "m10/0.0":
                            _M10_0pt0++;
                            break;
                        case "m11/0.0":
                            _M11_0pt0++;
                            break;
                        case "m12/0.0":
                            _M12_0pt0++;
                            break;
                        case "m13/0.0":
                            _M13_0pt0++;
                            break;
                        case "m14/0.0":
                            _M14_0pt0++;
                            break;
                        case "m15/0.0":
                            _M15_0pt0++;
                            break;

                        // The ss1 and ss2 labels need exactly one space after the MCS number. Two
                        // spaces or a tab fall through to the default.
                        case "m0 ss1":
                            _M0_SS1++;
                            break;
                        case "m1 ss1":
                            _M1_SS1++;
                            break;
                        case "m2 ss1":
                            _M2_SS1++;
                            break;
                        case "m3 ss1":
                            _M3_SS1++;
                            break;
                        case "m4 ss1":
                            _M4_SS1++;
                            break;
                        case "m5 ss1":
                            _M5_SS1++;
                            break;
                        case "m6 ss1":
                            _M6_SS1++;
                            break;
                        case "m7 ss1":
                            _M7_SS1++;
                            break;
                        case "m8 ss1":
                            _M8_SS1++;
                            break;
                        case "m9 ss1":
                            _M9_SS1++;
                            break;
                        case "m10 ss1":
                            _M10_SS1++;
                            break;
                        case "m11 ss1":
                            _M11_SS1++;
                            break;
                        case "m12 ss1":
                            _M12_SS1++;
                            break;
                        case "m13 ss1":
                            _M13_SS1++;
                            break;
                        case "m14 ss1":
                            _M14_SS1++;
                            break;
                        case "m15 ss1":
                            _M15_SS1++;
                            break;

                        // Same pattern as the ss1 group, counting into the SS2 buckets.
                        case "m0 ss2":
                            _M0_SS2++;
                            break;
                        case "m1 ss2":
                            _M1_SS2++;
                            break;
                        case "m2 ss2":
                            _M2_SS2++;
                            break;
                        case "m3 ss2":
                            _M3_SS2++;
                            break;
                        case "m4 ss2":
                            _M4_SS2++;
                            break;
                        case "m5 ss2":
                            _M5_SS2++;
                            break;
                        case "m6 ss2":
                            _M6_SS2++;
                            break;
                        case "m7 ss2":
                            _M7_SS2++;
                            break;
                        case "m8 ss2":
                            _M8_SS2++;
                            break;
                        case "m9 ss2":
                            _M9_SS2++;
                            break;
                        case "m10 ss2":
                            _M10_SS2++;
                            break;
                        case "m11 ss2":
                            _M11_SS2++;
                            break;
                        case "m12 ss2":
                            _M12_SS2++;
                            break;
                        case "m13 ss2":
                            _M13_SS2++;
                            break;
                        case "m14 ss2":
                            _M14_SS2++;
                            break;
                        case "m15 ss2":
                            _M15_SS2++;
                            break;

                        // The unmatched text goes to the debug log, and the same raw text is still
                        // written to the file line below.
                        default:
                            Debug.WriteDebug("Unknown Data Rate: " + _txState);
                            // Unknown states still count toward the total, so they lower every
                            // other bucket's percentage.
                            _unknown++;
                            break;
                            

                    }

                    // Entries are listed in the fixed order below, not in order of arrival, and
                    // only buckets with a non-zero count appear. With two "m7" and one "54.0", the
                    // result is "Tx Rate Percentages - Rate 54 : 33.3, MCS 7 : 66.7".
                    string resultString = "Tx Rate Percentages - ";

                    // Each non-zero bucket is divided by the shared total, and the total grows on
                    // every call, so earlier entries change value each time. After one "1.0" the
                    // result reads "Rate 1 : 100.0". After a second call with "2.0" it reads "Rate
                    // 1 : 50.0, Rate 2 : 50.0".
                    if (_1 != 0)
                    {
                        resultString = resultString + "Rate 1 : " + ConvertToPercentage(_1) + ", ";
                    }
                    if (_2 != 0)
                    {
                        resultString = resultString + "Rate 2 : " + ConvertToPercentage(_2) + ", ";
                    }
                    if (_5_5 != 0)
                    {
                        resultString = resultString + "Rate 5.5 : " + ConvertToPercentage(_5_5) + ", ";
                    }
                    if (_11 != 0)
                    {
                        resultString = resultString + "Rate 11 : " + ConvertToPercentage(_11) + ", ";
                    }
                    if (_6 != 0)
                    {
                        resultString = resultString + "Rate 6 : " + ConvertToPercentage(_6) + ", ";
                    }
                    if (_9 != 0)
                    {
                        resultString = resultString + "Rate 9 : " + ConvertToPercentage(_9) + ", ";
                    }
                    if (_12 != 0)
                    {
                        resultString = resultString + "Rate 12 : " + ConvertToPercentage(_12) + ", ";
                    }
                    if (_18 != 0)
                    {
                        resultString = resultString + "Rate 18 : " + ConvertToPercentage(_18) + ", ";
                    }
                    if (_24 != 0)
                    {
                        resultString = resultString + "Rate 24 : " + ConvertToPercentage(_24) + ", ";
                    }
                    if (_36 != 0)
                    {
                        resultString = resultString + "Rate 36 : " + ConvertToPercentage(_36) + ", ";
                    }
                    if (_48 != 0)
                    {
                        resultString = resultString + "Rate 48 : " + ConvertToPercentage(_48) + ", ";
                    }
                    if (_54 != 0)
                    {
                        resultString = resultString + "Rate 54 : " + ConvertToPercentage(_54) + ", ";
                    }
                    // The MCS entries follow all twelve rate entries, whichever arrived first.
                    if (_MCS0 != 0)
                    {
                        resultString = resultString + "MCS 0 : " + ConvertToPercentage(_MCS0) + ", ";
                    }
                    if (_MCS1 != 0)
                    {
                        resultString = resultString + "MCS 1 : " + ConvertToPercentage(_MCS1) + ", ";
                    }
                    if (_MCS2 != 0)
                    {
                        resultString = resultString + "MCS 2 : " + ConvertToPercentage(_MCS2) + ", ";
                    }
                    if (_MCS3 != 0)
                    {
                        resultString = resultString + "MCS 3 : " + ConvertToPercentage(_MCS3) + ", ";
                    }
                    if (_MCS4 != 0)
                    {
                        resultString = resultString + "MCS 4 : " + ConvertToPercentage(_MCS4) + ", ";
                    }
                    if (_MCS5 != 0)
                    {
                        resultString = resultString + "MCS 5 : " + ConvertToPercentage(_MCS5) + ", ";
                    }
                    if (_MCS6 != 0)
                    {
                        resultString = resultString + "MCS 6 : " + ConvertToPercentage(_MCS6) + ", ";
                    }
                    if (_MCS7 != 0)
                    {
                        resultString = resultString + "MCS 7 : " + ConvertToPercentage(_MCS7) + ", ";
                    }
                    if (_MCS8 != 0)
                    {
                        resultString = resultString + "MCS 8 : " + ConvertToPercentage(_MCS8) + ", ";
                    }
                    if (_MCS9 != 0)
                    {
                        resultString = resultString + "MCS 9 : " + ConvertToPercentage(_MCS9) + ", ";
                    }
                    if (_MCS10 != 0)
                    {
                        resultString = resultString + "MCS 10 : " + ConvertToPercentage(_MCS10) + ", ";
                    }
                    if (_MCS11 != 0)
                    {
                        resultString = resultString + "MCS 11 : " + ConvertToPercentage(_MCS11) + ", ";
                    }
                    if (_MCS12 != 0)
                    {
                        resultString = resultString + "MCS 12 : " + ConvertToPercentage(_MCS12) + ", ";
                    }
                    if (_MCS13 != 0)
                    {
                        resultString = resultString + "MCS 13 : " + ConvertToPercentage(_MCS13) + ", ";
                    }
                    if (_MCS14 != 0)
                    {
                        resultString = resultString + "MCS 14 : " + ConvertToPercentage(_MCS14) + ", ";
                    }
                    if (_MCS15 != 0)
                    {
                        resultString = resultString + "MCS 15 : " + ConvertToPercentage(_MCS15) + ", ";
                    }

                    // The "/0.0" group follows the plain MCS group. The ss1 group comes next, then
                    // the ss2 group, and Unknown comes last.
                    if (_M0_0pt0 != 0)
                    {
                        resultString = resultString + "M0/0.0 : " + ConvertToPercentage(_M0_0pt0) + ", ";
                    }
                    if (_M1_0pt0 != 0)
                    {
                        resultString = resultString + "M1/0.0 : " + ConvertToPercentage(_M1_0pt0) + ", ";
                    }
                    if (_M2_0pt0 != 0)
                    {
                        resultString = resultString + "M2/0.0 : " + ConvertToPercentage(_M2_0pt0) + ", ";
                    }
                    if (_M3_0pt0 != 0)
                    {
                        resultString = resultString + "M3/0.0 : " + ConvertToPercentage(_M3_0pt0) + ", ";
                    }
                    if (_M4_0pt0 != 0)
                    {
                        resultString = resultString + "M4/0.0 : " + ConvertToPercentage(_M4_0pt0) + ", ";
                    }
                    if (_M5_0pt0 != 0)
                    {
                        resultString = resultString + "M5/0.0 : " + ConvertToPercentage(_M5_0pt0) + ", ";
                    }
                    if (_M6_0pt0 != 0)
                    {
                        resultString = resultString + "M6/0.0 : " + ConvertToPercentage(_M6_0pt0) + ", ";
                    }
                    if (_M7_0pt0 != 0)
                    {
                        resultString = resultString + "M7/0.0 : " + ConvertToPercentage(_M7_0pt0) + ", ";
                    }
                    if (_M8_0pt0 != 0)
                    {
                        resultString = resultString + "M8/0.0 : " + ConvertToPercentage(_M8_0pt0) + ", ";
                    }
                    if (_M9_0pt0 != 0)
                    {
                        resultString = resultString + "M9/0.0 : " + ConvertToPercentage(_M9_0pt0) + ", ";
                    }
                    if (_M10_0pt0 != 0)
                    {
                        resultString = resultString + "M10/0.0 : " + ConvertToPercentage(_M10_0pt0) + ", ";
                    }
                    if (_M11_0pt0 != 0)
                    {
                        resultString = resultString + "M11/0.0 : " + ConvertToPercentage(_M11_0pt0) + ", ";
                    }
                    if (_M12_0pt0 != 0)
                    {
                        resultString = resultString + "M12/0.0 : " + ConvertToPercentage(_M12_0pt0) + ", ";
                    }
                    if (_M13_0pt0 != 0)
                    {
                        resultString = resultString + "M13/0.0 : " + ConvertToPercentage(_M13_0pt0) + ", ";
                    }
                    if (_M14_0pt0 != 0)
                    {
                        resultString = resultString + "M14/0.0 : " + ConvertToPercentage(_M14_0pt0) + ", ";
                    }
                    if (_M15_0pt0 != 0)
                    {
                        resultString = resultString + "M15/0.0 : " + ConvertToPercentage(_M15_0pt0) + ", ";
                    }

                    if (_M0_SS1 != 0)
                    {
                        resultString = resultString + "M0 SS1 : " + ConvertToPercentage(_M0_SS1) + ", ";
                    }
                    if (_M1_SS1 != 0)
                    {
                        resultString = resultString + "M1 SS1 : " + ConvertToPercentage(_M1_SS1) + ", ";
                    }
                    if (_M2_SS1 != 0)
                    {
                        resultString = resultString + "M2 SS1 : " + ConvertToPercentage(_M2_SS1) + ", ";
                    }
                    if (_M3_SS1 != 0)
                    {
                        resultString = resultString + "M3 SS1 : " + ConvertToPercentage(_M3_SS1) + ", ";
                    }
                    if (_M4_SS1 != 0)
                    {
                        resultString = resultString + "M4 SS1 : " + ConvertToPercentage(_M4_SS1) + ", ";
                    }
                    if (_M5_SS1 != 0)
                    {
                        resultString = resultString + "M5 SS1 : " + ConvertToPercentage(_M5_SS1) + ", ";
                    }
                    if (_M6_SS1 != 0)
                    {
                        resultString = resultString + "M6 SS1 : " + ConvertToPercentage(_M6_SS1) + ", ";
                    }
                    if (_M7_SS1 != 0)
                    {
                        resultString = resultString + "M7 SS1 : " + ConvertToPercentage(_M7_SS1) + ", ";
                    }
                    if (_M8_SS1 != 0)
                    {
                        resultString = resultString + "M8 SS1 : " + ConvertToPercentage(_M8_SS1) + ", ";
                    }
                    if (_M9_SS1 != 0)
                    {
                        resultString = resultString + "M9 SS1 : " + ConvertToPercentage(_M9_SS1) + ", ";
                    }
                    if (_M10_SS1 != 0)
                    {
                        resultString = resultString + "M10 SS1 : " + ConvertToPercentage(_M10_SS1) + ", ";
                    }
                    if (_M11_SS1 != 0)
                    {
                        resultString = resultString + "M11 SS1 : " + ConvertToPercentage(_M11_SS1) + ", ";
                    }
                    if (_M12_SS1 != 0)
                    {
                        resultString = resultString + "M12 SS1 : " + ConvertToPercentage(_M12_SS1) + ", ";
                    }
                    if (_M13_SS1 != 0)
                    {
                        resultString = resultString + "M13 SS1 : " + ConvertToPercentage(_M13_SS1) + ", ";
                    }
                    if (_M14_SS1 != 0)
                    {
                        resultString = resultString + "M14 SS1 : " + ConvertToPercentage(_M14_SS1) + ", ";
                    }
                    if (_M15_SS1 != 0)
                    {
                        resultString = resultString + "M15 SS1 : " + ConvertToPercentage(_M15_SS1) + ", ";
                    }

                    if (_M0_SS2 != 0)
                    {
                        resultString = resultString + "M0 SS2 : " + ConvertToPercentage(_M0_SS2) + ", ";
                    }
                    if (_M1_SS2 != 0)
                    {
                        resultString = resultString + "M1 SS2 : " + ConvertToPercentage(_M1_SS2) + ", ";
                    }
                    if (_M2_SS2 != 0)
                    {
                        resultString = resultString + "M2 SS2 : " + ConvertToPercentage(_M2_SS2) + ", ";
                    }
                    if (_M3_SS2 != 0)
                    {
                        resultString = resultString + "M3 SS2 : " + ConvertToPercentage(_M3_SS2) + ", ";
                    }
                    if (_M4_SS2 != 0)
                    {
                        resultString = resultString + "M4 SS2 : " + ConvertToPercentage(_M4_SS2) + ", ";
                    }
                    if (_M5_SS2 != 0)
                    {
                        resultString = resultString + "M5 SS2 : " + ConvertToPercentage(_M5_SS2) + ", ";
                    }
                    if (_M6_SS2 != 0)
                    {
                        resultString = resultString + "M6 SS2 : " + ConvertToPercentage(_M6_SS2) + ", ";
                    }
                    if (_M7_SS2 != 0)
                    {
                        resultString = resultString + "M7 SS2 : " + ConvertToPercentage(_M7_SS2) + ", ";
                    }
                    if (_M8_SS2 != 0)
                    {
                        resultString = resultString + "M8 SS2 : " + ConvertToPercentage(_M8_SS2) + ", ";
                    }
                    if (_M9_SS2 != 0)
                    {
                        resultString = resultString + "M9 SS2 : " + ConvertToPercentage(_M9_SS2) + ", ";
                    }
                    if (_M10_SS2 != 0)
                    {
                        resultString = resultString + "M10 SS2 : " + ConvertToPercentage(_M10_SS2) + ", ";
                    }
                    if (_M11_SS2 != 0)
                    {
                        resultString = resultString + "M11 SS2 : " + ConvertToPercentage(_M11_SS2) + ", ";
                    }
                    if (_M12_SS2 != 0)
                    {
                        resultString = resultString + "M12 SS2 : " + ConvertToPercentage(_M12_SS2) + ", ";
                    }
                    if (_M13_SS2 != 0)
                    {
                        resultString = resultString + "M13 SS2 : " + ConvertToPercentage(_M13_SS2) + ", ";
                    }
                    if (_M14_SS2 != 0)
                    {
                        resultString = resultString + "M14 SS2 : " + ConvertToPercentage(_M14_SS2) + ", ";
                    }
                    if (_M15_SS2 != 0)
                    {
                        resultString = resultString + "M15 SS2 : " + ConvertToPercentage(_M15_SS2) + ", ";
                    }

                    // When present, Unknown is the last entry. With one "m0" and one "xyz" the
                    // result ends "MCS 0 : 50.0, Unknown : 50.0".
                    if (_unknown != 0)
                    {
                        resultString = resultString + "Unknown : " + ConvertToPercentage(_unknown) + ", ";
                    }

                    // Strips the trailing ", " left by the last entry. At least one bucket is
                    // always non-zero here, so no entry text is trimmed.
                    resultString = resultString.TrimEnd(new char[] { ',', ' ' });
                    // Holds the running breakdown since the last reset, not just the current
                    // sample.
                    _txStateResult = resultString;

                    // Create the Directory, if it doesnt exist
                    if (!Directory.Exists(_directory))
                    {
                        // CreateDirectory also creates any missing parent folders, so a nested
                        // path works on first use.
                        Directory.CreateDirectory(_directory);
                    }

                    // Create the full filename
                    string fullFilename = Path.Combine(_directory, _filename);
                    // If Filename is itself a rooted path, Path.Combine returns it unchanged and
                    // the directory setting has no effect.
                    Debug.WriteInfo("Filename: " + fullFilename);

                    // The full breakdown goes only to the debug log and TxStateResult. The file
                    // gets the raw state line instead.
                    Debug.WriteInfo(_txStateResult);

                    // Opened in append mode, so each call adds one line and earlier lines are kept
                    // across runs and resets. The counters were already updated above, so a failed
                    // write still leaves this sample counted.
                    StreamWriter writer = new StreamWriter(fullFilename, true);
                    // Writes the raw TxState text with the latest RSSI and SNR. The "00.0" format
                    // pads to two integer digits: 7.5 gives "07.5", -65.5 gives "-65.5". RSSI and
                    // SNR keep their last assigned values, starting at 0.
                    writer.WriteLine(_txState + ", " + _rssi.ToString("00.0") + ", " + _snr.ToString("00.0"));
                    // The file is opened and closed on every counting call, so no handle is held
                    // between steps.
                    writer.Flush();
                    writer.Close();

                }
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "LogTxState - StartLogging()");
                // The exception is rethrown after logging, so Done is not set and the caller sees
                // the failure.
                throw;
            }
            // Reached only when no exception escaped, on both the reset path and the counting
            // path.
            Done = true;
            return result;
        }

        public virtual DLSResultEnum StopLogging()
        {
            // Stopping does nothing else, and the counters carry over to the next run.
            DLSResultEnum result = 0;

            Done = true;
            return result;
        }

        public virtual DLSResultEnum Commit()
        {
            // Commit writes nothing extra. Each line is already on disk when StartLogging returns.
            DLSResultEnum result = 0;

            Done = true;
            return result;
        }
        #endregion


        /// <summary>
        /// Zeroes the shared total and every bucket, so percentages start afresh. The log file,
        /// RSSI, SNR, directory and file name are left as they are. A bucket added to the switch
        /// must also be zeroed here and listed in StartLogging, or its count would survive resets.
        /// </summary>
        private void ResetStats()
        {
            // The total is cleared along with the buckets. The next counting call sets it back to
            // 1 before any percentage is computed.
            _totalNumberOfMeasurements = 0;
            _1 = 0;
            _2 = 0;
            _5_5 = 0;
            _11 = 0;
            _6 = 0;
            _9 = 0;
            _12 = 0;
            _18 = 0;
            _24 = 0;
            _36 = 0;
            _48 = 0;
            _54 = 0;
            _MCS0 = 0;
            _MCS1 = 0;
            _MCS2 = 0;
            _MCS3 = 0;
            _MCS4 = 0;
            _MCS5 = 0;
            _MCS6 = 0;
            _MCS7 = 0;
            _MCS8 = 0;
            _MCS9 = 0;
            _MCS10 = 0;
            _MCS11 = 0;
            _MCS12 = 0;
            _MCS13 = 0;
            _MCS14 = 0;
            _MCS15 = 0;

            // The four MCS-based groups are cleared in the same order as they are declared and
            // listed.
            _M0_0pt0 = 0;
            _M1_0pt0 = 0;
            _M2_0pt0 = 0;
            _M3_0pt0 = 0;
            _M4_0pt0 = 0;
            _M5_0pt0 = 0;
            _M6_0pt0 = 0;
            _M7_0pt0 = 0;
            _M8_0pt0 = 0;
            _M9_0pt0 = 0;
            _M10_0pt0 = 0;
            _M11_0pt0 = 0;
            _M12_0pt0 = 0;
            _M13_0pt0 = 0;
            _M14_0pt0 = 0;
            _M15_0pt0 = 0;

            _M0_SS1 = 0;
            _M1_SS1 = 0;
            _M2_SS1 = 0;
            _M3_SS1 = 0;
            _M4_SS1 = 0;
            _M5_SS1 = 0;
            _M6_SS1 = 0;
            _M7_SS1 = 0;
            _M8_SS1 = 0;
            _M9_SS1 = 0;
            _M10_SS1 = 0;
            _M11_SS1 = 0;
            _M12_SS1 = 0;
            _M13_SS1 = 0;
            _M14_SS1 = 0;
            _M15_SS1 = 0;

            _M0_SS2 = 0;
            _M1_SS2 = 0;
            _M2_SS2 = 0;
            _M3_SS2 = 0;
            _M4_SS2 = 0;
            _M5_SS2 = 0;
            _M6_SS2 = 0;
            _M7_SS2 = 0;
            _M8_SS2 = 0;
            _M9_SS2 = 0;
            _M10_SS2 = 0;
            _M11_SS2 = 0;
            _M12_SS2 = 0;
            _M13_SS2 = 0;
            _M14_SS2 = 0;
            _M15_SS2 = 0;

            // Clearing this bucket as well means an unmatched state seen before the reset no
            // longer lowers later percentages.
            _unknown = 0;

            // Only this instance's result text is cleared. Other instances keep their last string
            // until they log again.
            _txStateResult = "";
            
            // Clearing the flag makes Reset one-shot, so the next call counts again without Reset
            // being set back to false. It is also cleared when a Filename change triggers this
            // method.
            _reset = false;
        }

        /// <summary>
        /// Only called after the total has been incremented.
        /// </summary>
        private string ConvertToPercentage(Int32 aValue)
        {
            // The percentage is worked out in decimal as 100 / total * count. With a count of 1
            // out of 3, it is 33.333... and shows as "33.3". The "00.0" format shows 5% as "05.0"
            // and 100% as "100.0".
            decimal percentage = (decimal)(100) / _totalNumberOfMeasurements * aValue;
            // The debug text shows the full decimal value, while the returned text is rounded to
            // one place.
            Debug.WriteDebug("ConvertToPercentage() : aValue = " + aValue.ToString() + ", totalNumberOfMeasurements = " + _totalNumberOfMeasurements.ToString() + ", Percentage = " + percentage.ToString());
            // Dividing before multiplying can leave a tiny remainder. With 3 of 3, 100 / 3 * 3
            // gives 99.999..., which this format still shows as "100.0". With 2 of 3 it gives
            // 66.666..., shown as "66.7".
            return percentage.ToString("00.0");
        }

    }
}
