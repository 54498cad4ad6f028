using System;
using System.Collections;
using System.Collections.Generic;

namespace DevelopmentLibraryServices.Platforms {

    /// <summary>
    /// Forward-only enumerator over an array. The position runs from -1 (before the first element)
    /// up to Length (past the end).
    /// </summary>
    public class Enumerator<T> : System.Collections.IEnumerator {

        T[] intArr;
        int Cursor;

        /// <summary>
        /// The array is kept by reference and not copied. A null array makes Current and MoveNext
        /// throw NullReferenceException.
        /// </summary>
        public Enumerator( T[] intarr )
        {
            intArr = intarr;
            Cursor = -1;
        }


        public object Current
        {
            get
            {
                // Throws before the first MoveNext and after MoveNext has returned false.
                // Examples: an empty array or Cursor == Length.
                if(Cursor < 0 || Cursor == intArr.Length) throw new System.InvalidOperationException();

                return intArr[Cursor];
            }
        }

        public bool MoveNext()
        {

            // The cursor stops at Length, so repeated calls after the end keep returning false
            // without overflowing. For an empty array, the first call returns false.
            if(Cursor < intArr.Length) Cursor++;
            return !(Cursor == intArr.Length);
        }

        public void Reset()
        {

            // Resets to the before-first state, so Current throws again until MoveNext is called.
            Cursor = -1;
        }
    }
}
