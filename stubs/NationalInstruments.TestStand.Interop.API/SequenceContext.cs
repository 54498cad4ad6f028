// Stand-in for NationalInstruments.TestStand.Interop.API (NI TestStand's COM interop): the
// sequence context TestStand hands a code module; DLSUtilities and DLSMain only keep it.
namespace NationalInstruments.TestStand.Interop.API
{
    public interface SequenceContext
    {
    }
}
