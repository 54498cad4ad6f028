/*
 * Holds the minimum, maximum and initial DPCH gains for one cell and sends them to the network
 * emulator's RNC when committed. Each setter checks the range -40 to -1, rounds to one decimal and
 * marks the gains dirty. The constructor also marks them dirty, so the first Commit that finds an
 * RNC sends the defaults. Commit gets the NodeB and cell indices from the owning Cell and fetches
 * the instrument wrapper. It calls SetDPCHGains only while the gains are dirty and then clears the
 * flag. The three-argument Commit routes its values through the setters and then commits.
 */
using System;
using System.ComponentModel;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class DPCHGains : BaseConfigurationStep
    {
        #region "Dirty Bits Control"

        /// <summary>
        /// Starts true and is cleared only after SetDPCHGains returns, so a skipped or failed send
        /// leaves the values pending.
        /// </summary>
        private bool m_DPCHParameters_IsDirty = true;

        #endregion

        #region "Private Memebers"

        private double m_DPCHMin = -20;
        private double m_DPCHMax = -10;
        private double m_DPCHInitial = -10;

        #endregion

        #region "Properties"

        public double DPCHMin
        {
            get { return (m_DPCHMin); }
            set
            {
                // The range check uses the unrounded value, so -40.04 is rejected even though it
                // would round to -40.0. The message reports the stored value, not the rejected
                // one.
                if ((value < -40 || value > -1))
                {
                    throw new DLSError("Invalid DPCH Min (-40.0 to -1.0). Current value is " + m_DPCHMin);
                }

                // Math.Round uses midpoint-to-even by default: -12.25 is stored as -12.2 and
                // -12.75 as -12.8.
                m_DPCHMin = Math.Round(value, 1);
                this.m_DPCHParameters_IsDirty = true;
            }
        }

        public double DPCHMax
        {
            get { return (m_DPCHMax); }
            set
            {
                if ((value < -40 || value > -1))
                {
                    throw new DLSError("Invalid DPCH Max (-40.0 to -1.0). Current value is " + m_DPCHMax);
                }

                m_DPCHMax = Math.Round(value, 1);
                this.m_DPCHParameters_IsDirty = true;
            }
        }

        public double DPCHInitial
        {
            get { return (m_DPCHInitial); }
            set
            {
                if ((value < -40 || value > -1))
                {
                    throw new DLSError("Invalid DPCH Initial (-40.0 to -1.0). Current value is " + m_DPCHInitial);
                }

                m_DPCHInitial = Math.Round(value, 1);
                this.m_DPCHParameters_IsDirty = true;
            }
        }

        #endregion

        #region "Public Method and Event Handlers"
        /// <summary>
        /// Owning cell, which supplies the NodeB and cell indices and the path to the instrument
        /// handle. It is not serialized, so it is null in a deserialized object.
        /// </summary>
        [NonSerialized]
        internal Cell CellRef = null;

        /// <summary>
        /// Loads the defaults and marks them dirty, so they reach the instrument on the first
        /// Commit.
        /// </summary>
        public DPCHGains(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
            SetDirtyBits(true);
        }

        /// <summary>
        /// Initializes the properties of this class
        /// </summary>     
        protected override void InitializeVars()
        {
            this.m_DPCHMin = -20;
            m_DPCHMax = -10;
            m_DPCHInitial = -10;
        }

        /// <summary>
        /// Lets other library code force a resend (true) or suppress one (false) without changing
        /// any value.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_DPCHParameters_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Commits all the settings in this object
        /// </summary>    
        /// <returns>DLSResult</returns>    
        /// <remarks>
        /// <para>Commits all the settings in this object</para>        
        /// </remarks>
        public override DLSResultEnum Commit()
        {
            DLSLogging.FunctionTrace(DLSLogging.EOP);
            DLSResultEnum functionReturnValue = DLSResultEnum.DLS_ERROR;

            try
            {
                int AACellIndex = CellRef.GetAACellIndex();
                int AANodeBIndex = CellRef.GetAANodeBIndex();

                AAHSWrapper AAWrapper = (AAHSWrapper)this.CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI rnc = (AirAccessHSRNCAPI)AAWrapper.RNC;

                // With no RNC object the method returns DLS_ERROR and keeps the dirty flag, so the
                // values go out on a later Commit.
                if (rnc != null)
                {
                    if (m_DPCHParameters_IsDirty == true)
                    {
                        string apiCmd = "AAHS.CN.RNC[1].NodeB[" + AANodeBIndex + "].Cell[" + AACellIndex + "].SetDPCHGains";
                        DLSLogging.InstrumentTrace(apiCmd, this.m_DPCHMin, this.m_DPCHMax, this.m_DPCHInitial, this.m_DPCHInitial);
                        // The initial gain is passed twice, as both the third and the fourth
                        // argument.
                        rnc.NodeB[AANodeBIndex].Cell[AACellIndex].SetDPCHGains(this.m_DPCHMin, this.m_DPCHMax, this.m_DPCHInitial, this.m_DPCHInitial);
                        m_DPCHParameters_IsDirty = false;
                    }
                    // Success is reported whenever an RNC exists, even if nothing was sent because
                    // the values were unchanged.
                    functionReturnValue = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a null CellRef or a failed cast, is rethrown as DLSError
                // with the inner message appended.
                throw new DLSError("Error occurred during UMTS.WCDMA.Cell.DPCHChannelGains" + ex.Message);
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Commits all the settings in this object
        /// </summary>   
        /// <param name="DPCHMin"> DPCHMin value</param>    
        /// <param name="DPCHMax"> DPCHMax Value</param>    
        /// <param name="DPCHInitial"> DPCHInitial value</param>    
        /// <returns>DLSResult</returns>    
        /// <remarks>
        /// <para>Commits all the settings in this object</para>        
        /// </remarks>
        public DLSResultEnum Commit(double DPCHMin, double DPCHMax, double DPCHInitial)
        {
            DLSLogging.FunctionTrace(DPCHMin, DPCHMax, DPCHInitial);
            // The setters validate and round in turn, initial first. If a later value is out of
            // range, the earlier ones are already stored and dirty, and nothing is sent.
            this.DPCHInitial = DPCHInitial;
            this.DPCHMax = DPCHMax;
            this.DPCHMin = DPCHMin;
            return Commit();
        }

        #endregion
    }
}
