/*
 * Pairs a property name with its order for sorting; CompareTo sorts by ascending order, then by
 * name.
 */
using System;

namespace AccessPointController
{
    public class PropertyOrderPair : IComparable
    {
        private int _order;
        private string _name;

        public string Name
        {
            get { return _name; }
        }

        public PropertyOrderPair(string name, int order)
        {
            _order = order;
            _name = name;
        }

        public int CompareTo(object obj)
        {
            // The cast assumes obj is a PropertyOrderPair, and other types throw. For example,
            // order 100 compared against 200 returns -1.
            int order = ((PropertyOrderPair)obj)._order;
            if (order == _order)
            {
                string name = ((PropertyOrderPair)obj)._name;
                return String.Compare(_name, name);
            }
            else if (order > _order)
            {
                return -1;
            }

            return 1;
        }
    }
}
