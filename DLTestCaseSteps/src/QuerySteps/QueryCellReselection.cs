/*
 * Query step that checks a cell reselection reported by GetCellReselectionDetails under
 * TCRef.DLSRef.SS.LTE against configured source and destination cells. When no reselection is
 * expected, it instead confirms that none has been reported. Query chooses the branch from
 * IsExpected and returns Done on the outcome the configuration asks for, Error otherwise. It posts
 * a message describing most outcomes. Any exception inside Query sets the Error flag and yields
 * Error, and Done starts true and changes only through its setter.
 */
using System;
using DLTestCase;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DLTestCaseSteps.QuerySteps
{
    public class QueryCellReselection : CQuery
    {
        /// <summary>
        /// Comparisons use the enum name, so a reported cell type must read "LTE" or "UTRAN", in
        /// any letter case, to match.
        /// </summary>
        public enum CELL_TYPE_ENUM{LTE=0, UTRAN=1}
        private string m_SourceCellID;
        private string m_DestCellID;
        private CELL_TYPE_ENUM m_SourceCellType = CELL_TYPE_ENUM.LTE;
        private CELL_TYPE_ENUM m_DestCellType = CELL_TYPE_ENUM.LTE;
        private bool m_Expected;
        /// <summary>
        /// Set only in Query's catch block and never cleared in this class, so after one exception
        /// Error stays true for this instance.
        /// </summary>
        private bool error = false;
        private bool done = true;               //default value

        [System.ComponentModel.Category("Options")]
        public string SourceCellID
        {
            get
            {
                return m_SourceCellID;
            }
            set
            {
                m_SourceCellID = value;
            }
        }

        [System.ComponentModel.Category("Options")]
        public string DestCellID
        {
            get
            {
                return m_DestCellID;
            }
            set
            {
                m_DestCellID = value;
            }
        }

        [System.ComponentModel.Category("Options")]
        public CELL_TYPE_ENUM SourceCellType
        {
            get
            {
                return m_SourceCellType;
            }
            set
            {
                m_SourceCellType = value;
            }
        }

        [System.ComponentModel.Category("Options")]
        public CELL_TYPE_ENUM DestCellType
        {
            get
            {
                return m_DestCellType;
            }
            set
            {
                m_DestCellType = value;
            }
        }

        [System.ComponentModel.Category("Options")]
        public bool IsExpected
        {
            get
            {
                return m_Expected;
            }
            set
            {
                m_Expected = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.Xml.Serialization.XmlIgnore]
        public override bool Error
        {
            get
            {
                return error;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.Xml.Serialization.XmlIgnore]
        public override bool Done
        {
            get
            {
                return done;
            }
            set
            {
                done = value;
            }
        }

        public override DLSResultEnum Query()
        {
            DLSResultEnum res = DLSResultEnum.Error;

            try
            {
                DevelopmentLibraryServices.SS.LTE.GetCellReselectionDetails GCRD = TCRef.DLSRef.SS.LTE.GetCellReselectionDetails;
                // Expected branch: the result is Done only when the details query succeeds and all
                // five checks below pass.
                if (IsExpected)
                {
                    // If the details query itself does not return Done, nothing is posted and res
                    // stays Error.
                    if (GCRD.Query() == DLSResultEnum.Done)
                    {
                        // Types match by name, ignoring case, and IDs match numerically after
                        // Convert.ToInt32, so "07" equals "7". A null ID string converts to 0, and
                        // a non-numeric one throws FormatException, which the catch turns into
                        // Error. Example: SourceCellType UTRAN and a reported "utran" both
                        // uppercase to "UTRAN" and match.
                        if (								
                            SourceCellType.ToString().ToUpper().Equals(GCRD.SourceCellType.ToUpper()) &&
                            Convert.ToInt32(SourceCellID) == Convert.ToInt32(GCRD.SourceCellID) &&
                            DestCellType.ToString().ToUpper().Equals(GCRD.DestCellType.ToUpper()) &&
                            Convert.ToInt32(DestCellID) == Convert.ToInt32(GCRD.DestCellID) &&
                            GCRD.IsPassed)
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Reselection From " + SourceCellType + " Cell " + SourceCellID + " To " + DestCellType + " Cell " + DestCellID);
                            TCRef.AddXAxisAnnotation("Reselection From " + SourceCellType + " Cell " + SourceCellID + " To " + DestCellType + " Cell " + DestCellID, "enumLabelPosition_Middle", "enumColor_Green", "Events", null);


                            res = DLSResultEnum.Done;
                        }
                        else
                        {
                            // The else-if chain reports only the first failing check, in the same
                            // order as the condition above. A later mismatch is therefore not
                            // reported until the earlier fields agree.
                            if (!SourceCellType.ToString().ToUpper().Equals(GCRD.SourceCellType.ToUpper()))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "SourceCellType Does Not Match! " + SourceCellType.ToString() + " != " + GCRD.SourceCellType);
                            }
                            else if (Convert.ToInt32(SourceCellID) != Convert.ToInt32(GCRD.SourceCellID))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "SourceCellID Does Not Match! " + SourceCellID.ToString() + " != " + GCRD.SourceCellID);
                            }
                            else if (!DestCellType.ToString().ToUpper().Equals(GCRD.DestCellType.ToUpper()))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "DestCellType Does Not Match! " + DestCellType.ToString() + " != " + GCRD.DestCellType);
                            }
                            else if (Convert.ToInt32(DestCellID) != Convert.ToInt32(GCRD.DestCellID))
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "DestCellID Does Not Match! " + DestCellID.ToString() + " != " + GCRD.DestCellID);
                            }
                            else if (!GCRD.IsPassed)
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Reselection Failed ");
                            }
                        }

                    }
                }
                else
                {
                    if (!IsExpected)
                    {
                        // Unexpected branch: the selected platform's CeAirAccess instrument is
                        // asked whether it holds a cell-reselection result. The cast throws
                        // InvalidCastException if the registered instrument is another type, which
                        // lands in the catch.
                        CeAirAccess CeAir = (CeAirAccess)TCRef.DLSRef.SelectedPlaform.Instruments[DevelopmentLibraryServices.DLSMain.SupportedInstruments.CeAirAccess];
                        if (CeAir.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CellReselectionResult))
                        {
                            // A found result means a reselection happened, so res stays Error
                            // either way. The details query only decides whether the message can
                            // name the cells involved.
                            if (GCRD.Query() == DLSResultEnum.Done)
                            {
                                //Reselection Happends
                                 TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Unexpected Reselection Happened. From " + GCRD.SourceCellType + " Cell " + GCRD.SourceCellID + " To " + GCRD.DestCellType + " Cell " + GCRD.DestCellID);
                            }
                            else
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Unexpected Reselection Happened. CellReseletionDetails.Query() failed");
                            }
                        }
                        else
                        {
                            //No Reselection Happend
                            TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "No Reselection Until Now ");
                            // Finding no reselection result is the success case for this branch.
                            res = DLSResultEnum.Done;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Query Cell Reselection Exception Catched" + e.ToString());
                res = DLSResultEnum.Error;
            }

            return res;
        }
    }
}
