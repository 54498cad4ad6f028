/*
 * A read-only keyed lookup with a count and a non-generic enumerator; DispId(0) makes the indexer
 * the COM default member.
 */
using System.Collections.Generic;

namespace DevelopmentLibraryServices.Platforms
{
    public interface IDictionary<K, T>
    {
        [System.Runtime.InteropServices.DispId(0)]
        T this[K index] { get; }
        int Count { get; }
        System.Collections.IEnumerator GetEnumerator();
    }
}
