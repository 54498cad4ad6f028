using System;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.UEUtils
{
    /// <summary>
    /// Puts the UE-side peripherals (data client, AT and ADB interfaces) in DLSMain's peripheral
    /// list when a UE utility step needs one that is not there yet.
    /// </summary>
    internal class UEUtilities
    {
        /// <summary>
        /// Adds the data client when missing and asks it to connect (it connects on first use).
        /// </summary>
        internal void InstantiateDCIfNeeded(DLSMain DLSRef)
        {
            CPeripherals peripherals = DLSRef.GetInstrumentHandle;
            if (peripherals[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT] == null)
                peripherals.AddDataClientToPeripheralInstrumentList();
            CDataClient dataClient = (CDataClient)peripherals[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
            if (dataClient != null && !dataClient.m_bIsConnectedAttempt)
                dataClient.Connect();
        }

        internal void InstantiateATIfNeeded(DLSMain DLSRef)
        {
            CPeripherals peripherals = (CPeripherals)DLSRef.GetInstrumentHandle;
            if (peripherals[DLSMain.SupportedInstruments.INSTRUMENT_AT_INTERFACE] == null)
                peripherals.AddATInterfaceToPeripheralInstrumentList();
        }

        internal void InstantiateADBIfNeeded(DLSMain DLSRef)
        {
            CPeripherals peripherals = (CPeripherals)DLSRef.GetInstrumentHandle;
            if (peripherals[DLSMain.SupportedInstruments.INSTRUMENT_ADB_INTERFACE] == null)
                peripherals.AddADBInterfaceToPeripheralInstrumentList();
        }
    }
}
