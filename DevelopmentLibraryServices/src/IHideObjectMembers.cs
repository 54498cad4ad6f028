/*
 * Implementers write no code for these members, because every class already has public GetType,
 * GetHashCode, ToString and Equals from System.Object, and those satisfy this interface.
 */
using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// Hides the System.Object members from IntelliSense
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IHideObjectMembers
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        Type GetType();

        [EditorBrowsable(EditorBrowsableState.Never)]
        int GetHashCode();

        [EditorBrowsable(EditorBrowsableState.Never)]
        string ToString();

        [EditorBrowsable(EditorBrowsableState.Never)]
        bool Equals(object obj);
    }
}
