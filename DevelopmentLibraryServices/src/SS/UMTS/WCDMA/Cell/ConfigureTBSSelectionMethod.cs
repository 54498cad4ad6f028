using System;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters;
using System.Runtime.InteropServices;
#region NameSpace Usings
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using AirAccessHSLib;
#endregion

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
   /// <summary>
   /// The class "ConfigureTBSSelectionMethod" allows users to configure the transport block size, method of 
   /// selection and MAC-ehs PDU size that the eAirAccess device advertises to the mobile during HS data transfer. 
   /// 
   /// The class allows users to select the parameters using which the eAA device advertises the transport block size(TBS). 
   /// The <see cref="ConfigureTBSSelectionMethod.TBS_SelectionMethod"/> can be used to set the parameters with which the TBS advertised to the mobile may be selected.
   /// The possible options for this parameter are Newly Reported CQI (CQI_MODE_AUTO) and Fixed CQI (CQI_MODE_FIXED). 
   /// </summary>
   /// In addition to the above function, the class used to set the different parameters to values 
   /// at which test needs to be performed. Location updation has to be performed to make the changes effective. One can 
   /// can perform this using <see cref="Cell.PerformLocationUpdate()">Cell.PerformLocationUpdate</see>.
   [ClassInterface(ClassInterfaceType.AutoDual), Serializable]
   public class ConfigureTBSSelectionMethod : BaseConfigurationStep
   {
      /// <summary>
      /// Provides an enumeration for the type of PDU size that an eAA device advertises to the mobile 
      /// during HS data transfer.
      /// </summary>
      public enum MACdPDUSizesEnum
      {
         /// <summary>
         /// Enumerated value that represents an PDU size of 336 bits. 
         /// </summary>
         MAChs_PDU_Size_336 = 336,
         /// <summary>
         /// Enumerated value that represents an PDU size of 656 bits. 
         /// </summary>
         MAChs_PDU_Size_656 = 656,
         /// <summary>
         /// Enumerated value that represents an PDU size of 1616 bits. 
         /// </summary>
         MAChs_PDU_Size_1616 = 1616,
         /// <summary>
         /// Enumerated value that represents a PDU size chosen from the active modulation. 
         /// </summary>
         MAChs_PDU_Size_Auto = 0,
      }

      /// <summary>
      /// Provides an enumeration of the methods by which a TBS size is advertised to 
      /// the mobile during HS data transfer.
      /// </summary>
      public enum MAChsTBSSelectionMethodEnum
      {
         /// <summary>
         /// Enumerated value that represents the process of advertising new CQI to the mobile during HS data transfer.
         /// </summary>
         MACHS_TBS_SELECTION_METHOD_REPORTED_CQI = 0,
         /// <summary>
         /// Enumerated value that represents the process of advertising a fixed CQI to the mobile during HS data transfer.
         /// </summary>
         MACHS_TBS_SELECTION_METHOD_FIXED_CQI = 1,
      }

      /// <summary>
      /// Internal superset of the public selection method; it adds a fixed-TBS mode, and Commit
      /// sends it to the same SetMAChsTBSSelectionMethodState call as the public value.
      /// </summary>
      internal enum TBSSelectionMethodEnum
      {
         MACHS_TBS_SELECTION_METHOD_REPORTED_CQI = 0,
         MACHS_TBS_SELECTION_METHOD_FIXED_CQI,
         MACHS_TBS_SELECTION_METHOD_FIXED_TBS
      };

      /// <summary>
      /// Commit accepts only the first two members for fixed-TBS parameters; 64QAM makes Commit
      /// throw.
      /// </summary>
      internal enum ModulationSchemeEnum
      {
         MACHS_MODULATION_SCHEME_QPSK = 0,
         MACHS_MODULATION_SCHEME_16QAM,
         MACHS_MODULATION_SCHEME_64QAM
      };
      
      /// <summary>
      /// The MACdPDUSize property never reads or writes this field, because it goes straight to the
      /// cell's PDU size processor.
      /// </summary>
      private MACdPDUSizesEnum
            m_MACdPDUSize;                   //holds the MACdPDUSize state 
      private MAChsTBSSelectionMethodEnum
            m_TBS_SelectionMethod;           //holds the TBSSelectionMethod state 
      /// <summary>
      /// This field has its own dirty flag, so it is pushed separately from m_TBS_SelectionMethod,
      /// and after it when both are dirty.
      /// </summary>
      private TBSSelectionMethodEnum
           m_FixedTBS_SelectionMethod;
      /// <summary>
      /// Dirty flags mark values changed since the last Commit; Commit sends only flagged values
      /// and then clears each flag.
      /// </summary>
      private bool m_TBS_SelectionMethod_IsDirty;
      private int m_CQI;         //Holds the value of the CQI to be used while advertising data to mobile during HS data transfer.
      private bool m_CQI_IsDirty;
      private int m_TBS;          
      private int m_NumHSPDSCHCodes;
      private ModulationSchemeEnum m_ModulationScheme;
      /// <summary>
      /// One flag covers TBS, code count and modulation, so changing any one of them resends all
      /// three together with m_MACdPDUSize_FixedTBS.
      /// </summary>
      private bool m_FixedTBS_IsDirty;
      private bool m_FixedTBSSelectionMethod_IsDirty;
      /// <summary>
      /// InitializeVars never sets this, so it stays at the enum default of zero, which is
      /// MAChs_PDU_Size_Auto, until assigned; Commit sends it as an int.
      /// </summary>
      internal MACdPDUSizesEnum m_MACdPDUSize_FixedTBS;
      
      /// <summary>
      /// The type of PDU size that an eHS device advertises to the mobile during an HS data transfer.
      /// </summary>
      /// The possible values for this parameter are 336, 656, 1616 & Auto 
      /// respectively. The values 336, 656 & 1616 represent the PDU in bits. 
      /// Setting this parameter to Auto mode means that the PDU size is 
      /// dependent on the modulation that is currently active. Hence as and when 
      /// the modulation changes the PDU size changes. When modulation is set to 
      /// QPSK, PDU size would be 336. If modulation is changed to 16 QAM then PDU size 
      /// automatically gets set to 656 and if modulation is set to 64 QAM(HS64 enabled), 
      /// the PDU size gets set to 1616. Hence the value of the actual PDU sizes
      /// is list above i.e. 336, 656 and 1616.
      public MACdPDUSizesEnum MACdPDUSize
      {
         // Setting this only stores the value in the processor; nothing reaches the instrument
         // until the processor is committed, which Commit(int) does.
         set
         {
            CellRef.WCDMARef.MAChsPDUSizeProcessorRef.MACdPDUSize = value;
         }
         get
         {
            return CellRef.WCDMARef.MAChsPDUSizeProcessorRef.MACdPDUSize;
         }
      }

      /// <summary>
      /// The method by which the a particular data rate (as represented by CQI) is advertised by 
      /// the eAA device to the mobile during an HS data transfer.
      /// </summary>
      /// <seealso cref="MAChsTBSSelectionMethodEnum"/>
      /// The possible values for this parameter are MACHS_TBS_SELECTION_METHOD_REPORTED_CQI and 
      /// MACHS_TBS_SELECTION_METHOD_FIXED_CQI. MACHS_TBS_SELECTION_METHOD_REPORTED_CQI specifies that new CQI
      /// is advertised to the mobile while MACHS_TBS_SELECTION_METHOD_FIXED_CQI specifies that a fixed CQI 
      /// is advertised to the mobile.
      public MAChsTBSSelectionMethodEnum TBS_SelectionMethod
      {
         // Staged only; Commit sends it to the NodeB.
         set
         {
            m_TBS_SelectionMethod = value;
            m_TBS_SelectionMethod_IsDirty = true;
         }
         get
         {
            return m_TBS_SelectionMethod;
         }
      }

      /// <summary>
      /// The value of CQI advertised by the eAA device to the mobile during an HS data transfer. 
      /// </summary>
      /// Based on the above parameter <see cref="ConfigureTBSSelectionMethod.TBS_SelectionMethod"/>,
      /// the eAA device advertises the TBS to the mobile. The possible values for this parameter 
      /// are in the range 1-30.
      public int CQI
      {
         set
         {
            // Range 1 to 30 inclusive. On rejection the message reports the previously stored CQI,
            // not the rejected value.
            if (value < 1 || value > 30)
               throw new DLSError(
                  String.Concat("Invalid CQI (Value should be in the range 1 - 30). Current value is ", m_CQI.ToString())
                  );
            m_CQI = value;
            m_CQI_IsDirty = true;
         }
         get
         {
            return m_CQI;
         }
      }

      internal int TBS
      {
         set
         {
            // Range 120 to 42192 bits inclusive; the message reports the stored value, not the
            // rejected one.
            if (value < 120 || value > 42192)
               throw new DLSError(
                  String.Concat("Invalid TBS (Value should be in the range 120 - 42192). Current value is ", m_TBS.ToString())
                  );
            m_TBS = value;
            m_FixedTBS_IsDirty = true;
         }
         get
         {
            return m_TBS;
         }
      }

      internal int NumHSPDSCHCodes
      {
         set
         {
            // Range 1 to 15 codes inclusive; the message reports the stored value, not the
            // rejected one.
            if (value < 1 || value > 15)
               throw new DLSError(
                  String.Concat("Invalid Number of HSPDSCH Codes (Value should be in the range 1 - 15). Current value is ", m_NumHSPDSCHCodes.ToString())
                  );
            m_NumHSPDSCHCodes = value;
            m_FixedTBS_IsDirty = true;
         }
         get
         {
            return m_NumHSPDSCHCodes;
         }
      }
      internal ModulationSchemeEnum ModulationScheme
      {
         set
         {
            // Not validated here; Commit rejects 64QAM when it sends the fixed-TBS parameters.
            m_ModulationScheme = value;
            m_FixedTBS_IsDirty = true;
         }
         get
         {
            return m_ModulationScheme;
         }
      }
      internal TBSSelectionMethodEnum FixedTBS_SelectionMethod
      {
         set
         {
            m_FixedTBS_SelectionMethod = value;
            m_FixedTBSSelectionMethod_IsDirty = true;
         }
         get
         {
            return m_FixedTBS_SelectionMethod;
         }
      }


      //NonSerialized is specified as member "CellRef" is manual assigned in the management code generated by gen3. 
      [NonSerialized]
      private Cell CellRef = null;


      /// <summary>
      /// The constructor for <c>ConfigureTBSSelectionMethod</c> class.
      /// </summary>
      public ConfigureTBSSelectionMethod(Cell instance)
      {
         CellRef = instance;
         InitializeVars();
      }

      /// <exclude />
      protected override void InitializeVars()
      {
         // Defaults are staged without setting any dirty flag, so a Commit straight after
         // construction sends nothing to the instrument.
         m_TBS_SelectionMethod = MAChsTBSSelectionMethodEnum.MACHS_TBS_SELECTION_METHOD_REPORTED_CQI;
         m_TBS_SelectionMethod_IsDirty = false;
         m_MACdPDUSize = MACdPDUSizesEnum.MAChs_PDU_Size_Auto;
         m_CQI = 15;
         m_CQI_IsDirty = false;
         m_TBS = 3202;
         m_NumHSPDSCHCodes = 5;
         m_ModulationScheme = ModulationSchemeEnum.MACHS_MODULATION_SCHEME_QPSK;
         m_FixedTBS_IsDirty = false;
         m_FixedTBSSelectionMethod_IsDirty = false;
      }

      /// <summary>
      /// Setting true forces the next Commit to resend every staged value; setting false makes it
      /// send none of them.
      /// </summary>
      internal void SetDirtyBits(bool DirtyBitState)
      {
         m_TBS_SelectionMethod_IsDirty = DirtyBitState;
         m_CQI_IsDirty = DirtyBitState;
         m_FixedTBS_IsDirty = DirtyBitState;
         m_FixedTBSSelectionMethod_IsDirty = DirtyBitState;
      }

      /// <summary>
      /// Invokes the Commit method of the <c>ConfigureTBSSelectionMethod</c> class.
      /// </summary>
      /// <remarks>
      /// The output of this method will decide the outcome of any test. Therefore care must 
      /// be taken to ensure that the method always returns the actual status of the operation.
      /// </remarks>
      /// <returns> 
      /// 	<para><c>DLS_SUCCESS</c> if the <c>Commit</c> succeeds.</para>
      /// 	<para><c>DLS_ERROR</c> if the <c>Commit</c> fails.</para>
      /// </returns>
      /// <example>
      /// 	<para>1. To use the <c>Commit</c> to ConfigureTBSSelectionMethod with a parameter value of "MACHS_TBS_SELECTION_METHOD_REPORTED_CQI" and verify the return
      /// status or operation results.</para>
      /// 	<code>
      /// 	<c>: Dim CNUMTSTBSMethod As DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.ConfigureTBSSelectionMethod</c>
      /// 	<c>: Dim result As DevelopmentLibraryServices.DLSResultEnum</c>
      /// 	<c>: CNUMTSTBSMethod = analyzerInstance.WCDMA.Cell.ConfigureTBSSelectionMethod</c>
      /// 	<c>: CNUMTSTBSMethod.TBS_SelectionMethod = _</c>
      /// 	<c>:   DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.ConfigureTBSSelectionMethod.MAChsTBSSelectionMethodEnum.MACHS_TBS_SELECTION_METHOD_REPORTED_CQI</c>
      /// 	<c>: result = CNUMTSTBSMethod.Commit</c>
      /// 	<c>: If(result = DevelopmentLibraryServices.DLSResultEnum.DLS_SUCCESS) Then</c>
      /// 	<c>: Else</c>
      /// 	<c>:   Debug.WriteError("***Test Failure***\nCommit(TBSSelectionMethod) failed.")</c>
      /// 	<c>: End If</c>
      /// 	</code>
      /// </example>
      public override DLSResultEnum Commit()
      {
         DLSResultEnum result = DLSResultEnum.DLS_ERROR;
         try
         {
            // The instrument handle and NodeB index are fetched again on every Commit, so a cell
            // whose NodeB index changes is still addressed correctly.
            AAHSWrapper Instance = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
            AirAccessHSLib.AirAccessHSRNCAPI RNCInstance =
                              (AirAccessHSLib.AirAccessHSRNCAPI)Instance.RNC;
            Int32 nodeBIndex = CellRef.GetAANodeBIndex();
            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "NodeBIndex is " + nodeBIndex);

            // Order matters. The public method goes first, then CQI, then the internal method,
            // which overwrites the same NodeB setting when both are dirty, and fixed-TBS
            // parameters come last.
            if (m_TBS_SelectionMethod_IsDirty)
            {
               DLSLogging.InstrumentTrace(
                       String.Concat("AAHS.CN.RNC[1].NodeB[", nodeBIndex.ToString(), "].SetMAChsTBSSelectionMethodState"),
                       m_TBS_SelectionMethod);
               RNCInstance.NodeB[nodeBIndex].SetMAChsTBSSelectionMethodState(m_TBS_SelectionMethod);
               // Each flag is cleared only after its call returns, so if a later step throws, the
               // values not yet sent stay dirty and are retried on the next Commit.
               m_TBS_SelectionMethod_IsDirty = false;
            }
            if (m_CQI_IsDirty)
            {
               DLSLogging.InstrumentTrace(
                      String.Concat("AAHS.CN.RNC[1].NodeB[", nodeBIndex.ToString(), "].SetMAChsFixedCQI"), m_CQI);
               RNCInstance.NodeB[nodeBIndex].SetMAChsFixedCQI(m_CQI);
               m_CQI_IsDirty = false;
            }
            if (m_FixedTBSSelectionMethod_IsDirty)
            {
               DLSLogging.InstrumentTrace(
                      String.Concat("AAHS.CN.RNC[1].NodeB[", nodeBIndex.ToString(), "].SetMAChsTBSSelectionMethodState"), m_FixedTBS_SelectionMethod);
               RNCInstance.NodeB[nodeBIndex].SetMAChsTBSSelectionMethodState(m_FixedTBS_SelectionMethod);
               m_FixedTBSSelectionMethod_IsDirty = false;
            }
            if (m_FixedTBS_IsDirty)
            {
               // Only QPSK and 16QAM reach the fixed-TBS call; any other modulation throws, leaves
               // m_FixedTBS_IsDirty set and fails the whole Commit.
               if (m_ModulationScheme == ModulationSchemeEnum.MACHS_MODULATION_SCHEME_QPSK || m_ModulationScheme == ModulationSchemeEnum.MACHS_MODULATION_SCHEME_16QAM)
               {
                  DLSLogging.InstrumentTrace(
                         String.Concat("<Deprecated API>: AAHS.CN.RNC[1].NodeB[", nodeBIndex.ToString(), "].SetMAChsFixedTBSParams"),
                         m_TBS, m_ModulationScheme, m_NumHSPDSCHCodes, m_MACdPDUSize_FixedTBS);
                  RNCInstance.NodeB[nodeBIndex].SetMAChsFixedTBSParams(
                       m_TBS, m_ModulationScheme, m_NumHSPDSCHCodes, (int)m_MACdPDUSize_FixedTBS);
               }
               else
               {
                  throw new DLSError("64 QAM is not supported by SetMAChsFixedTBSParams API.");
               }
               m_FixedTBS_IsDirty = false;
            }

            result = DLSResultEnum.DLS_SUCCESS;
         }
         catch (Exception e)
         {
            // Every failure is rethrown wrapped, so DLS_ERROR is never actually returned; callers
            // see an exception instead.
            throw new DLSError("Error in configuring MAChs Transport Block Size Selection parameters", e);
         }
         return result;
      }

      /// <summary>
      /// Commits the TBS selection method to eAA device. 
      /// </summary>
      /// Description of this API is the same as that provided in ConfigureTBSSelectionMethod.Commit(). 
      /// Please refer to the documentation of this API for the possible return
      /// values. 
      /// <remarks>
      /// The output of this method will decide the outcome of any test. Therefore care must 
      /// be taken to ensure that the method always returns the actual status of the operation.
      /// </remarks>
      /// <returns> 
      /// 	<para><c>DLS_SUCCESS</c> if the <c>Commit</c> succeeds.</para>
      /// 	<para><c>DLS_ERROR</c> if the <c>Commit</c> fails.</para>
      /// </returns>
      public DLSResultEnum Commit(MAChsTBSSelectionMethodEnum TBSSelectionMethod)
      {
         // Goes through the property so the dirty flag is set; the Commit that follows also
         // flushes anything else that is pending.
         TBS_SelectionMethod = TBSSelectionMethod;
         return Commit();
      }

      /// <summary>
      /// Commits the CQI to the eHS device. 
      /// </summary>
      /// Description of this API is the same as that provided in ConfigureTBSSelectionMethod.Commit(). 
      /// Please refer to the documentation of this API for the possible return
      /// values. 
      /// <remarks>
      /// The output of this method will decide the outcome of any test. Therefore care must 
      /// be taken to ensure that the method always returns the actual status of the operation.
      /// </remarks>
      /// <returns> 
      /// 	<para><c>DLS_SUCCESS</c> if the <c>Commit</c> succeeds.</para>
      /// 	<para><c>DLS_ERROR</c> if the <c>Commit</c> fails.</para>
      /// </returns>
      public DLSResultEnum CQICommit(int CQI)
      {
         // The property validates the value, so an out-of-range CQI throws before anything is
         // sent.
         this.CQI = CQI;
         return Commit();
      }

      /// <summary>
      /// Commits (writes) the PDU Size of HS data to be advertised by 
      /// an eHS device.
      /// </summary>
      /// <see cref="ConfigureTBSSelectionMethod.MACdPDUSize">For more information, refer to MACdPDUSize</see>.
      /// Description of this API is the same as that provided in ConfigureTBSSelectionMethod.Commit(). 
      /// Please refer to the documentation of this API for the possible return
      /// values. 
      /// <remarks>
      /// The output of this method will decide the outcome of any test. Therefore care must 
      /// be taken to ensure that the method always returns the actual status of the operation.
      /// </remarks>
      /// <returns> 
      /// 	<para><c>DLS_SUCCESS</c> if the <c>Commit</c> succeeds.</para>
      /// 	<para><c>DLS_ERROR</c> if the <c>Commit</c> fails.</para>
      /// </returns>
      public DLSResultEnum Commit(int MACdPDUSize)
      {
         DLSResultEnum result = DLSResultEnum.DLS_ERROR;
         try
         {
            // The int cast is not checked, so a value outside 336, 656, 1616 and 0 still reaches
            // the processor as an undefined enum value.
            this.MACdPDUSize = (MACdPDUSizesEnum)MACdPDUSize;
            CellRef.WCDMARef.MAChsPDUSizeProcessorRef.Commit();
            result = DLSResultEnum.DLS_SUCCESS;
         }
         catch (Exception e)
         {
            throw new DLSError("Error occurred while commiting the MAChs PDU Size ", e);
         }
         return result;
      }

   }
}
