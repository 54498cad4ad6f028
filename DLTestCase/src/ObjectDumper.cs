using System.Reflection;
using System.Text;

namespace DLTestCase
{
    /// <summary>
    /// Text of an object's public properties, one "name.property = value" line each.
    /// </summary>
    public static class ObjectDumper
    {
        public static string DumpObject(object o, string name)
        {
            if (o == null)
                return name + " = null";
            StringBuilder sb = new StringBuilder();
            // DeclaredOnly skips inherited properties; only those declared on the object's own
            // type are listed.
            foreach (PropertyInfo pi in o.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                // Indexers are skipped, since GetValue with no index arguments would throw for
                // them.
                if (!pi.CanRead || pi.GetIndexParameters().Length > 0)
                    continue;
                object val;
                // A getter that throws drops only its own line, not the whole dump.
                try { val = pi.GetValue(o, null); }
                catch { continue; }
                sb.AppendLine(name + "." + pi.Name + " = " + (val ?? "null"));
            }
            return sb.ToString();
        }
    }
}
