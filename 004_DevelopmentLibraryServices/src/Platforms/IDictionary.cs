using System.Collections.Generic;

namespace DevelopmentLibraryServices.Platforms
{
    /// <summary>
    /// Indexed by K and returning T; DispId(0) makes the indexer the default member for COM
    /// callers.
    /// </summary>
    public interface IDictionary<K, T>
    {
        [System.Runtime.InteropServices.DispId(0)]
        T this[K index] { get; }
        /// <summary>
        /// Count exposes a setter, so implementers decide what assigning it means.
        /// </summary>
        int Count { set; get; }
        System.Collections.IEnumerator GetEnumerator();
    }
}
