/*
 * Attaches an integer order to a property; PropertySorter sorts by it, lower values first.
 */
using System;

namespace AccessPointController
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        private int _order;

        public PropertyOrderAttribute(int order)
        {
            _order = order;
        }

        public int Order
        {
            get { return _order; }
        }
    }
}
