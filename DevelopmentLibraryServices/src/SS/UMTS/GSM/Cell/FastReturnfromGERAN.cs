/*
 * Holds the LTE neighbour-cell settings used for returning from a GSM cell to LTE and, on Commit,
 * packs them into a 16-byte buffer that it passes to AddEutranCellParaGeran on the network
 * emulator's BSC for this cell's BTS. Every property setter raises one shared dirty flag, and
 * Commit sends only while that flag is set, so a Commit with nothing changed does nothing and
 * still reports success. The four-argument Commit assigns through the properties and then calls
 * the plain Commit, so it always sends. ConfigureFastReturnfromGERAN is the COM-visible, browsable
 * subclass; this base class is hidden from editors.
 */
using System;
using System.Runtime.InteropServices;

using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
   [Serializable]
   [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
   [System.ComponentModel.Browsable(false)]

   public class FastReturnfromGERAN : BaseConfigurationStep
   {
      private UInt32 m_EutranPhysicalCellId = 0;
      private UInt32 m_EutranEarfcn = 38500;
      private UInt32 m_EnableFastReturn = 0;
      private UInt32 m_MeasurementBandwidth = 3;

      /// <summary>
      /// One flag covers all four settings, so changing any one of them makes Commit resend the
      /// whole buffer.
      /// </summary>
      private Boolean m_FastReturnfromGERAN_IsDirty;

      // AddEutranCellParaGeran
       /// <summary>
       /// The Bandwidth in MHz that should be used when measuring the power of the cell
       /// </summary>
      public UInt32 MeasurementBandwidth
      {
             get
             {
                    return m_MeasurementBandwidth;
             }
             set
             {
                    m_MeasurementBandwidth = value;
                    m_FastReturnfromGERAN_IsDirty = true;
             }
      }
      /// <summary>
      /// Enable/disable Fast Return from GERAN to LTE
      /// </summary>
      public UInt32 EnableFastReturn
      {
         get
         {
            return m_EnableFastReturn;
         }
         set
         {
            m_EnableFastReturn = value;
            m_FastReturnfromGERAN_IsDirty = true;
         }
      }

      /// <summary>
      /// The physical cell id of the LTE cell
      /// </summary>
      public UInt32 EutranPhysicalCellId
      {
         get
         {
            return m_EutranPhysicalCellId;
         }
         set
         {
            m_EutranPhysicalCellId = value;
            m_FastReturnfromGERAN_IsDirty = true;
         }
      }

      /// <summary>
      /// The downlink earfcn of the LTE cell
      /// </summary>
      public UInt32 EutranEarfcn
      {
         get
         {
            return m_EutranEarfcn;
         }
         set
         {
            m_EutranEarfcn = value;
            m_FastReturnfromGERAN_IsDirty = true;
         }
      }

      /// <summary>
      /// The reference of the DLS Base transceiver station
      /// </summary>
      [NonSerialized]
      internal Cell BTSRef = null;
        ///<summary>
        /// Instantiates a new FastReturnfromGERAN instance
        /// </summary>
        public FastReturnfromGERAN(Cell instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

      /// <summary>
      /// Assigns the fields directly instead of through the properties, so the dirty flag stays
      /// false and a new object sends nothing until a property is set.
      /// </summary>
      protected override void InitializeVars()
      {
         m_FastReturnfromGERAN_IsDirty = false;

         this.m_EutranPhysicalCellId = 0;
         this.m_EutranEarfcn = 38500;
         this.m_EnableFastReturn = 0;
         this.m_MeasurementBandwidth = 3;
      }    
      public override DLSResultEnum Commit()
      {
            DLSResultEnum iResult = DLSResultEnum.DLS_ERROR;
            if (m_FastReturnfromGERAN_IsDirty)
            {
                // The flag is cleared before the instrument calls, so if the handle lookup or
                // AddEutranCellParaGeran throws, a later Commit with no new changes does not
                // retry.
                m_FastReturnfromGERAN_IsDirty = false;

                AAHSWrapper objAAHS = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                GERANNEBSC objGERANNE = (GERANNEBSC)objAAHS.GERANNEBSC;

                DLSMain.InstrumentAPITrace("AAHS.GERANNE.BSC.BTS["+(BTSRef.BTSIndex + 1).ToString()+"].AddEutranCellParaGeran:", m_EutranPhysicalCellId, m_EutranEarfcn, m_EnableFastReturn, m_MeasurementBandwidth);
                // Buffer layout is four 4-byte little-endian slots holding cell id, EARFCN,
                // bandwidth and enable flag in that order. The byte casts keep only the low 16
                // bits of the cell id and the low byte of bandwidth and enable; higher bits are
                // dropped.
                byte[] iData = new byte[16];
                iData[0] = (byte)(m_EutranPhysicalCellId & 0x000000FF);
    iData[1] = (byte)(m_EutranPhysicalCellId >> 8);
                iData[2] = 0;
                iData[3] = 0;
                // Example: the default EARFCN 38500 is 0x9664, giving bytes 0x64, 0x96, 0x00, 0x00
                // at offsets 4 to 7.
                iData[4] = (byte)(m_EutranEarfcn & 0x000000FF);
                iData[5] = (byte)(m_EutranEarfcn >> 8);
                iData[6] = (byte)(m_EutranEarfcn >> 16);
                iData[7] = (byte)(m_EutranEarfcn >> 24);
                iData[8] = (byte)m_MeasurementBandwidth; iData[9] = 0; iData[10] = 0; iData[11] = 0;
                iData[12] = (byte)m_EnableFastReturn; iData[13] = 0; iData[14] = 0; iData[15] = 0;

                // The BTS collection is addressed with BTSIndex + 1, the same index shown in the
                // trace text above.
                objGERANNE.BTS[BTSRef.BTSIndex + 1].AddEutranCellParaGeran(iData);
            }
            // Success is returned both after a send and when nothing was dirty.
            iResult = DLSResultEnum.DLS_SUCCESS;

		    return iResult;
        }
        /// <summary>
        /// Commit the given fast return settings
        /// </summary>
        /// <param name="iEutranPhysicalCellId">Eutran Physical Cell Id value</param>
        /// <param name="iEutranEarfcn">EutranEarfcn</param>
        /// <param name="iEnableFastReturn">enable</param>
        /// <param name="iMeasurementBandwidth">measurement bandwidth</param>
        /// <returns></returns>
        public DLSResultEnum Commit(UInt32 iEutranPhysicalCellId, UInt32 iEutranEarfcn, UInt32 iEnableFastReturn, UInt32 iMeasurementBandwidth)
        {
            // Each assignment goes through a property setter, which sets the dirty flag even when
            // the value is unchanged, so the following Commit always sends.
            EutranPhysicalCellId = iEutranPhysicalCellId;
            EutranEarfcn = iEutranEarfcn;
            EnableFastReturn = iEnableFastReturn;
            MeasurementBandwidth = iMeasurementBandwidth;

            return this.Commit();
        }
    }

    /// <summary>
    /// Configure FastReturnfromGERAN
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    public class ConfigureFastReturnfromGERAN : FastReturnfromGERAN
    {
        /// <summary>
        /// Instantiates a new ConfigureFastReturnfromGERAN instance
        /// </summary>
        public ConfigureFastReturnfromGERAN(Cell instance) :
            base(instance)
        {
            BTSRef = instance;
        }
    }


}
