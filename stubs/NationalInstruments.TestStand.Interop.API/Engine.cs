// Stand-in for the TestStand engine of NationalInstruments.TestStand.Interop.API: the station
// globals the licence check reads its feature passwords from. These station globals hold no
// variables, so looking one up fails as TestStand does for an unknown name.
using System;

namespace NationalInstruments.TestStand.Interop.API
{
    public interface Engine
    {
        PropertyObject Globals { get; }
    }

    public class EngineClass : Engine
    {
        private PropertyObject m_Globals = new PropertyObjectClass();

        public PropertyObject Globals
        {
            get { return m_Globals; }
        }
    }

    public interface PropertyObject
    {
        PropertyObject GetPropertyObject(string lookupString, int options);
        string GetValStringByOffset(int arrayOffset, int options);
    }

    /// <summary>
    /// A property object with no sub-properties and no array elements.
    /// </summary>
    public class PropertyObjectClass : PropertyObject
    {
        public PropertyObject GetPropertyObject(string lookupString, int options)
        {
            throw new ArgumentException("Unknown variable or property name '" + lookupString + "'.");
        }

        public string GetValStringByOffset(int arrayOffset, int options)
        {
            throw new IndexOutOfRangeException("Array index " + arrayOffset + " is out of range.");
        }
    }
}
