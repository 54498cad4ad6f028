using System;
using System.Windows.Forms;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// This class is used to set the individual gains for each of the common physical channels.
    /// en:|high|normal|group UMTS|Commands|interfaces|WCDMA|Cell;DLS3.SS.UMTS.WCDMA.Cell|ms-help://80/ms-help/environment/scripting/DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Class.htm;|Opens the Web page for the Common_Physical_Channel_Gains class.|1;
    /// </summary>//en
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class CommonPhysicalChannelGain : BaseConfigurationStep
    {
        /// <summary>
        /// Not serialized, so a deserialized instance has no cell until CellRef is assigned again,
        /// and Commit would fail on it.
        /// </summary>
        [NonSerialized]
        internal Cell CellRef = null;

        //en
        private bool m_HSPDSCH_Gain_IsDirty = true;

        //en
        private bool m_HSSCCH_Gain_IsDirty = true;

        //en
        private bool m_HICH_Gain_IsDirty = true;

        //en
        private bool m_RGCH_Gain_IsDirty = true;

        //en
        private bool m_AGCH_Gain_IsDirty = true;

        //en
        private bool m_PSCH_Gain_IsDirty = true;

        //en
        private bool m_PCCPCH_Gain_IsDirty = true;

        //en
        private bool m_SSCH_Gain_IsDirty = true;

        //en
        private bool m_SCCPCH_Gain_IsDirty = true;

        //en
        private bool m_AICH_Gain_IsDirty = true;

        //en
        private double m_HSPDSCH_Gain = -6.0;

        //en
        private double m_HSSCCH_Gain = -12.0;

        //en
        private double m_HICH_Gain = -20.0;

        //en
        private double m_RGCH_Gain = -20.0;

        //en
        private double m_AGCH_Gain = -15.0;

        //en
        private double m_PSCH_Gain = -13.0;

        //en
        private double m_PCCPCH_Gain = -10.0;

        //en
        private double m_SSCH_Gain = -13.0;

        //en
        private double m_SCCPCH_Gain = -12.0;

        //en
        private double m_PCPICH_Gain = -13.0;

        //en
        private double m_AICH_Gain = -13.0;

        //en
        private double m_PICH_Gain = -12.0;

        //en

        /// <summary>
        /// This is a constructor of class CommonPhysicalChannelGain. This is used to create an instance of this class as well as
        /// to set ambient properties of this class. The UMTS.WCDMA.Cell default constructor will set the properties of this class to
        /// some default values.
        /// en:|high|normal|[Example]This is a constructor of class Common_Physical_Channel_Gain. This is used to create an instance of this class as well as to set ambient properties of this class. The <TopicReference id='UMTSWCDMACellID' location='IProductSDKDocumentation.hlp#UMTSWCDMACellID' /> default constructor will set the properties of this class to some default values.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Class.htm|Opens the Web page for the Common_Physical_Channel_Gains class.|1;
        /// </summary>//en
        /// <param name="instance">Refers to the Cell object.</param>//en
        public CommonPhysicalChannelGain(Cell instance)
        {
            // CellRef must be set before anything reaches Commit, which reads the NodeB and cell
            // indices through it.
            this.CellRef = instance;
            // Gives the same defaults as the field initializers, so a subclass override of
            // InitializeVars can change them before the first commit.
            InitializeVars();
            // Marks every channel dirty so the first Commit sends all gains, which brings the
            // emulator in line with this object's defaults.
            this.SetDirtyBits(true);
        }//en

        //This property sets or gets the High Speed Physical Downlink Shared Channel
        /// <summary>
        /// Gets or sets the Channel Gain of the HS PDSCH channel in dB. Valid values are -15.0 to -1.0
        /// dB with a resolution of 1 db. Use this accessor if you want to set only the HS PDSCH channel gain.
        /// en:|high|normal|[Example]Gets or sets the Channel Gain of the HS PDSCH channel in dB. Valid values are -15.0 to -1.0 dB with a resolution of 1 db. Use this accessor if you want to set only the HS PDSCH channel gain.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for HS_PDSCH_Gain->ConfigureApp.|1:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_HS_PDSCH_Gain_ConfigureApp.htm|Opens the Web page for HS_PDSCH_Gain->ConfigureApp.|2:||3;
        /// </summary>//en
        /// <value>Channel Gain in dB of the HS PDSCH channel.</value>//en
        /// <remarks>If the property is set then explicitly we need to invoke the Set() method for the setting to get applied in the emulator.</remarks>//en
        public double HSPDSCH_Gain
        {
            set
            {
                // The check runs on the raw value before rounding, so -15.04 is accepted and
                // stored as -15.0. The error message reports the old stored value, not the
                // rejected one.
                if ((value < -15.0) || (value > -1.0))
                    throw new DLSError("Invalid HSPDSCH Channel Gain (-15.0 to -1.0). Current value is " + m_HSPDSCH_Gain.ToString());
                // Rounds to one decimal place, so -6.27 is stored and sent as -6.3. Values are not
                // snapped to whole dB.
                m_HSPDSCH_Gain = Math.Round(value, 1);
                // Every assignment marks the value dirty, even one equal to the current value, so
                // Commit resends it.
                m_HSPDSCH_Gain_IsDirty = true;
            }
            get { return m_HSPDSCH_Gain; }
        }//en
        //This property sets or gets the High Speed Shared Control Channel
        /// <summary>
        /// Gets or sets the Channel Gain of the HS SCCH channel in dB. Valid values are -35.0 to -1.0
        /// dB with a resolution of 1 db. Use this accessor if you want to set only the Common Physical channel gains.
        /// en:|high|normal|[Example]Gets or sets the Channel Gain of the HS SCCH channel in dB. Valid values are -35.0 to -1.0 dB with a resolution of 1 db. Use this accessor if you want to set only the Common Physical channel gains.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for HS_SCCH_Gain->ConfigureApp.|1:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_HS_SCCH_Gain_ConfigureApp.htm|Opens the Web page for HS_SCCH_Gain->ConfigureApp.|2:||3;
        /// </summary>//en
        /// <value>Channel Gain in dB of the HS SCCH channel.</value>//en
        /// <remarks>If the property is set then explicitly we need to invoke the Set() method for the setting to get applied in the emulator.</remarks>//en
        public double HSSCCH_Gain
        {
            set
            {
                // This range is wider than the HS-PDSCH range. The lower bound is -35 dB.
                if ((value < -35.0) || (value > -1.0))
                    throw new DLSError("Invalid HSSCCH Channel Gain (-35.0 to -1.0). Current value is " + m_HSSCCH_Gain.ToString());
                m_HSSCCH_Gain = Math.Round(value, 1);
                m_HSSCCH_Gain_IsDirty = true;
            }
            get { return m_HSSCCH_Gain; }
        }//en
        /// <summary>
        /// Gets or sets the Channel Gain of the HICH channel in dB. Valid values are -35.0 to -1.0
        /// dB with a resolution of 1 db. Use this accessor if you want to set only the HICH channel gain.
        /// en:|high|normal|[Example]Gets or sets the Channel Gain of the HICH channel in dB. Valid values are -35.0 to -1.0 dB with a resolution of 1 db. Use this accessor if you want to set only the HICH channel gain.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for HICH_Gain->ConfigureApp.|1:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_HICH_Gain_ConfigureApp.htm|Opens the Web page for HICH_Gain->ConfigureApp.|2:||3;
        /// </summary>//en
        /// <value>Channel Gain in dB of the HICH channel.</value>//en
        /// <remarks>If the property is set then explicitly we need to invoke the Set() method for the setting to get applied in the emulator.</remarks>//en
        public double HICH_Gain
        {
            set
            {
                if ((value < -35.0) || (value > -1.0))
                    throw new DLSError("Invalid HICH Channel Gain (-35.0 to -1.0). Current value is " + m_HICH_Gain.ToString());
                m_HICH_Gain = Math.Round(value, 1);
                m_HICH_Gain_IsDirty = true;
            }
            get { return m_HICH_Gain; }
        }//en
        /// <summary>
        /// Gets or sets the Channel Gain of the RGCH channel in dB. Valid values are -35.0 to -1.0
        /// dB with a resolution of 1 db. Use this accessor if you want to set only the RGCH channel gain.
        /// en:|high|normal|[Example]Gets or sets the Channel Gain of the RGCH channel in dB. Valid values are -35.0 to -1.0 dB with a resolution of 1 db. Use this accessor if you want to set only the RGCH channel gain.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for RGCH_Gain->ConfigureApp.|1:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_RGCH_Gain_ConfigureApp.htm|Opens the Web page for RGCH_Gain->ConfigureApp.|2:||3;
        /// </summary>//en
        /// <value>Channel Gain in dB of the RGCH channel.</value>//en
        /// <remarks>If the property is set then explicitly we need to invoke the Set() method for the setting to get applied in the emulator.</remarks>//en
        public double RGCH_Gain
        {
            set
            {
                if ((value < -35.0) || (value > -1.0))
                    throw new DLSError("Invalid RGCH Channel Gain (-35.0 to -1.0). Current value is " + m_RGCH_Gain.ToString());
                // HICH, E-RGCH and E-AGCH share the -35 to -1 dB range, and each is sent in its
                // own call.
                m_RGCH_Gain = Math.Round(value, 1);
                m_RGCH_Gain_IsDirty = true;
            }
            get { return m_RGCH_Gain; }
        }//en

        //This property sets or gets the Absolute Grant Channel (E-AGCH) gain
        /// <summary>
        /// Gets or sets the Channel Gain of the AGCH channel in dB. Valid values are -35.0 to -1.0
        /// dB with a resolution of 1 db. Use this accessor if you want to set only the AGCH channel gain.
        /// en:|high|normal|[Example]Gets or sets the Channel Gain of the AGCH channel in dB. Valid values are -35.0 to -1.0 dB with a resolution of 1 db. Use this accessor if you want to set only the AGCH channel gain.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for AGCH_Gain->ConfigureApp.|1:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_AGCH_Gain_ConfigureApp.htm|Opens the Web page for AGCH_Gain->ConfigureApp.|2:||3;
        /// </summary>//en
        /// <value>Channel Gain in dB of the AGCH channel.</value>//en
        /// <remarks>If the property is set then explicitly we need to invoke the Set() method for the setting to get applied in the emulator.</remarks>//en
        public double AGCH_Gain
        {
            set
            {
                if ((value < -35.0) || (value > -1.0))
                    throw new DLSError("Invalid AGCH Channel Gain (-35.0 to -1.0). Current value is " + m_AGCH_Gain.ToString());
                m_AGCH_Gain = Math.Round(value, 1);
                m_AGCH_Gain_IsDirty = true;
            }
            get { return m_AGCH_Gain; }
        }//en
        /// <summary>
        /// Gets or sets the Channel Gain of the PSCH channel in dB. Valid values are -38.0 to -4.0
        /// dB with a resolution of 1 db. Use this accessor if you want to set only the PSCH channel gain.
        /// en:|high|normal|[Example]Gets or sets the Channel Gain of the PSCH channel in dB. Valid values are -38.0 to -4.0 dB with a resolution of 1 db. Use this accessor if you want to set only the PSCH channel gain.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for PSCH_Gain->ConfigureApp.|1:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_PSCH_Gain_ConfigureApp.htm|Opens the Web page for PSCH_Gain->ConfigureApp.|2:||3;
        /// </summary>//en
        /// <value>Channel Gain in dB of the PSCH channel.</value>//en
        /// <remarks>If the property is set then explicitly we need to invoke the Set() method for the setting to get applied in the emulator.</remarks>//en
        public double PSCH_Gain
        {
            set
            {
                // PSCH, SSCH and PCPICH use the range -38 to -4 dB, unlike the data and control
                // channels.
                if ((value < -38.0) || (value > -4.0))
                    throw new DLSError("Invalid PSCH Channel Gain (-38.0 to -4.0). Current value is " + m_PSCH_Gain.ToString());
                m_PSCH_Gain = Math.Round(value, 1);
                m_PSCH_Gain_IsDirty = true;
            }
            get { return m_PSCH_Gain; }
        }//en
        /// <summary>
        /// Gets or sets the Channel Gain of the PCCPCH channel in dB. Valid values are -35.0 to -1.0
        /// dB with a resolution of 1 db. Use this accessor if you want to set only the PCCPCH channel gain.
        /// en:|high|normal|[Example]Gets or sets the Channel Gain of the PCCPCH channel in dB. Valid values are -35.0 to -1.0 dB with a resolution of 1 db. Use this accessor if you want to set only the PCCPCH channel gain.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for PCCPCH_Gain->ConfigureApp.|1:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_PCCPCH_Gain_ConfigureApp.htm|Opens the Web page for PCCPCH_Gain->ConfigureApp.|2:||3;
        /// </summary>//en
        /// <value>Channel Gain in dB of the PCCPCH channel.</value>//en
        /// <remarks>If the property is set then explicitly we need to invoke the Set() method for the setting to get applied in the emulator.</remarks>//en
        public double PCCPCH_Gain
        {
            set
            {
                if ((value < -35.0) || (value > -1.0))
                    throw new DLSError("Invalid PCCPCH Channel Gain (-35.0 to -1.0). Current value is " + m_PCCPCH_Gain.ToString());
                m_PCCPCH_Gain = Math.Round(value, 1);
                m_PCCPCH_Gain_IsDirty = true;
            }
            get { return m_PCCPCH_Gain; }
        }//en
        /// <summary>
        /// Gets or sets the Channel Gain of the SSCH channel in dB. Valid values are -38.0 to -4.0
        /// dB with a resolution of 1 db. Use this accessor if you want to set only the SSCH channel gain.
        /// en:|high|normal|[Example]Gets or sets the Channel Gain of the SSCH channel in dB. Valid values are -38.0 to -4.0 dB with a resolution of 1 db. Use this accessor if you want to set only the SSCH channel gain.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for SSCH_Gain->ConfigureApp.|1:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_SSCH_Gain_ConfigureApp.htm|Opens the Web page for SSCH_Gain->ConfigureApp.|2:||3;
        /// </summary>//en
        /// <value>Channel Gain in dB of the SSCH channel.</value>//en
        /// <remarks>If the property is set then explicitly we need to invoke the Set() method for the setting to get applied in the emulator.</remarks>//en
        public double SSCH_Gain
        {
            set
            {
                if ((value < -38.0) || (value > -4.0))
                    throw new DLSError("Invalid SSCH Channel Gain (-38.0 to -4.0). Current value is " + m_SSCH_Gain.ToString());
                m_SSCH_Gain = Math.Round(value, 1);
                m_SSCH_Gain_IsDirty = true;
            }
            get { return m_SSCH_Gain; }
        }//en
        /// <summary>
        /// Gets or sets the Channel Gain of the SCCPCH channel in dB. Valid values are -35.0 to -1.0
        /// dB with a resolution of 1 db. Use this accessor if you want to set only the SCCPCH channel gain.
        /// en:|high|normal|[Example]Gets or sets the Channel Gain of the SCCPCH channel in dB. Valid values are -35.0 to -1.0 dB with a resolution of 1 db. Use this accessor if you want to set only the SCCPCH channel gain.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for SCCPCH_Gain->ConfigureApp.|1:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_SCCPCH_Gain_ConfigureApp.htm|Opens the Web page for SCCPCH_Gain->ConfigureApp.|2:||3;
        /// </summary>//en
        /// <value>Channel Gain in dB of the SCCPCH channel.</value>//en
        /// <remarks>If the property is set then explicitly we need to invoke the Set() method for the setting to get applied in the emulator.</remarks>//en
        public double SCCPCH_Gain
        {
            set
            {
                if ((value < -35.0) || (value > -1.0))
                    throw new DLSError("Invalid SCCPCH Channel Gain (-35.0 to -1.0). Current value is " + m_SCCPCH_Gain.ToString());
                m_SCCPCH_Gain = Math.Round(value, 1);
                m_SCCPCH_Gain_IsDirty = true;
            }
            get { return m_SCCPCH_Gain; }
        }//en
        /// <summary>
        /// Gets or sets the Channel Gain of the CPICH channel in dB. Valid values are -38.0 to -4.0
        /// dB with a resolution of 1 db. Use this accessor if you want to set only the CPICH channel gain.
        /// en:|high|normal|[Example]Gets or sets the Channel Gain of the CPICH channel in dB. Valid values are -38.0 to -4.0 dB with a resolution of 1 db. Use this accessor if you want to set only the CPICH channel gain.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for CPICH_Gain->ConfigureApp.|1:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_CPICH_Gain_ConfigureApp.htm|Opens the Web page for CPICH_Gain->ConfigureApp.|2:||3;
        /// </summary>//en
        /// <value>Channel Gain in dB of the CPICH channel.</value>//en
        /// <remarks>If the property is set then explicitly we need to invoke the Set() method for the setting to get applied in the emulator.
        /// The AICH and PICH gains will also change along the PCPICH gains.</remarks>//en
        public double PCPICH_Gain
        {
            set
            {
                // Only the range is checked here. The AICH and PICH offsets from PCPICH are
                // checked in Commit, so a value in range here can still make Commit throw.
                if ((value < -38.0) || (value > -4.0))
                    throw new DLSError("Invalid PCPICH Channel Gain (-38.0 to -4.0). Current value is " + m_PCPICH_Gain.ToString());
                // There is no separate PCPICH dirty flag. PCPICH, AICH and PICH are sent together
                // in one call guarded by the AICH flag, so this flag is what makes a PCPICH change
                // reach the emulator.
                m_PCPICH_Gain = Math.Round(value, 1);
                //pull in other gains too...
                m_AICH_Gain_IsDirty = true;
            }
            get { return m_PCPICH_Gain; }
        }//en
        /// <summary>
        /// Gets or sets the Channel Gain of the AICH channel in dB. Valid values are -35.0 to -1.0
        /// dB with a resolution of 1 db. Use this accessor if you want to set only the AICH channel gain.
        /// en:|high|normal|[Example]Gets or sets the Channel Gain of the AICH channel in dB. Valid values are -35.0 to -1.0 dB with a resolution of 1 db. Use this accessor if you want to set only the AICH channel gain.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for AICH_Gain->ConfigureApp.|1:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_AICH_Gain_ConfigureApp.htm|Opens the Web page for AICH_Gain->ConfigureApp.|2:||3;
        /// </summary>//en
        /// <value>Channel Gain in dB of the AICH channel.</value>//en
        /// <remarks>If the property is set then explicitly we need to invoke the Set() method for the setting to get applied in the emulator.
        /// You need to ensure that the difference in gain between AICH and PCPICH is minimum(-22.0 dB)
        /// and maximum(5.0 dB). Otherwise an exception would be thrown.
        /// </remarks>
        //en
        public double AICH_Gain
        {
            set
            {
                if ((value < -35.0) || (value > -1.0))
                    throw new DLSError("Invalid AICH_Channel Gain (-35.0 to -1.0). Current value is " + m_AICH_Gain.ToString());
                // The offset from PCPICH is not checked here. Setting AICH before or after PCPICH
                // in the same batch gives the same result, because the offset is only checked at
                // commit time.
                m_AICH_Gain = Math.Round(value, 1);
                m_AICH_Gain_IsDirty = true;
            }
            get { return m_AICH_Gain; }
        }//en
        /// <summary>
        /// Gets or sets the Channel Gain of the PICH channel in dB. Valid values are -30.0 to -1.0
        /// dB with a resolution of 1 db. Use this accessor if you want to set only the PICH channel gain.
        /// en:|high|normal|[Example]Gets or sets the Channel Gain of the PICH channel in dB. Valid values are -30.0 to -1.0 dB with a resolution of 1 db. Use this accessor if you want to set only the PICH channel gain.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for PICH_Gain->ConfigureApp.|1:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_PICH_Gain_ConfigureApp.htm|Opens the Web page for PICH_Gain->ConfigureApp.|2:||3;
        /// </summary>//en
        /// <value>Channel Gain in dB of the PICH channel.</value>//en
        /// <remarks>
        /// If the property is set then explicitly we need to invoke the Set() method for the setting to get applied in the
        /// emulator. You need to ensure that the difference in gain between PICH and PCPICH is minimum(-10.0 dB)
        /// and maximum(5.0 dB). Otherwise an exception would be thrown.
        /// </remarks>
        //en

        public double PICH_Gain
        {
            set
            {
                // The PICH lower bound is -30 dB, tighter than the -35 dB used for AICH.
                if ((value < -30.0) || (value > -1.0))
                    throw new DLSError("Invalid PICH_Channel Gain (-30.0 to -1.0). Current value is " + m_PICH_Gain.ToString());
                m_PICH_Gain = Math.Round(value, 1);
                // PICH shares the AICH flag because both are sent in the single
                // SetPCPICHAndRelatedGains call.
                m_AICH_Gain_IsDirty = true;
            }
            get { return m_PICH_Gain; }
        }//en


        /// <summary>
        /// Initializes the object state to default values
        /// en:|high|normal|[Example]Initializes the object state to default values.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for Common_Physical_Channel_Gains->Constructors_and_Properties.|1|en|normal
        /// </summary>
        /// <remarks>This method is called by the constructor by default. The class properties are set to default values by this method</remarks>//en
        protected override void InitializeVars()
        {
            // These must match the field initializers. PCPICH at -13 with AICH at -13 and PICH at
            // -12 gives offsets of 0 and +1, which are inside the limits Commit enforces.
            m_HSPDSCH_Gain = -6.0;
            m_HSSCCH_Gain = -12.0;
            m_HICH_Gain = -20.0;
            m_RGCH_Gain = -20.0;
            m_AGCH_Gain = -15.0;
            m_PSCH_Gain = -13.0;
            m_PCCPCH_Gain = -10.0;
            m_SSCH_Gain = -13.0;
            m_SCCPCH_Gain = -12.0;
            m_PCPICH_Gain = -13.0;
            m_AICH_Gain = -13.0;
            m_PICH_Gain = -12.0;
        }//en
        /// <summary>
        /// Sets all the dirty bits. This method is used by ConfigEngine and should not be used in a
        /// script
        /// en:|high|normal|[Example]Sets all the dirty bits. This method is used by ConfigEngine and should not be used in a script.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for Common_Physical_Channel_Gains->Constructors_and_Properties.|1|en|normal
        ///
        /// </summary>
        /// <param name="DirtyBitState">true if dirty</param>//en
        internal void SetDirtyBits(bool DirtyBitState)
        {
            // The argument is ignored, so calling this with false still marks everything dirty.
            // m_AICH_Gain_IsDirty also covers PCPICH and PICH.
            m_HSPDSCH_Gain_IsDirty = true;
            m_HSSCCH_Gain_IsDirty = true;
            m_HICH_Gain_IsDirty = true;
            m_RGCH_Gain_IsDirty = true;
            m_AGCH_Gain_IsDirty = true;
            m_PSCH_Gain_IsDirty = true;
            m_PCCPCH_Gain_IsDirty = true;
            m_SSCH_Gain_IsDirty = true;
            m_SCCPCH_Gain_IsDirty = true;
            m_AICH_Gain_IsDirty = true;
        }
        /// <summary>
        /// This method is used to commit the HS_PDSCH and HS_SCCH gains to the emulator.
        /// en:|high|normal|[Example]This method is used to commit the HS_PDSCH and HS_SCCH gains to the emulator.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Methods.htm|Opens the Web page for Common_Physical_Channel_Gains->Methods->Commit()Method.|1|en|normal
        /// </summary>//en
        /// <returns>True If commit successful</returns>//en
        /// <example>
        /// <c>
        /// Logic xlogic;<br/>
        /// xlogic=getLogicObject(0);<br/>
        /// xlogic.Cell.CommonPhysicalChannelGain.Commit();<br/>
        /// </c>
        /// </example>
        /// <remarks>
        ///Commit() method will commit gains for all physical channels in a single step. But it is a blocking call. Commit() must be invoked
        ///to apply any changes to the properties of this object in real time. Otherwise changing the values of 'AICH_Gain' does not have any
        ///affect on the emulator. Invoking Commit() method is a blocking call.
        /// </remarks>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum xRetStatus = DLSResultEnum.DLS_ERROR;
            int xCellNumber;
            int xNodeBNumber;
            AAHSWrapper xAAHS;
            AirAccessHSLib.AirAccessHSRNCAPI xRNC;
            object[] objTrace = new object[] { DLSLogging.EOP };
            DLSLogging.FunctionTrace(objTrace);
            try
            {
                // GetAACellIndex and GetAANodeBIndex give the indices used to reach the emulator's
                // cell object under the RNC.
                xCellNumber = this.CellRef.GetAACellIndex();
                xNodeBNumber = this.CellRef.GetAANodeBIndex();
                xAAHS = (AAHSWrapper) this.CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                xRNC = (AirAccessHSLib.AirAccessHSRNCAPI) xAAHS.RNC;

                // If the emulator has no RNC object, nothing is sent, the dirty flags stay set,
                // and the method returns DLS_ERROR without throwing.
                if (xRNC != null)
                {
                    // The channels are sent one by one. If a later call fails, earlier channels
                    // are already applied and clean, so a retry sends only the rest.
                    if (m_HSPDSCH_Gain_IsDirty)
                    {
                        string strFuncName = "AAHS.CN.RNC[1].NodeB[" + xNodeBNumber.ToString() + "].Cell[" + xCellNumber.ToString() + "].SetCommonChannelGain";
                        objTrace = new object[] { AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_HS_PDSCH_COMMON_CHANNEL, m_HSPDSCH_Gain };
                        DLSLogging.InstrumentTrace(strFuncName, objTrace);
                        xRNC.NodeB[xNodeBNumber].
                                    Cell[xCellNumber].SetCommonChannelGain(AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_HS_PDSCH_COMMON_CHANNEL, m_HSPDSCH_Gain);
                        // The flag is cleared only after the call returns. If the emulator throws,
                        // this gain stays dirty and is resent on the next Commit.
                        this.m_HSPDSCH_Gain_IsDirty = false;
                    }

                    if (m_HSSCCH_Gain_IsDirty)
                    {
                        string strFuncName = "AAHS.CN.RNC[1].NodeB[" + xNodeBNumber.ToString() + "].Cell[" + xCellNumber.ToString() + "].SetCommonChannelGain";
                        objTrace = new object[] { AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_HS_SCCH_COMMON_CHANNEL, m_HSSCCH_Gain };
                        DLSLogging.InstrumentTrace(strFuncName, objTrace);
                        xRNC.NodeB[xNodeBNumber].
                                Cell[xCellNumber].SetCommonChannelGain(AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_HS_SCCH_COMMON_CHANNEL,
                                                                       m_HSSCCH_Gain);
                        m_HSSCCH_Gain_IsDirty = false;

                    }

                    if (m_AGCH_Gain_IsDirty)
                    {
                        string strFuncName = "AAHS.CN.RNC[1].NodeB[" + xNodeBNumber.ToString() + "].Cell[" + xCellNumber.ToString() + "].SetCommonChannelGain";
                        objTrace = new object[] { AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_E_AGCH_COMMON_CHANNEL, m_AGCH_Gain };
                        DLSLogging.InstrumentTrace(strFuncName, objTrace);
                        xRNC.NodeB[xNodeBNumber].
                            Cell[xCellNumber].
                            SetCommonChannelGain(
                            AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_E_AGCH_COMMON_CHANNEL, m_AGCH_Gain);
                        m_AGCH_Gain_IsDirty = false;
                    }

                    if (m_HICH_Gain_IsDirty)
                    {
                        string strFuncName = "AAHS.CN.RNC[1].NodeB[" + xNodeBNumber.ToString() + "].Cell[" + xCellNumber.ToString() + "].SetCommonChannelGain";
                        objTrace = new object[] { AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_HICH_COMMON_CHANNEL, m_HICH_Gain };
                        DLSLogging.InstrumentTrace(strFuncName, objTrace);
                        xRNC.NodeB[xNodeBNumber].
                            Cell[xCellNumber].
                            SetCommonChannelGain(
                            AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_HICH_COMMON_CHANNEL, m_HICH_Gain);
                        m_HICH_Gain_IsDirty = false;
                    }

                    if (m_RGCH_Gain_IsDirty)
                    {
                        string strFuncName = "AAHS.CN.RNC[1].NodeB[" + xNodeBNumber.ToString() + "].Cell[" + xCellNumber.ToString() + "].SetCommonChannelGain";
                        objTrace = new object[] { AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_E_RGCH_COMMON_CHANNEL, m_RGCH_Gain };
                        DLSLogging.InstrumentTrace(strFuncName, objTrace);
                        xRNC.NodeB[xNodeBNumber].
                            Cell[xCellNumber].
                            SetCommonChannelGain(
                            AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_E_RGCH_COMMON_CHANNEL,
                            m_RGCH_Gain);
                        m_RGCH_Gain_IsDirty = false;
                    }

                    if (m_PCCPCH_Gain_IsDirty)
                    {
                        string strFuncName = "AAHS.CN.RNC[1].NodeB[" + xNodeBNumber.ToString() + "].Cell[" + xCellNumber.ToString() + "].SetCommonChannelGain";
                        objTrace = new object[] { AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_PCCPCH_COMMON_CHANNEL, m_PCCPCH_Gain };
                        DLSLogging.InstrumentTrace(strFuncName, objTrace);
                        xRNC.NodeB[xNodeBNumber].
                            Cell[xCellNumber].
                            SetCommonChannelGain(
                            AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.
                                AAHS_PCCPCH_COMMON_CHANNEL,
                            m_PCCPCH_Gain);
                        m_PCCPCH_Gain_IsDirty = false;
                    }

                    if (m_PSCH_Gain_IsDirty)
                    {
                        string strFuncName = "AAHS.CN.RNC[1].NodeB[" + xNodeBNumber.ToString() + "].Cell[" + xCellNumber.ToString() + "].SetCommonChannelGain";
                        objTrace = new object[] { AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_PSCH_COMMON_CHANNEL, m_PSCH_Gain };
                        DLSLogging.InstrumentTrace(strFuncName, objTrace);
                        xRNC.NodeB[xNodeBNumber].
                            Cell[xCellNumber].
                            SetCommonChannelGain(
                            AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_PSCH_COMMON_CHANNEL, m_PSCH_Gain);
                        m_PSCH_Gain_IsDirty = false;
                    }

                    if (m_SSCH_Gain_IsDirty)
                    {
                        string strFuncName = "AAHS.CN.RNC[1].NodeB[" + xNodeBNumber.ToString() + "].Cell[" + xCellNumber.ToString() + "].SetCommonChannelGain";
                        objTrace = new object[] { AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_SSCH_COMMON_CHANNEL, m_SSCH_Gain };
                        DLSLogging.InstrumentTrace(strFuncName, objTrace);
                        xRNC.NodeB[xNodeBNumber].
                            Cell[xCellNumber].
                            SetCommonChannelGain(
                            AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_SSCH_COMMON_CHANNEL, m_SSCH_Gain);
                        m_SSCH_Gain_IsDirty = false;
                    }

                    if (m_SCCPCH_Gain_IsDirty)
                    {
                        string strFuncName = "AAHS.CN.RNC[1].NodeB[" + xNodeBNumber.ToString() + "].Cell[" + xCellNumber.ToString() + "].SetCommonChannelGain";
                        objTrace = new object[] { AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.AAHS_SCCPCH_COMMON_CHANNEL, m_SCCPCH_Gain };
                        DLSLogging.InstrumentTrace(strFuncName, objTrace);
                        xRNC.NodeB[xNodeBNumber].
                            Cell[xCellNumber].
                            SetCommonChannelGain(
                            AirAccessHSLib.AAHS_COMMON_CHANNEL_ENUM.
                                AAHS_SCCPCH_COMMON_CHANNEL,
                            m_SCCPCH_Gain);
                        m_SCCPCH_Gain_IsDirty = false;
                    }

                    // Validation happens here at send time, not in the setters, because the limits
                    // depend on two values that can be set in either order.
                    if (m_AICH_Gain_IsDirty)
                    {
                        // The offset is AICH minus PCPICH and must lie between -22 and +5 dB. For
                        // example, AICH -13 with PCPICH -13 gives 0 and passes, while AICH -1 with
                        // PCPICH -38 gives +37 and throws.
                        if (((m_AICH_Gain - m_PCPICH_Gain) > 5) || ((m_AICH_Gain - m_PCPICH_Gain) < (-22)))
                        {
                            // This exception is caught below and rethrown with a prefix. All gains
                            // sent earlier in this Commit stay applied.
                            throw new DLSError(@"The Channel Gain difference between AICH and PCPICH (AICH dB - PCPICH dB) must " +
                                "be between -22dB and 5dB. The current AICH and PCPICH values are " + m_AICH_Gain.ToString() +
                                " and " + m_PCPICH_Gain.ToString() + " respectively. Please use the accessor properties to change these.");
                        }
                        // PICH minus PCPICH must lie between -10 and +5 dB. For example, PICH -30
                        // with PCPICH -13 gives -17 and throws.
                        if (((m_PICH_Gain - m_PCPICH_Gain) > 5) || ((m_PICH_Gain - m_PCPICH_Gain) < (-10)))
                        {
                            throw new DLSError(@"The Channel Gain difference between PICH and PCPICH (AICH dB - PCPICH dB) must be " +
                                "between -10dB and 5dB. The current PICH and PCPICH values are " + m_PICH_Gain.ToString() +
                                " and " + m_PCPICH_Gain.ToString() + " respectively. Please use the accessor properties to change these.");
                        }
                        string strFuncName = "AAHS.CN.RNC[1].NodeB[" + xNodeBNumber.ToString() + "].Cell[" + xCellNumber.ToString() + "].SetPCPICHAndRelatedGains";
                        objTrace = new object[] { m_PCPICH_Gain, m_AICH_Gain, m_PICH_Gain };
                        DLSLogging.InstrumentTrace(strFuncName, objTrace);
                        // PCPICH, AICH and PICH go in one call so the emulator never holds an
                        // intermediate PCPICH with stale related gains.
                        xRNC.NodeB[xNodeBNumber].Cell[xCellNumber].SetPCPICHAndRelatedGains(m_PCPICH_Gain, m_AICH_Gain, m_PICH_Gain);
                        m_AICH_Gain_IsDirty = false;
                    }
                    xRetStatus = DLSResultEnum.DLS_SUCCESS;
                }

            }

            catch (Exception e)
            {
                // Every failure, including a null CellRef or a failed cast of the instrument
                // handle, becomes a DLSError. The message is concatenated without a separator.
                throw new DLSError("Error occurred during UMTS.WCDMA.Cell.CommonPhysicalChannelGain" + e.Message);
            }
            return xRetStatus;
        }//en
        /// <summary>
        /// This method is used to set all the e.AGCH channel gains like AGCH, RGCH and HICH to the values specified in one step.
        /// </summary>
        /// <param name="AGCH_Gain">Channel Gain of the AGCH channel in dB. The valid range is -35.0dB to -1.0dB.</param>
        /// <param name="RGCH_Gain">Channel Gain of the RGCH channel in dB. The valid range is -35.0dB to -1.0dB.</param>
        /// <param name="HICH_Gain">Channel Gain of the HICH channel in dB. The valid range is -35.0dB to -1.0dB.</param>
        /// <returns> true if operation is successful</returns>//en
        public DLSResultEnum Commit(double AGCH_Gain, double RGCH_Gain, double HICH_Gain)
        {
            // Each setter validates its own value. An out-of-range argument throws before Commit,
            // and the earlier arguments in this call are already stored and dirty.
            this.AGCH_Gain = AGCH_Gain;
            this.RGCH_Gain = RGCH_Gain;
            this.HICH_Gain = HICH_Gain;
            // The base Commit sends every dirty channel, including ones changed earlier through
            // other setters, not just the three given here.
            return Commit();
        }//en
        /// <summary>
        /// This method is used to set physical channel gains like PCPICH, AICH ,PICH, PSCH, SSCH, PCCPCH and SCCPCH to the values specified in one step.
        /// </summary>
        /// <param name="PCPICH_Gain">Channel Gain in dB for PCPICH channel.Valid values are -38.0 to -4.0 dB with a resolution of 1 db.</param>
        /// <param name="PSCH_Gain">Channel Gain in dB for PSCH channel.Valid values are -38.0 to -4.0 dB with a resolution of 1 db.</param>
        /// <param name="SSCH_Gain">Channel Gain in dB for SSCH channel.Valid values are -38.0 to -4.0 dB with a resolution of 1 db.</param>
        /// <param name="PCCPCH_Gain">Channel Gain in dB for PCCPCH channel.Valid values are -35.0 to -1.0 dB with a resolution of 1 db.</param>
        /// <param name="SCCPCH_Gain">Channel Gain in dB for SCCPCH channel.Valid values are -35.0 to -1.0 dB with a resolution of 1 db.</param>
        /// <param name="AICH_Gain">Channel Gain in dB for AICH channel.Valid values are -35.0 to -1.0 dB with a resolution of 1 db.</param>
        /// <param name="PICH_Gain">Channel Gain in dB for PICH channel.Valid values are -30.0 to -1.0 dB with a resolution of 1 db.</param>
        /// <returns> true if operation is successful</returns>//en
        public DLSResultEnum Commit(double PCPICH_Gain, double PSCH_Gain, double SSCH_Gain, double PCCPCH_Gain,
                                 double SCCPCH_Gain, double AICH_Gain, double PICH_Gain)
        {
            // PCPICH is assigned first, but the AICH and PICH offsets are only checked in Commit,
            // so the order of these assignments does not affect validation.
            this.PCPICH_Gain = PCPICH_Gain;
            this.PSCH_Gain = PSCH_Gain;
            this.SSCH_Gain = SSCH_Gain;
            this.PCCPCH_Gain = PCCPCH_Gain;
            this.SCCPCH_Gain = SCCPCH_Gain;
            this.AICH_Gain = AICH_Gain;
            this.PICH_Gain = PICH_Gain;
            return Commit();
        }//en

        /// <summary>
        /// This method is used to set the HSPDSCH and HSSCCH Channel Gains to the values specified in one step.
        /// </summary>
        /// <param name="HSPDSCH_Gain">Gain of the HS-PDSCH channel in dB. Valid values are -15.0 to -1.0</param>
        /// <param name="HSSCCH_Gain">Gain of the HS-SCCH channel in dB. Valid values are -35.0 to -1.0</param>
        /// <returns> true if operation is successful</returns>//en
        public DLSResultEnum Commit(Double HSPDSCH_Gain, Double HSSCCH_Gain)
        {
            this.HSPDSCH_Gain = HSPDSCH_Gain;
            this.HSSCCH_Gain = HSSCCH_Gain;
            return Commit();
        }//en
    }
}
