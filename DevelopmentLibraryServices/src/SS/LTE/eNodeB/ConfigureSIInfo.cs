/*
 * Sends an eNodeB's system-information scheduling to the network emulator: a count of SI messages
 * and, for each one, a SIB-type value, a periodicity and a subframe offset. Callers set NumSIs and
 * SIShedulingInfo directly or through a Commit overload, and either setter marks the step dirty.
 * Commit flattens the object array into a short array of triples with SetSIInfo and passes the
 * count and that array to the instrument. The short[] overload works the other way: it rebuilds
 * SIScheduling objects from a flat triple array and then takes the object path.
 */
using System;
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Class to configure eNB SIInfo parameters.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureSIInfo : BaseConfigurationStep
    {
        /// <summary>
        /// SIB InfoElement used to get/set SIB  parameters.
        /// </summary>
        [Serializable]
        public class SIScheduling
        {
            public short m_SIBTypes;
            public short m_Periodicity;
            public short m_SubframeOffset;

            public SIScheduling() { }

            public short SIBTypes
            {
                get 
                {
                    return this.m_SIBTypes;
                }
                set
                {
                    this.m_SIBTypes = value;
                }
            }

            public short Periodicity
            {
                get
                {
                    return this.m_Periodicity;
                }
                set
                {
                    this.m_Periodicity = value;
                }
            }

            public short SubframeOffset
            {
                get
                {
                    return this.m_SubframeOffset;
                }
                set
                {
                    this.m_SubframeOffset = value;
                }
            }

            public SIScheduling(short SIBTypes, short Periodicity, short SubframeOffset)
            {
                this.SIBTypes = SIBTypes;
                this.Periodicity = Periodicity;
                this.SubframeOffset = SubframeOffset;
            }
        }

        /// <summary>
        /// Upper bound for NumSIs and for the scheduling array; 11 triples fill exactly the 33
        /// shorts that InitializeVars allocates for m_SIInfo.
        /// </summary>
        private const int MAX_SI_NUMS = 11;

        #region private Parameters
        // Assignable parameters
        private short m_NumSIs;
        private SIScheduling[] m_SIShedulingInfo;
        /// <summary>
        /// Flat buffer sent to the instrument; SI entry i occupies slots 3i, 3i+1 and 3i+2.
        /// </summary>
        private short[] m_SIInfo;
        /// <summary>
        /// Set by both property setters and cleared by Commit before sending, so a repeated Commit
        /// with no new settings makes no instrument call.
        /// </summary>
        private bool m_SIScheduling_IsDirty;
        #endregion
        #region option properties
        /// <summary>
        /// Get/set number of SI
        /// </summary>
        public short NumSIs
        {
            get
            {
                return m_NumSIs;
            }
            set
            {
                // No range check here; SetSIInfo rejects values above MAX_SI_NUMS or above the
                // array length when Commit runs.
                m_NumSIs = value;
                m_SIScheduling_IsDirty = true;
            }
        }//end of NumSIs

        /// <summary>
        /// Get/Set the eNodeB location of SIB scheduling Info
        /// (m_SIScheduling[0..NumSIs].SIBTypes,
        ///  m_SIScheduling[0..NumSIs].Periodicity, 
        /// m_SIScheduling[0..NumSIs].SubframeOffset).
        /// </summary>
        public SIScheduling[] SIShedulingInfo
        {
            get
            {
                return m_SIShedulingInfo;
            }
            set
            {
                base.Commit();
                ValidateArray(value, MAX_SI_NUMS);
                m_SIShedulingInfo = value;
                m_SIScheduling_IsDirty = true;
            }
        }//end of SIShedulingInfo


        #endregion option properties

        #region protected or internal properties
        [NonSerialized]
        internal eNodeB eNodeBRef = null;
        #endregion protected or internal properties
        #region constructor
        /// <summary>
        /// constructor of ConfigureSIInfo
        /// </summary>
        /// <param name="instance"></param>
        public ConfigureSIInfo(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
        #endregion constructor
        #region public method for API
        /// <summary>
        /// Commit the eNodeB.ConfigureSIInfo
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                eAirAccess.API.eAirAccessAPI m_eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                // When nothing is dirty, no instrument call is made and the method returns
                // DLS_ERROR.
                if (m_SIScheduling_IsDirty == true)
                {
                    // Cleared before sending, so if SetSIInfo or the instrument call throws, a
                    // later Commit sends nothing until a property is set again.
                    this.m_SIScheduling_IsDirty = false;

                    SetSIInfo();

                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].SetSIInfo",
                                               m_NumSIs, m_SIInfo);

                    m_eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].SetSIInfo(m_NumSIs, m_SIInfo);
                    result = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.RRC.ConfigureSIInfo.Commit, " + e.Message);
                // Only the message is kept; the exception type and inner stack are not carried
                // into the new Exception.
                throw new Exception(e.Message);
            }

            return result;
        }//end of Commit

        /// <summary>
        /// Commit eNodeB.ConfigureSIInfo. All parameters.
        /// </summary>
        /// <param name="NumSIs">Set the number of SI</param>
        /// <param name="SISchedulingInfo">Sets the eNodeB location of SIB scheduling Info array</param>
        public DLSResultEnum Commit(short NumSIs, SIScheduling[] SISchedulingInfo)
        {
            this.NumSIs = NumSIs;
            this.SIShedulingInfo = SISchedulingInfo;

            // The NumSIs setter always marks the step dirty, so this call reaches the instrument
            // unless the array setter throws first.
            return Commit();
        }//end of Commit

        /// <summary>
        /// Each SIB has its own bit, so values can be ORed without overlap; for example SIB2|SIB4 =
        /// 5.
        /// </summary>
        internal enum SIBTypeEnum
        {
            SIB2 = 1,         //SIB2
            SIB3 = 2,         //SIB3
            SIB4 = 4,         //SIB4
            SIB5 = 8,         //SIB5
            SIB6 = 16,        //SIB6
            SIB7 = 32,        //SIB7
            SIB8 = 64,        //SIB8
            SIB9 = 128,       //SIB9
            SIB10 = 256,      //SIB10
            SIB11 = 512,      //SIB11
        }

        //Sets the eNodeB location of SIB scheduling Info (m_SIScheduling[0..NumSIs].SIBTypes, m_SIScheduling[0..NumSIs].Periodicity, and m_SIScheduling[0..NumSIs].SubframeOffset).
        protected void SetSIInfo()
        {
            // The array must hold at least NumSIs entries; entries beyond NumSIs are not used.
            if (m_SIShedulingInfo.Length < m_NumSIs)
                throw new Exception("The array size does NOT match the value of NumSIs!");
            // Together with the length check, this keeps i*3+2 inside the 33-slot buffer; a
            // negative NumSIs passes both checks and the loop writes nothing.
            if (m_NumSIs > MAX_SI_NUMS)
                throw new Exception("The value of NumSIs is out of range!");

            // Example: with NumSIs = 2 and entries (1,16,1) and (4,32,2), slots 0 to 5 become
            // 1,16,1,4,32,2, and slots from 6 on keep whatever they held before.
            for (short i = 0; i < m_NumSIs; i++)
            {
                m_SIInfo[i * 3] = m_SIShedulingInfo[i].SIBTypes;
                m_SIInfo[i * 3 + 1] = m_SIShedulingInfo[i].Periodicity;
                m_SIInfo[i * 3 + 2] = m_SIShedulingInfo[i].SubframeOffset;
            }
        }
        /// <summary>
        /// Accepts the flat triple form, converts it into SIScheduling objects and then commits
        /// through the object overload.
        /// </summary>
        public DLSResultEnum Commit(short NumSIs, short[] SIInfo)
        {
            DLSMain.InstrumentAPITrace("Commit SI scheduling Info via NumSIs and SIInfo.", NumSIs, SIInfo);
            SIScheduling[] m_SchedulingInfo = null;
            try
            {
                // Exactly three shorts per SI are required; for example, NumSIs 2 needs a length
                // of 6. A null array throws here and is rethrown as a DLSException.
                if (SIInfo.Length != NumSIs * 3)
                    throw new DLSException("The SIInfo array size does NOT match the value of NumSIs!");

                m_SchedulingInfo = new SIScheduling[NumSIs];
                for (short i = 0; i < NumSIs; i++)
                    m_SchedulingInfo[i] = new SIScheduling();

                for (short i = 0; i < NumSIs; i++)
                {
                    m_SchedulingInfo[i].SIBTypes = SIInfo[i * 3];
                    m_SchedulingInfo[i].Periodicity = SIInfo[i * 3 + 1];
                    m_SchedulingInfo[i].SubframeOffset = SIInfo[i * 3 + 2];
                }
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception in Commit SI scheduling Info via NumSIs and SIInfo " + e.Message);
                throw new DLSException(e.Message);
            }

            // Called outside the try, so exceptions from the object path are not wrapped again
            // here.
            return Commit(NumSIs, m_SchedulingInfo);
        }//end of Commit
        #endregion public method for API
        #region protected and private methods
        /// <summary>
        /// initializes default values of private variables
        /// </summary>
        protected override void InitializeVars()
        {
            // Defaults are one SI with SIB type 1, periodicity 16 and offset 1, copied into the
            // first triple of m_SIInfo. The other ten entries are zeroed objects, so indexing them
            // never meets null. The dirty flag is not set, so Commit right after construction
            // sends nothing.
            m_SIShedulingInfo = new SIScheduling[MAX_SI_NUMS];
            for (short i = 0; i < MAX_SI_NUMS; i++)
                m_SIShedulingInfo[i] = new SIScheduling();

            m_NumSIs = 1;
            m_SIShedulingInfo[0].SIBTypes = 1;
            m_SIShedulingInfo[0].Periodicity = 16;
            m_SIShedulingInfo[0].SubframeOffset = 1;

            m_SIInfo = new short[33];
            m_SIInfo[0] = 1;
            m_SIInfo[1] = 16;
            m_SIInfo[2] = 1;
        }

        #endregion protected and private methods

    }//end of ConfigureSIInfo
}//end of namespace LTE
