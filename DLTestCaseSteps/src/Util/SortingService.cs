using System;
using System.Collections.Generic;

namespace DLTestCaseSteps.Util
{
    /// <summary>
    /// Process-wide sorting helper reached through Service.
    /// </summary>
    public sealed class SortingService
    {
        private SortingService()
        {
        }

        public static SortingService Service
        {
            get { return SingletonProvider<SortingService>.Instance; }
        }

        /// <summary>
        /// Sorts the list in place, ascending; equal items keep their order.
        /// </summary>
        public void BubbleSort<T>(List<T> list) where T : IComparable<T>
        {
            for (int end = list.Count - 1; end > 0; end--)
            {
                bool swapped = false;
                for (int i = 0; i < end; i++)
                {
                    if (list[i].CompareTo(list[i + 1]) > 0)
                    {
                        T temp = list[i];
                        list[i] = list[i + 1];
                        list[i + 1] = temp;
                        swapped = true;
                    }
                }
                if (!swapped) break;
            }
        }
    }
}
