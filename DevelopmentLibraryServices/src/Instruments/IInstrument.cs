/*
 * Declares the connect, reset, call-processing and log operations that instruments implement, plus
 * the underlying instrument object, an Enabled switch and a read-only name, alongside a handler
 * delegate that takes a timestamp string.
 */
namespace DevelopmentLibraryServices.Instruments
{
    public delegate void C2KAAEvenSecondEventHandler(string TimeStamp);

    /// <summary>
    /// Common members of every instrument
    /// </summary>
    public interface IInstrument
    {
        void Connect();
        void Disconnect();
        void EnsureIdle();
        void Reset();
        void StartCallProcessing();
        void StopCallProcessing();
        void SaveInstrumentLogs(string ResultPath);
        void ClearInstrumentLogs();

        object InstrumentInstance
        {
            get;
        }

        bool Enabled
        {
            get;
            set;
        }

        string InstanceName
        {
            get;
        }
    }
}
