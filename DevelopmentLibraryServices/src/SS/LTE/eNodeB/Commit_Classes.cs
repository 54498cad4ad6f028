using System;
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Class corresponding to the LTE.eNodeB.IDENTIFIERS object in the API.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable()]
    public class Identifiers : BaseConfigurationStep
    {
        /// <summary>ConfigureIdentifiers,push model:Dirty bits</summary>
        private int m_C_RNTI;
        /// <summary>
        /// A single flag covers CRNTI. The setter raises it and Commit clears it, so only values
        /// set since the last commit are sent.
        /// </summary>
        private bool m_C_RNTI_IsDirty = false;

        /// <summary>ConfigureIdentifiers</summary>
        public int CRNTI
        {
            get
            {
                return this.m_C_RNTI;
            }
            set
            {
                this.m_C_RNTI = value;
                this.m_C_RNTI_IsDirty = true;
            }
        }

        /// <summary>
        /// Ref to the Enodeb object. The reference is passed as an argument to the constructor.
        /// </summary>
        [NonSerialized()]
        internal eNodeB eNodeBRef = null;


        /// <summary>Constructor.</summary>
        /// <param name="instance">Enodeb object</param>
        public Identifiers(eNodeB instance)
        {
            this.eNodeBRef = instance;
            this.InitializeVars();
        }

        /// <summary>Commits the current settings to the instrument.</summary>
        /// <returns>Operation DLSResultEnum</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;

            // The cast assumes the network emulator entry on the selected platform is a
            // CeAirAccess. Any other type throws InvalidCastException before anything is sent.
            DevelopmentLibraryServices.Instruments.CeAirAccess l_Instrument = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]));
            eAirAccess.API.eAirAccessAPI l_eAAObj = l_Instrument.m_eAAObj;

            // When nothing is dirty, no call reaches the instrument and Commit still returns
            // success.
            if (this.m_C_RNTI_IsDirty == true)
            {
                // The flag is cleared before the write. If the instrument call throws, a later
                // Commit will not resend the value unless CRNTI is set again or SetDirtyBits(true)
                // is called.
                this.m_C_RNTI_IsDirty = false;
                // Zero is replaced by 1 and stored back, so the CRNTI getter reports 1 afterwards.
                // InitializeVars sets 0, so a fresh object that is committed unchanged sends 1.
                if (this.m_C_RNTI == 0)
                {
                    this.m_C_RNTI = 1;
                    DLSLogging.Trace("Coercing CRNTI to 1  as 0 is not valid");
                }
                DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + this.eNodeBRef.eNodeBIndex.ToString() + "].C_RNTI", this.m_C_RNTI);
                l_eAAObj.LTE.eNodeB[this.eNodeBRef.eNodeBIndex].C_RNTI = this.m_C_RNTI;
            }
            DLSResult = DLSResultEnum.DLS_SUCCESS;
            return DLSResult;
        }

        /// <summary>The settings are committed to the instrument</summary>
        /// <param name="CRNTI">CRNTI</param>
        /// <returns>Operation DLSResultEnum</returns>
        public DLSResultEnum Commit(int CRNTI)
        {
            // This goes through the property setter, so the value is marked dirty and sent even
            // when it equals the current one.
            this.CRNTI = CRNTI;
            return this.Commit();
        }

        /// <summary>
        /// Control the enable state of Commit()
        /// Call is internal to Development Library only, and allows the Commit keyword to control whether a commit is actually pushed
        /// out to the instrument
        /// </summary>
        /// <param name="DirtyBitState">true - will enable the commit</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            // Passing false suppresses the next write without changing the stored value. Passing
            // true forces the stored value to be resent.
            this.m_C_RNTI_IsDirty = DirtyBitState;
        }


        /// <summary> Initializes the default values.</summary>
        protected override void InitializeVars()
        {
            this.m_C_RNTI = 0;
            // The object starts dirty, so the first Commit always pushes the default even if no
            // property was set.
            this.SetDirtyBits(true); //Set the commit to enable by default
        }
    }


    /// <summary>Class corresponding to the LTE.ENODEB.CELLIDENTITY object in eAirAccess's API.
    /// \nSee \ref LTE_ENodeB_CellIdentity for details.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable()]
    public class CellIdentity : BaseConfigurationStep
    {
        /// <summary>New ConfigureCellIdentity,push model:Dirty bits</summary>
        private short m_PhyCellId;

        /// <summary>New ConfigureCellIdentity</summary>
        public short PhyCellId
        {
            get
            {
                return this.m_PhyCellId;
            }
            set
            {
                this.m_PhyCellId = value;
                this.m_PhyCellId_IsDirty = true;
            }
        }

        /// <summary>
        /// Ref to the PHY object. The reference is passed as an argument to the constructor.
        /// </summary>
        [NonSerialized()]
        internal PHY PHYRef = null;

        /// <summary>
        /// One flag covers PhyCellId. It is raised by the setter and by SetDirtyBits, and cleared
        /// by SetPhyCellID.
        /// </summary>
        private bool m_PhyCellId_IsDirty = false;


        /// <summary>Constructor.</summary>
        /// <param name="instance">PHY object</param>
        public CellIdentity(PHY instance)
        {
            this.PHYRef = instance;
            this.InitializeVars();
        }
        /// <summary> Initializes the default values.</summary>
        protected override void InitializeVars()
        {
            // The default cell ID is 1. It is pushed on the first Commit because the dirty bits
            // start set.
            this.m_PhyCellId = 1;

            this.SetDirtyBits(true);
        }

        /// <summary>
        /// Control the enable state of Commit()
        /// Call is internal to Development Library only, and allows the Commit keyword to control whether a commit is actually pushed
        /// out to the instrument
        /// </summary>
        /// <param name="DirtyBitState">true - will enable the commit</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            this.m_PhyCellId_IsDirty = DirtyBitState;
        }

        /// <summary>Handles the dirty bits for phyCellID</summary>
        /// <returns>Operation DLSResultEnum</returns>
        private DLSResultEnum SetPhyCellID()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;

            // The flag is cleared before either path sends anything. A failure in the send is not
            // retried by a later Commit unless the value is set again.
            this.m_PhyCellId_IsDirty = false;

            //If PT not present, use eAA - else eNodeB configuration will have to sent via PT
            if (((DevelopmentLibraryServices.Platforms.C8100_BSeries)this.PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform).IsInstrumentPresent[DevelopmentLibraryServices.Platforms.BasePlatform.AvailableInstrumentEnum.Protocol_Tester] == false)
            {
                // This branch runs only when no protocol tester is present. The cell ID then goes
                // straight to the emulator for this eNodeB index.
                eAirAccess.API.eAirAccessAPI l_eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(this.PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR])).m_eAAObj;

                DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + this.PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].PhysicalCellID", this.m_PhyCellId);
                l_eAAObj.LTE.eNodeB[this.PHYRef.eNodeBRef.eNodeBIndex].PhysicalCellID = this.m_PhyCellId;

                DLSResult = DLSResultEnum.DLS_SUCCESS;
            }
            else
            {
               
                // CellId is sent as eNodeBIndex + 1, so eNodeB[0] appears as CellId 1 and
                // eNodeB[2] as CellId 3. phyCellId is sent as its decimal text.
                string[] XMLcommands = new string[1] { 
                                                     "<Command><InvokeMethod>"+
                                                     "<Name>SetPhyCellId</Name>"+
                                                     "<Param name=\"CellId\">" + (this.PHYRef.eNodeBRef.eNodeBIndex + 1) + "</Param>" +
                                                     "<Param name=\"phyCellId\">" + this.m_PhyCellId.ToString() + "</Param>" +
                                                     "</InvokeMethod></Command>" };
                DevelopmentLibraryServices.Instruments.CProtocolTester l_PT = ((DevelopmentLibraryServices.Instruments.CProtocolTester)this.PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER]);
                // With a protocol tester present, the emulator property is not written here. The
                // tester receives the command instead.
                l_PT.SendXMLCommandToPT(XMLcommands);

                DLSMain.InstrumentAPITrace("LTE eNodeB[" + this.PHYRef.eNodeBRef.eNodeBIndex + "] to Phy Cell ID:" + this.m_PhyCellId.ToString());
                DLSResult = DLSResultEnum.DLS_SUCCESS;
                
            }

            return DLSResult;
        }

        /// <summary>Handles the commit for this object.</summary>
        /// <returns>Operation DLSResultEnum</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;
            
            try
            {
                // SetPhyCellID is reached only when the value is dirty. Otherwise nothing is sent.
                if (this.m_PhyCellId_IsDirty == true)
                {
                    DLSResult = SetPhyCellID();
                    if (DLSResult == DLSResultEnum.DLS_ERROR)
                    {
                        DLSMain.InstrumentAPITrace("SetPhyCellID Fail.");
                    }
                }
            }
            catch (System.Exception Excep)
            {
                // Any exception from either path, including a failed platform or instrument cast,
                // comes out wrapped in DLSException.
                throw new DLSException(Excep);
            }

            DLSResult = DLSResultEnum.DLS_SUCCESS;
            return DLSResult;
        }

        /// <summary>The settings are committed to the object in eAirAccess.</summary>
        /// <param name="PhyCellId">Phy cell ID</param>
        /// <returns>Operation DLSResultEnum</returns>
        public DLSResultEnum Commit(short PhyCellId)
        {
            // The setter marks the value dirty, so this overload always sends.
            this.PhyCellId = PhyCellId;
            return this.Commit();
        }
    }

    /// <summary>Extensions to the Cell Identity class to be used in the Configuration Sequencer.</summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)] //Want configure sequencing panel to show this class
    [Serializable()]
    public class ConfigureCellIdentity : CellIdentity
    {
        /// <summary>Overloaded constructor with reference to PHY as an argument.</summary>
        /// <param name="instance">PHY object</param>
        public ConfigureCellIdentity(PHY instance)
            : base(instance)
        {
            // The base constructor has already stored instance in PHYRef and run InitializeVars.
            // This assignment repeats the store.
            this.PHYRef = instance;
        }
    }

    /// <summary>Class corresponding to the LTE.ENODEB.NAS object in eAirAccess's API.
    /// \nSee eAirAccess API Language Reference for details.</summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable()]
    public class MobilityManagement : BaseConfigurationStep
    {
        /// <summary>MT PLMN, push model:Dirty bits</summary>
        private string m_MCC;
        private string m_MNC;
        /// <summary>
        /// One flag covers both MCC and MNC, so changing either one resends both.
        /// </summary>
        private bool m_PLMN_IsDirty = false;

        /// <summary>MT PLMN</summary>
        public string MCC
        {
            get
            {
                return this.m_MCC;
            }
            set
            {
                this.m_MCC = value;
                this.m_PLMN_IsDirty = true;
            }
        }
        /// <summary>MT PLMN</summary>
        public string MNC
        {
            get
            {
                return this.m_MNC;
            }
            set
            {
                this.m_MNC = value;
                this.m_PLMN_IsDirty = true;
            }
        }

        /// <summary>
        /// Ref to the NAS object. The reference is passed as an argument to the constructor.
        /// </summary>
        [NonSerialized()]
        private NAS NASRef = null;

        /// <summary>Constructor.</summary>
        /// <param name="instance">NAS object</param>
        public MobilityManagement(NAS instance)
        {
            this.NASRef = instance;
            this.InitializeVars();
        }

        /// <summary> Initializes the default values.</summary>
        protected override void InitializeVars()
        {
            // MCC and MNC are kept as strings so that leading zeros and the digit count survive.
            // "01" stays two digits and is not reduced to 1.
            this.m_MCC = "001";
            this.m_MNC = "01";
            // Starting dirty means the default PLMN is written on the first Commit.
            this.m_PLMN_IsDirty = true;
        }

        /// <summary>Commits the current settings to the object in eAirAccess.</summary>
        /// <returns>Operation DLSResultEnum</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;

            eAirAccess.API.eAirAccessAPI l_eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(this.NASRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR])).m_eAAObj;

            if (this.m_PLMN_IsDirty == true)
            {
                // The flag is cleared before the two writes. If the MNC write throws after the MCC
                // write succeeded, the instrument holds the new MCC and the old MNC, and no later
                // Commit repeats the pair unless a value is set again.
                this.m_PLMN_IsDirty = false;
                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + this.NASRef.eNodeBRef.eNodeBIndex.ToString() + "].SetSIBFieldAsString", eAirAccessInterfaces.eAASIB1FieldEnum.SIB1_FIELD_PLMN_IdentityList_mcc, 1, this.m_MCC);
                // MCC and MNC are both written with list index 1, so they land in the same PLMN
                // identity entry.
                l_eAAObj.LTE.eNodeB[this.NASRef.eNodeBRef.eNodeBIndex].SetSIBFieldAsString(eAirAccessInterfaces.eAASIB1FieldEnum.SIB1_FIELD_PLMN_IdentityList_mcc, 1, this.m_MCC);

                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + this.NASRef.eNodeBRef.eNodeBIndex.ToString() + "].SetSIBFieldAsString", eAirAccessInterfaces.eAASIB1FieldEnum.SIB1_FIELD_PLMN_IdentityList_mnc, 1, this.m_MNC);
                l_eAAObj.LTE.eNodeB[this.NASRef.eNodeBRef.eNodeBIndex].SetSIBFieldAsString(eAirAccessInterfaces.eAASIB1FieldEnum.SIB1_FIELD_PLMN_IdentityList_mnc, 1, this.m_MNC);
            }

            DLSResult = DLSResultEnum.DLS_SUCCESS;
            return DLSResult;
        }

        /// <summary>The settings are committed to the instrument</summary>
        /// <param name="MCC">Mobile country code</param>
        /// <param name="MNC">Mobile network code</param>
        /// <returns>Operation DLSResultEnum</returns>
        public DLSResultEnum Commit(string MCC, string MNC)
        {
            // Both values go through the setters, so the PLMN is resent even if neither changed.
            this.MCC = MCC;
            this.MNC = MNC;
            return this.Commit();
        }

        /// <summary>
        /// Control the enable state of Commit()
        /// Call is internal to Development Library only, and allows the Commit keyword to control whether a commit is actually pushed
        /// out to the instrument
        /// </summary>
        /// <param name="DirtyBitState">true - will enable the commit</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            // Passing false suppresses the next PLMN write. Passing true forces both strings to be
            // resent.
            this.m_PLMN_IsDirty = DirtyBitState;
        }
    }
}
