/*
 * Reads the current system frame number and subframe number of one cell, chosen by the owning
 * eNodeB's index. In validation mode both are set to 0 with no instrument access. Otherwise the
 * values come from eAirAccess GetCurrentSFN, or, when a protocol tester is present, from the text
 * reply to a SCPI command, which is parsed and range-checked. Synced is set on success, and Error
 * reports its inverse.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// This class can be used to get the CURRENT SFN/SubFN of the cell. See the 'Get' methods in 'Properties' to obtain these values.  
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), Serializable(), ComVisible(true)]
    public class GetFrameNumbers : BaseQueryStep
    {
        #region "Class Variables"

        /// <summary>
        /// Both numbers start at -1, meaning not yet read, and each successful Query overwrites
        /// them.
        /// </summary>
        private int m_SystemFrameNumber;
        private int m_SubFrameNumber;

        [NonSerialized]
        internal PHY PhyRef = null;

        #endregion
        #region "Constructor/Destructor"
        /// <summary>
        /// Default constructor
        /// </summary>
        public GetFrameNumbers(PHY instance)
        {
            PhyRef = instance;
            InitializeVars();
        }
        #endregion

        #region "Properties"


        public int SystemFrameNumber
        { get { return m_SystemFrameNumber; } }

        public int SubFrameNumber
        { get { return m_SubFrameNumber; } }

        public override bool Error
        {
            get
            {
                if (this.Synced)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        # endregion


        #region "Methods"
        protected override void InitializeVars()
        {
            Synced = false;
            this.m_SystemFrameNumber = -1;
            this.m_SubFrameNumber = -1;
        }

        public override DLSResultEnum Query()
        {
            DLSResultEnum DlsEnumRet = DLSResultEnum.DLS_ERROR;
            try
            {
                // Validation mode returns fixed zeros before the platform cast, so it needs
                // neither a C8100_BSeries platform nor an instrument.
                if (PhyRef.eNodeBRef.LTERef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    /*
                     * Get The SFN and SUB FN
                     */
                    m_SystemFrameNumber = 0;
                    m_SubFrameNumber = 0;
                    Synced = true;
                    return DLSResultEnum.DLS_SUCCESS;
                }
                DLSLogging.InstrumentTrace("eAA.LTE.eNodeB[" + PhyRef.eNodeBRef.eNodeBIndex.ToString() + "].GetCurrentSFN");
                // The selected platform must be a C8100_BSeries; any other type throws
                // InvalidCastException, which the catch turns into a plain Exception.
                DevelopmentLibraryServices.Platforms.C8100_BSeries CurrPlatform = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)PhyRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform);

                if (CurrPlatform.IsProtocolTesterAvailable == false)
                {
                    /*
                     * Get The SFN and SUB FN
                     */
                    DevelopmentLibraryServices.Instruments.CeAirAccess Ins = ((DevelopmentLibraryServices.Instruments.CeAirAccess)PhyRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                    eAirAccess.API.eAirAccessAPI objeAiA = Ins.m_eAAObj;
                    objeAiA.LTE.eNodeB[PhyRef.eNodeBRef.eNodeBIndex].GetCurrentSFN(ref this.m_SystemFrameNumber, ref this.m_SubFrameNumber);
                }
                else
                {
                    if (CurrPlatform.PTObject == null)
                        throw new Exception("PT object is null.");
                    string ReturnedStr, CommandStr;
                    // Cells in the command are numbered from one, so eNodeB index 0 sends
                    // cell1:GetFrameNumber.
                    CommandStr = "cell" + (PhyRef.eNodeBRef.eNodeBIndex + 1).ToString() + ":GetFrameNumber";
                    ReturnedStr = CurrPlatform.PTObject.SendSCPICmdToPT(CommandStr);
                    // A reply of "SFN 512;SubFN 3" splits into "SFN 512" and "SubFN 3". The text
                    // after the first "SFN" or "SubFN" in each part is trimmed and parsed, giving
                    // 512 and 3. A non-numeric remainder makes int.Parse throw.
                    string[] StrArr = ReturnedStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < StrArr.GetLength(0); i++)
                    {
                        string SFNStr = "SFN";
                        string SubfnmStr = "SubFN";
                        if (StrArr[i].Contains(SFNStr))
                        {
                            string TmpStr = StrArr[i].Remove(0, StrArr[i].IndexOf(SFNStr) + SFNStr.Length);
                            this.m_SystemFrameNumber = int.Parse(TmpStr.Trim());
                        }
                        if (StrArr[i].Contains(SubfnmStr))
                        {
                            string TmpStr = StrArr[i].Remove(0, StrArr[i].IndexOf(SubfnmStr) + SubfnmStr.Length);
                            this.m_SubFrameNumber = int.Parse(TmpStr.Trim());
                        }
                    }

                    // SFN must be 0 to 1023 and SubFN 0 to 9. A field missing from the reply keeps
                    // its previous value, so on a first query it is still -1 and this check
                    // throws.
                    if (m_SystemFrameNumber < 0 || m_SystemFrameNumber > 1023 || m_SubFrameNumber < 0 || m_SubFrameNumber > 9)
                        throw new DLSException("Got wrong values of SFN:{0} or SubFN:{1} from PT.", m_SystemFrameNumber, m_SubFrameNumber);
                }

                Synced = true;
                DlsEnumRet = DLSResultEnum.DLS_SUCCESS;
            }
            #region "catch"
            catch (Exception Excp)
            {
                DLSMain.InstrumentAPITrace("Exception :" + Excp.Message);
                // Only the message is passed on, not the original exception type or stack trace.
                throw new Exception(Excp.Message);
            }
            #endregion
            return DlsEnumRet;
        }


        #endregion
    }
}
