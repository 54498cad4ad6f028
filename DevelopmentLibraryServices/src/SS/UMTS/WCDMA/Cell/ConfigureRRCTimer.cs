/*
 * Holds two RRC timer settings for one WCDMA cell, the T323 timer and the RRC connection reject
 * wait time, and on Commit writes each changed one to that cell on the network emulator's RNC
 * through SetTimer. Each setter raises its own dirty flag, InitializeVars sets defaults and raises
 * both, and Commit sends the wait time first and then T323, clearing each flag only after its call
 * returns. The two-argument Commit assigns both properties, which marks both dirty, before calling
 * the plain Commit.
 */
using System;
using System.Windows.Forms;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
      /// <summary>
      /// Class ConfigureRRCTimer
      /// </summary>
      [Serializable]
    public class ConfigureRRCTimer : BaseConfigurationStep
    {
        /// <summary>
        /// Timer values for T_323 Timer
        /// </summary>
        public enum T_323_Values
      {
          /// <summary>
          /// The timer is sent as the enum's integer value, not as seconds: T323_Disable is -1 and
          /// the others run 0 to 7, so T323_30_Secs sends 4 and T323_120_Secs sends 7.
          /// </summary>
          T323_Disable = -1,
         T323_0_Secs,
         T323_5_Secs,
         T323_10_Secs,
         T323_20_Secs,
         T323_30_Secs,
         T323_60_Secs,
          T323_90_Secs,
         T323_120_Secs
  
      }
      /// <summary>
      /// RRC Connection Reject wait time values
      /// </summary>
      public enum RRC_CON_REJ_WAIT_TIME
      {
         /// <summary>
         /// Here the integer value equals the number of seconds, 0 to 15, and that integer is what
         /// SetTimer receives.
         /// </summary>
         WaitTime_0_Secs=0,
        WaitTime_1_Secs,
        WaitTime_2_Secs,
        WaitTime_3_Secs,
        WaitTime_4_Secs,
        WaitTime_5_Secs,
        WaitTime_6_Secs,
        WaitTime_7_Secs,
        WaitTime_8_Secs,
        WaitTime_9_Secs,
        WaitTime_10_Secs,
        WaitTime_11_Secs,
        WaitTime_12_Secs,
        WaitTime_13_Secs,
        WaitTime_14_Secs,
        WaitTime_15_Secs
      }
        /// <summary>
        /// Enumerator for the RRC Timer Types 
        /// </summary>
      public enum RRC_Timer_Enum
      {
          T323_TIMER,
          RRC_CON_REJ_WAIT_TIME
      }
        private T_323_Values m_T323Value;
        private RRC_CON_REJ_WAIT_TIME m_WaitTime;
        /// <summary>
        /// Separate flags let Commit send only the timer that changed.
        /// </summary>
        private Boolean m_T323Timer_IsDirty;
        private Boolean m_WaitTime_IsDirty;
        /// <summary>
        /// The reference of the DLS Cell
        /// </summary>
        [NonSerialized]
        internal Cell CellRef = null;
        /// <summary>
        /// The 323 timer type
        /// Unit - Seconds
        /// </summary>
        [Element(3)]
        public T_323_Values T_323
       {
           get
           {
               return m_T323Value;
           }
           set
           {
               m_T323Value = value;
               this.m_T323Timer_IsDirty = true;
           }
       }
        /// <summary>
        /// RRC Connection Reject WaitTime
        /// Unit - Seconds 
        /// </summary>
        [Element(2)]
        public RRC_CON_REJ_WAIT_TIME RRC_Connection_Reject_WaitTime
        { 
           get
           {
               return m_WaitTime;
           }
           set
           {
                  m_WaitTime = value;
                this.m_WaitTime_IsDirty = true;
           }
        }
        /// <summary>
        /// Instantiates a new ConfigureRRCTimer instance
        /// </summary>
        public ConfigureRRCTimer(Cell instance)
        {
                CellRef = instance;
                 InitializeVars();
              
        }
        /// <summary>
        /// Reset the Variables to the default value
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_WaitTime = RRC_CON_REJ_WAIT_TIME.WaitTime_15_Secs;
            this.m_T323Value = T_323_Values.T323_Disable;
            // Marks both timers dirty so the first Commit writes these defaults.
            SetDirtyBits(true);

        }
        /// <summary>
        /// Sets the dirty bit
        /// </summary>
        /// <param name="DirtyBitState">to be set</param>
       internal void SetDirtyBits(Boolean DirtyBitState)
        {
           this.m_WaitTime_IsDirty = DirtyBitState;
           this.m_T323Timer_IsDirty = DirtyBitState;
        }
          
       /// <summary>
       /// Commit the settings
       /// </summary>
       /// <returns>DLSResultEnum</returns>
       public override DLSResultEnum Commit()
      {
          // The indices are fetched outside the try block, so a failure here reaches the caller
          // without being wrapped.
          Int32 iCellIndex = CellRef.GetAACellIndex();
          Int32 iNodeBIndex = CellRef.GetAANodeBIndex();
         
          try
          {
              AAHSWrapper objAAHS = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
              AirAccessHSRNCAPI RNCObj = (AirAccessHSRNCAPI)objAAHS.RNC;
             

              if(this.m_WaitTime_IsDirty)
              {
                  DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NodeB[" + 
                                         iNodeBIndex.ToString() +
                                         "].Cell[" + 
                                         iCellIndex.ToString() +
                                         "].SetTimer", 
                                         AAHS_RRC_TIMER_ENUM.AAHS_UMTS_RRC_CON_REJ_WAIT_TIME, 
                                         m_WaitTime.ToString());
                  // The enum is cast to Int32; with the default WaitTime_15_Secs the instrument
                  // receives 15.
                  RNCObj.NodeB[(Object)iNodeBIndex].Cell[(Object)iCellIndex].SetTimer(AAHS_RRC_TIMER_ENUM.AAHS_UMTS_RRC_CON_REJ_WAIT_TIME, (Int32)m_WaitTime);
                  // Cleared as soon as this call succeeds, so if the T323 call below throws, the
                  // next Commit skips the wait time and resends only T323.
                  this.m_WaitTime_IsDirty=false;

              }

              if (this.m_T323Timer_IsDirty)
              {
                  
                  DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NodeB[" +
                                                        iNodeBIndex.ToString() +
                                                        "].Cell[" +
                                                        iCellIndex.ToString() +
                                                        "].SetTimer",
                                                        AAHS_RRC_TIMER_ENUM.AAHS_UMTS_323_TIMER, 
                                                        m_T323Value);
                  RNCObj.NodeB[(Object)iNodeBIndex].Cell[(Object)iCellIndex].SetTimer(AAHS_RRC_TIMER_ENUM.AAHS_UMTS_323_TIMER, (Int32)m_T323Value);
                  this.m_T323Timer_IsDirty = false;
              }
             
              
              // Also returns success when neither flag was set, without any SetTimer call.
              return DLSResultEnum.DLS_SUCCESS;
          }
          catch (Exception ex)
          {
              // The new exception carries the original message text appended to its own, not the
              // original exception object.
              throw new Exception("Error occurred during UMTS.Cell.SetTimer()" + ex.Message);
          }
      }

      /// <summary>
      /// Commits the Settings with RRC Timer values
      /// </summary>
      /// <param name="T_323_Value">T_323_Values</param>
      /// <param name="WaitTimeValue">RRC_CON_REJ_WAIT_TIME</param>
      /// <returns>DLSResultEnum</returns>
       public DLSResultEnum Commit(T_323_Values T_323_Value,RRC_CON_REJ_WAIT_TIME WaitTimeValue)
       {
           // Assigning through the properties marks both timers dirty even when the values are
           // unchanged, so both are always sent.
           this.T_323 = T_323_Value;
           this.RRC_Connection_Reject_WaitTime = WaitTimeValue;
           return Commit();
       }

    }
}
