/*
 * Holds the Protocol Configuration Options settings for one PDN: an inclusion flag, three
 * container ID strings and three container content strings, each paired with a dirty flag that its
 * property setter raises. Commit fetches the network emulator's API object through coreNetworkRef
 * and writes only the dirty values into PGW[0].PDN[PDNRef.PDNIndex], clearing each flag just
 * before its write. The constructor must store both references before it calls InitializeVars,
 * which clears every flag, so a new object sends nothing until a property is assigned. Any failure
 * during Commit surfaces as a DLSException.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigurePCOContainer : BaseConfigurationStep
    {
        /// <summary>
        /// Binary serialization skips this field, so a deserialized instance has to be given its
        /// CoreNetwork again before Commit, which dereferences it to reach the instrument.
        /// </summary>
        [NonSerialized]
        internal CoreNetwork coreNetworkRef;

        /// <summary>
        /// Its PDNIndex picks which PDN entry under PGW[0] receives every write in Commit.
        /// </summary>
        internal PDN PDNRef;

        #region Vars

        // Container ID is [0xFF00 – 0xFFFF]
        string m_ContainerID_1;
        string m_ContainerID_2;
        string m_ContainerID_3;

        // Container Content is [[0x….] (array of 64 octets in HEX)
        string m_ContainerContent_1;
        string m_ContainerContent_2;
        string m_ContainerContent_3;


        /// <summary>
        /// Each flag is raised only by its property setter and lowered by SetDirtyBits(false) or by
        /// Commit as it sends the value.
        /// </summary>
        bool ContainerID_1_IsDirty;
        bool ContainerID_2_IsDirty;
        bool ContainerID_3_IsDirty;

        bool ContainerContent_1_IsDirty;
        bool ContainerContent_2_IsDirty;
        bool ContainerContent_3_IsDirty;
        #endregion

        #region Vars

        bool       m_PCO_Included;
        bool       m_PC0_Included_IsDirty;

        int       m_Num_PCO_containers;

        #endregion

        #region Properties

        [Category("PCO_INCLUDED")]
        public bool PCO_INCLUDED
        {
            get { return m_PCO_Included; }
            set
            {
                // The flag is raised even when the new value equals the old one, so reassigning
                // the same value still causes a write on the next Commit.
                m_PCO_Included = value;
                m_PC0_Included_IsDirty = true;
            }
        }

        [Category("Num_PCO_Containers")]
        public int Num_PCO_Containers
        {
            get { return (m_Num_PCO_containers); }
            set 
            {
                // Only values above 3 are rejected, so 0 and negative counts are stored. This
                // count has no dirty flag, and Commit does not send it.
                if (value > 3)
                {
                    throw new DLSException("Number of containers should not be greater than 3");
                }
                m_Num_PCO_containers = value; 
            }
        }

        /// <summary>
        /// The range in the description is not enforced: the setter stores any string, including
        /// null, and Commit passes it to the instrument unchanged.
        /// </summary>
        [Category("Container_ID_1"), DescriptionAttribute("Valid input for  Container ID is [0xFF00 – 0xFFFF]")]
        public string Container_ID_1
        {
            get { return m_ContainerID_1; }
            set
            {
                m_ContainerID_1 = value;
                ContainerID_1_IsDirty = true;
            }
        }

        [Category("Container_ID_1_Content")]
        public string Container_ID_1_Content
        {
            get { return m_ContainerContent_1; }
            set
            {
                m_ContainerContent_1 = value;

                ContainerContent_1_IsDirty = true;
            }
        }

        [Category("Container_ID_2"), DescriptionAttribute("Valid input for  Container ID is [0xFF00 – 0xFFFF]")]
        public string Container_ID_2
        {
            get { return m_ContainerID_2; }
            set
            {
                m_ContainerID_2 = value;
                ContainerID_2_IsDirty = true;
            }
        }

        [Category("Container_ID_2_Content")]

        public string Container_ID_2_Content
        {
            get { return m_ContainerContent_2; }
            set
            {
                m_ContainerContent_2 = value;

                ContainerContent_2_IsDirty = true;
            }
        }

        [Category("Container_ID_3"), DescriptionAttribute("Valid input for  Container ID is [0xFF00 – 0xFFFF]")]
        public string Container_ID_3
        {
            get { return m_ContainerID_3; }
            set
            {
                m_ContainerID_3 = value;
                ContainerID_3_IsDirty = true;
            }
        }

        /// <summary>
        /// Like the IDs, the content string is not checked for length or hex format here.
        /// </summary>
        [Category("Container_ID_3_Content"), DescriptionAttribute("Container Content is [[0x….] (array of 64 octets in HEX) ")]

        public string Container_ID_3_Content
        {
            get { return m_ContainerContent_3; }
            set
            {
                m_ContainerContent_3 = value;

                ContainerContent_3_IsDirty = true;
            }
        }
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// The references must be assigned before InitializeVars runs, since it reads
        /// PDNRef.PDNIndex.
        /// </summary>
        public ConfigurePCOContainer(CoreNetwork instance, PDN PDNRef)
        {
            coreNetworkRef = instance;
            this.PDNRef = PDNRef;
            InitializeVars();
        }

        ~ConfigurePCOContainer()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Covers the PCO flag and all six container flags but not Num_PCO_Containers. Passing true
        /// makes the next Commit resend every value, and passing false treats the current values as
        /// already applied.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            ContainerID_1_IsDirty = DirtyBitState;
            ContainerID_2_IsDirty = DirtyBitState;
            ContainerID_3_IsDirty = DirtyBitState;

            ContainerContent_1_IsDirty = DirtyBitState;
            ContainerContent_2_IsDirty = DirtyBitState;
            ContainerContent_3_IsDirty = DirtyBitState;

            m_PC0_Included_IsDirty = DirtyBitState;
        }

        protected override void InitializeVars()
        {

            int PDNIndexTemp = PDNRef.PDNIndex;
            PDNIndexTemp++;

            // Clearing here means that the values present at construction are never written by
            // Commit.
            SetDirtyBits(false);
        }

        public override DLSResultEnum Commit()
        {
            // This initial value is never returned, because every exception is rethrown. Commit
            // either returns DLS_SUCCESS or throws.
            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;

            try
            {
                // The cast throws InvalidCastException if the platform's entry for this instrument
                // is not a CeAirAccess. The catch below wraps that in a DLSException.
                eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DevelopmentLibraryServices.DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // Container ID is [0xFF00 – 0xFFFF]

                // Container Content is [[0x….] (array of 64 octets in HEX)

                if (m_PC0_Included_IsDirty == true)
                {
                    // The flag is cleared before the write. If the assignment to the instrument
                    // throws, the flag stays false, and a retried Commit will not resend the value
                    // unless the property is set again.
                    m_PC0_Included_IsDirty = false;
                    DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex + "].PCO_INCLUDED", m_PCO_Included);
                    eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].IsPCOIncluded= m_PCO_Included;
                }

                // Writes go out in a fixed order: the inclusion flag, then IDs 1 to 3, then
                // contents 1 to 3. A failure partway through leaves the earlier writes applied on
                // the instrument.
                if (ContainerID_1_IsDirty == true)
                {
                    ContainerID_1_IsDirty = false ;
                    DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex + "].ContainerID_1_IsDirty", m_ContainerID_1);
                    eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].ContainerId_1 = m_ContainerID_1;
                }

                if (ContainerID_2_IsDirty == true)
                {
                    ContainerID_2_IsDirty = false;
                    DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex + "].ContainerID_2_IsDirty", m_ContainerID_2);
                    eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].ContainerId_2 = m_ContainerID_2;
                    
                }

                if (ContainerID_3_IsDirty == true)
                {
                    ContainerID_3_IsDirty = false;
                    DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex + "].ContainerID_3_IsDirty", m_ContainerID_3);
                    eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].ContainerId_3 = m_ContainerID_3;
                    
                }


                if (ContainerContent_1_IsDirty == true)
                {
                    ContainerContent_1_IsDirty = false;
                    DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex + "].Container_1_Content", m_ContainerContent_1);
                    eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].ContainerContent_1 = m_ContainerContent_1;
                }

                if (ContainerContent_2_IsDirty == true)
                {
                    ContainerContent_2_IsDirty = false;
                    DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex + "].Container_2_Content", m_ContainerContent_2);
                    eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].ContainerContent_2 = m_ContainerContent_2;
                }

                if (ContainerContent_3_IsDirty == true)
                {
                    ContainerContent_3_IsDirty = false;
                    DLSLogging.Trace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex + "].Container_3_Content", m_ContainerContent_3);
                    eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].ContainerContent_3 = m_ContainerContent_3;
                }
                // Reached only after every dirty value was written without an exception.
                ret = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception exc)
            {
                // Any failure is wrapped in a DLSException, including an invalid cast or a null
                // reference in the lookup chain.
                throw new DLSException(exc);
            }
            return ret;
        }

        #endregion
    }
}
