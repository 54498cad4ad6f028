/*
 * A read-only collection of instruments indexed by a DLSMain.SupportedInstruments value; DispId(0)
 * makes the indexer the COM default member.
 */
using System.Collections.Generic;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.Platforms
{
  public  interface IInstrumentCollection
    {
        [System.Runtime.InteropServices.DispId(0)]
        IInstrument this[DLSMain.SupportedInstruments index] { get; }
        int Count { get; }

        System.Collections.IEnumerator GetEnumerator();

    
    }
}
