using System;
using System.Linq;
using eAirAccess;
using eAirAccess.API;
using eAirAccessInterfaces;
using System.ComponentModel;
using System.Diagnostics;
using DevelopmentLibraryServices.Instruments;

using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS.ChannelEmulator.Channel;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    #region Bandwidth Config Step

    #region Instance
    /// <summary>
    /// This API allows the DL/UL Bandwidth of the LTE signal.
    /// Also set the PRS Bandwidth to be equal to LTE DL Bandwidth.
    /// </summary>
    [LTEDefinition.AccessibleAPI(LTEDefinition.APALClassNameEnum.ssLTEeNodeBConfigureBandwidth)]
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public class Bandwidth : BaseConfigurationStep
    {
        /// <summary>
        /// Not serialized, so after deserialization this is null, and the DownlinkBandWidth setter
        /// and Commit both dereference it.
        /// </summary>
        [NonSerialized]
        internal PHY PHYRef = null;
        
        // This constructor is used to create Non DLL based instance of this class.
        public Bandwidth(PHY instance)
        {
            PHYRef = instance;
            // InitializeVars marks the step dirty, so the first Commit sends the 10 MHz default
            // even if no property was set.
            InitializeVars();
        }
        #endregion Instance

        #region Step Parameter

        /// <summary>
        /// the allowed value of LTE Bandwidth is 1.4, 3, 5, 10, 15, 20MHz.
        /// </summary>
        public enum BandwidthEnum
        {
            /// <summary>
            /// The 1.4 MHz member has the value 1, so these integer values are not exact MHz;
            /// Commit and GetBandwidthFromeAA map each member to and from its own string instead of
            /// using the number.
            /// </summary>
            Bandwidth_1_4_MHz = 1,
            Bandwidth_3_MHZ = 3,
            Bandwidth_5_MHZ = 5,
            Bandwidth_10_MHZ = 10,
            Bandwidth_15_MHZ = 15,
            Bandwidth_20_MHZ = 20,
        }

        #endregion Step Parameter

        #region Step Attribute Variables

        private BandwidthEnum m_DLBandWidth;
        private bool m_DLBandWidth_IsDirty;
        private BandwidthEnum? m_ULBandWidth;

        #endregion Step Attribute Variables

        #region Step APIs

        /// <summary>
        /// Get/Set the DL Bandwidth. It is not associated with a commit until user invokes Commit()
        /// </summary>
        /// <param name="DownlinkBandWidth">Enum of BandwidthEnum which gives valid list of
        /// acceptable values for LTE Bandwidth parameter of DLL </param>
        [LTEDefinition.AccessibleProperty(LTEDefinition.APALClassNameEnum.ssLTEeNodeBConfigureBandwidth_DownlinkBandWidth)]
        public BandwidthEnum DownlinkBandWidth
        {
            get { return m_DLBandWidth; }
            set
            {
                m_DLBandWidth = value;

                // This initial value is kept only when m_DLBandWidth is not a listed member, such
                // as a cast integer; PRS then gets 1.4 MHz while Commit rejects the same value.
                PositioningReferenceSignal.PRSBandwidthEnum PRSBW = PositioningReferenceSignal.PRSBandwidthEnum.PRSBandwidth_1_4MHz;
                
                switch (m_DLBandWidth)
                {
                    case ( BandwidthEnum.Bandwidth_1_4_MHz):
                        PRSBW = PositioningReferenceSignal.PRSBandwidthEnum.PRSBandwidth_1_4MHz;
                        break;

                    case (BandwidthEnum.Bandwidth_3_MHZ):
                        PRSBW = PositioningReferenceSignal.PRSBandwidthEnum.PRSBandwidth_3MHz;
                        break;

                    case (BandwidthEnum.Bandwidth_5_MHZ):
                        PRSBW = PositioningReferenceSignal.PRSBandwidthEnum.PRSBandwidth_5MHz;
                        break;

                    case (BandwidthEnum.Bandwidth_10_MHZ):
                        PRSBW = PositioningReferenceSignal.PRSBandwidthEnum.PRSBandwidth_10MHz;
                        break;

                    case (BandwidthEnum.Bandwidth_15_MHZ):
                        PRSBW = PositioningReferenceSignal.PRSBandwidthEnum.PRSBandwidth_15MHz;
                        break;

                    case (BandwidthEnum.Bandwidth_20_MHZ):
                        PRSBW = PositioningReferenceSignal.PRSBandwidthEnum.PRSBandwidth_20MHz;
                        break;
                }

                DLSLogging.Trace("Setting PRS B/W To be equal to LTE DL B/W");
                // The PRS bandwidth is applied at once in the setter, not at Commit, so it follows
                // the last downlink value set even if Commit is never called.
                PHYRef.ConfigurePositioningReferenceSignal.PRSBandwidth = PRSBW;

                m_DLBandWidth_IsDirty = true;
            }
        }


        [LTEDefinition.AccessibleProperty(LTEDefinition.APALClassNameEnum.ssLTEeNodeBConfigureBandwidth_UplinkBandWidth)]
        public BandwidthEnum UplinkBandWidth
        {
            // Follows DownlinkBandWidth until it is set. Commit sends only the downlink value, and
            // setting this one does not change the PRS bandwidth.
            get { return m_ULBandWidth ?? m_DLBandWidth; }
            set
            {
                m_ULBandWidth = value;
                m_DLBandWidth_IsDirty = true;
            }
        }



        /// <summary>
        /// Initialize the variable to default values 
        /// When Object is created either using constructor or CreateInstance
        /// the Step Parameters gets initialized to default values and
        /// then the step parameter will be updated to the user specific values during
        /// run time
        /// </summary>
        protected override void InitializeVars()
        {
            // Matches the "10" string default in Commit and the default in GetBandwidthFromeAA.
            m_DLBandWidth = BandwidthEnum.Bandwidth_10_MHZ;
            m_ULBandWidth = null;
            SetDirtyBits(true);
        }

        /// <summary>
        /// This API is mandatory and is used to Set the attributes
        /// to the corresponding Instrument APIs (commit configs)
        /// </summary>
        /// <returns>Error if the seting fails else success</returns>
        [LTEDefinition.APAttribute(LTEDefinition.AttributeEnum.Invoke)]
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retResult = DLSResultEnum.DLS_ERROR;
            // The instruments take the bandwidth as text in MHz, for example "1.4" for
            // Bandwidth_1_4_MHz rather than "1".
            string strDLBandWalength = "10"; //10MHz as default

            try
            {
                // When nothing is dirty, Commit makes no instrument calls and still returns
                // DLS_SUCCESS.
                if (m_DLBandWidth_IsDirty)
                {

                    switch (m_DLBandWidth)
                    {
                        case BandwidthEnum.Bandwidth_1_4_MHz:
	                    {
                            strDLBandWalength = "1.4";
	                    }
                        break;
                        
                        case BandwidthEnum.Bandwidth_3_MHZ:
	                    {
                            strDLBandWalength = "3";
	                    }
                        break;

                        case BandwidthEnum.Bandwidth_5_MHZ:
	                    {
                            strDLBandWalength = "5";
	                    }
                        break;
                       
                        case BandwidthEnum.Bandwidth_10_MHZ:
	                    {
                            strDLBandWalength = "10";
	                    }
                        break;
                        
                        case BandwidthEnum.Bandwidth_15_MHZ:
	                    {
                            strDLBandWalength = "15";
	                    }
                        break;

                        case BandwidthEnum.Bandwidth_20_MHZ:
	                    {
                            strDLBandWalength = "20";
	                    }
                        break;

                        default:
                            // Reached only for values outside the enum, such as (BandwidthEnum)2.
                            // The catch below wraps this exception again.
                            throw new DLSException("Invalid DL Bandwidth selected", m_DLBandWidth);
                    }

                    // The network emulator or protocol tester is set before any receiver. If it
                    // throws, no receiver is retuned and the dirty flag stays set, so the next
                    // Commit sends everything again.
                    SetDLBandWidthtoLTENE(strDLBandWalength);

                    // SR5500 unit 0 is retuned when channel 2 or channel 3 carries the network
                    // emulator's RF1 output. Channel indices 2 to 11 must exist in the channel
                    // collection.
                    if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                        PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                    {
                        // The text form is converted back to a number for the receivers, for
                        // example "1.4" becomes 1.4.
                        Set5500ReceiverBandwidth(0, Convert.ToDouble(strDLBandWalength));
                    }
                    if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                        PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                    {
                        Set5500ReceiverBandwidth(1, Convert.ToDouble(strDLBandWalength));
                    }

                    if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                        PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[9].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2 ||
                        PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1 ||
                        PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[11].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2)
                    {
                        // This cast and the indexer throw if the platform has no VR5 entry of this
                        // type. The catch below wraps that failure as a DLSException.
                        VR5ChannelEmulator VR5Instrument = (VR5ChannelEmulator)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];
                        // eNodeB 0 uses channels 8 and 9 for ports B1 and B2. eNodeB 1 uses
                        // channels 10 and 11 for ports B3 and B4. No other eNodeB index retunes
                        // any VR5 port.
                        if (PHYRef.eNodeBRef.eNodeBIndex == 0)
                        {
                            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                                PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                            {
                                // For Rx Port, PortNo from 0-3 and  Unit no will always be 0
                                VR5Instrument.SetVR5ReceiverBandwidth(0, VR5ChannelEmulator.VR5PortEnum.PortB1, Convert.ToDouble(strDLBandWalength), true, false);
                            }
                            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[9].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2 ||
                                PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[9].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2)
                            {
                                VR5Instrument.SetVR5ReceiverBandwidth(0, VR5ChannelEmulator.VR5PortEnum.PortB2, Convert.ToDouble(strDLBandWalength), true, false);
                            }
                        }
                        else if (PHYRef.eNodeBRef.eNodeBIndex == 1)
                        {
                            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                                PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                            {
                                VR5Instrument.SetVR5ReceiverBandwidth(0, VR5ChannelEmulator.VR5PortEnum.PortB3, Convert.ToDouble(strDLBandWalength), true, false);
                            }
                            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[11].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2 ||
                                PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[11].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2)
                            {
                                VR5Instrument.SetVR5ReceiverBandwidth(0, VR5ChannelEmulator.VR5PortEnum.PortB4, Convert.ToDouble(strDLBandWalength), true, false);
                            }
                        }
                    }

                    // Cleared only after every instrument call above has succeeded.
                    m_DLBandWidth_IsDirty = false;
                }
            }
            catch (Exception ex)
            {
                // Every failure reaches the caller as a DLSException, so Commit never returns the
                // initial DLS_ERROR.
                throw new DLSException(ex);
            }

            retResult = DLSResultEnum.DLS_SUCCESS;
            return retResult;
        }

        /// <summary>
        /// This API is overloaded and is used to Set the  Downlink attribute
        /// to the corresponding Instrument APIs (commit configs)
        /// </summary>
        /// <returns>Error if the seting fails else success</returns>
        [LTEDefinition.APAttribute(LTEDefinition.AttributeEnum.Invoke)]
        public DLSResultEnum Commit(BandwidthEnum DownlinkBandWidth)
        {
            // Goes through the property so that the PRS bandwidth is updated as well.
            this.DownlinkBandWidth = DownlinkBandWidth;
            return Commit();
        }

        /// <summary>
        /// This API is overloaded and is used to Set the  Downlink and Uplink attribute
        /// to the corresponding Instrument APIs (commit configs)
        /// </summary>
        /// <returns>Error if the seting fails else success</returns>
        [LTEDefinition.APAttribute(LTEDefinition.AttributeEnum.Invoke)]
        public DLSResultEnum Commit(BandwidthEnum DownlinkBandWidth, BandwidthEnum UplinkBandWidth)
        {
            this.DownlinkBandWidth = DownlinkBandWidth;
            // Kept apart from the downlink value, which is the one Commit sends and the PRS
            // bandwidth follows.
            this.UplinkBandWidth = UplinkBandWidth;
            return Commit();
        }


        /// <summary>
        /// Get the Downlink and Uplink Bandwidth CURRENT configuration using GetSIBFieldAsString
        /// </summary>
        /// <returns>B/W of LTE signal as an enum</returns>
        [LTEDefinition.APAttribute(LTEDefinition.AttributeEnum.Independent)]
        private BandwidthEnum GetBandwidthFromeAA()
        {
            BandwidthEnum val = BandwidthEnum.Bandwidth_10_MHZ;
            string strDLBandWalength = "10"; //10MHz as default

            try
            {

                eAirAccess.API.eAirAccessAPI eAA_EmulatorObj = ((CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].GetSIBFieldAsString", 
                        eAirAccessInterfaces.eAAMIBFieldEnum.eAA_MIBBandWidth, (short)0);
                // Reads the MIB bandwidth field, using index 0, from this eNodeB on the network
                // emulator.
                strDLBandWalength = eAA_EmulatorObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].GetSIBFieldAsString(eAirAccessInterfaces.eAAMIBFieldEnum.eAA_MIBBandWidth, (short)0);
                
                switch (strDLBandWalength)
                {
                    case "1.4":
	                    {
                            val = BandwidthEnum.Bandwidth_1_4_MHz;
	                    }
                        break;

                    case "3":
	                    {
                            val = BandwidthEnum.Bandwidth_3_MHZ;
	                    }
                        break;

                    case "5":
	                    {
                            val = BandwidthEnum.Bandwidth_5_MHZ;
	                    }
                        break;

                    case "10":
	                    {
                            val = BandwidthEnum.Bandwidth_10_MHZ;
	                    }
                        break;

                    case "15":
	                    {
                            val = BandwidthEnum.Bandwidth_15_MHZ;
	                    }
                        break;

                    case "20":
	                    {
                            val = BandwidthEnum.Bandwidth_20_MHZ;
	                    }
                        break;
                    
                    default:
                        // Only an exact string matches, so a value such as "1.40" or "10.0" ends
                        // up here.
                        throw new DLSException("Invalid DL Bandwidth read from eAA", strDLBandWalength);
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

            return val;
        }

        /// <summary>
        /// Checks the DL bandwidth from the Instrument and sets it
        /// </summary>
        /// <param name="strDLBandwidth">Value of the Bandwidth of the LTE signal</param>
        private void SetDLBandWidthtoLTENE(string strDLBandwidth)
        {
            // Assumes the selected platform is a C8100_BSeries. When a protocol tester is present,
            // the bandwidth is sent through the tester instead of the eAA MIB field.
            if (!((C8100_BSeries)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
            {
                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].SetSIBFieldAsString", 
                    eAirAccessInterfaces.eAAMIBFieldEnum.eAA_MIBBandWidth, (short)0, strDLBandwidth);
                eAirAccess.API.eAirAccessAPI eAA_EmulatorObj = ((CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                eAA_EmulatorObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].SetSIBFieldAsString(eAirAccessInterfaces.eAAMIBFieldEnum.eAA_MIBBandWidth, (short)0, strDLBandwidth);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Sets eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "] DLBandwidth via Protocol Tester ", strDLBandwidth);
                CProtocolTester ptLTE = (CProtocolTester)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER];
                // The tester numbers cells from 1, so eNodeB index 0 is cell 1.
                ptLTE.ConfigureBandWidth(PHYRef.eNodeBRef.eNodeBIndex + 1, strDLBandwidth);
            }
        }

        /// <summary>
        /// Sets the receiver bandwidth on both ports of the 5500 instrument
        /// </summary>
        /// <param name="BandwidthMHz">Value of the Bandwidth of the LTE signal</param>
        private void Set5500ReceiverBandwidth(double BandwidthMHz)
        {
            Set5500ReceiverBandwidth(0, BandwidthMHz);
        }
        /// <summary>
        /// Sets receiver ports 0 and 1 of the given SR5500 unit to the same bandwidth.
        /// </summary>
        private void Set5500ReceiverBandwidth(int UnitNo, double BandwidthMHz)
        {
            SR5500ChannelEmulator m_SR5500 = (SR5500ChannelEmulator)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];

            m_SR5500.SetReceiverBandwidth(UnitNo, 0, BandwidthMHz);
            m_SR5500.SetReceiverBandwidth(UnitNo, 1, BandwidthMHz);
        }

        internal bool IsDownLinkBandwidthDirty()
        {
            return m_DLBandWidth_IsDirty;
        }

        /// <summary>
        /// Passing true makes the next Commit send the bandwidth again.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_DLBandWidth_IsDirty = DirtyBitState;
        }
        #endregion Step APIs
    }

    #endregion Bandwidth Config Step

    #region UI Class
    /// <summary>
    /// This API allows the DL/UL Bandwidth of the LTE signal.
    /// </summary>
    [LTEDefinition.APAttribute(LTEDefinition.AttributeEnum.Invoke | LTEDefinition.AttributeEnum.Independent)]
    [Serializable]
    [Browsable(true)]
    [ComVisible(true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Always)]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class ConfigureBandwidth : Bandwidth
    {
        // This constructor is used to create Non DLL based instance of this class.
        public ConfigureBandwidth(PHY instance)
            : base(instance)
        { PHYRef = instance; }
    }
    #endregion UI Class
}
