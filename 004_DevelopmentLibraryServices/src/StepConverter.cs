using System;
using System.ComponentModel;
using System.Reflection;

namespace DevelopmentLibraryServices
{
	/// <summary>
	/// Hides properties whose type implements IStep, or arrays of such, so nested steps do not show
	/// in a property grid.
	/// </summary>
	internal class StepConverter : TypeConverter
	{
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] filter)
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value, filter, true);
			Type t = properties.GetType();
			// The collection returned by TypeDescriptor is read-only; this private field is
			// cleared through reflection so it can be changed, and f is null if the field is
			// absent, which throws here.
			FieldInfo f = t.GetField("readOnly", BindingFlags.Instance | BindingFlags.NonPublic);
			f.SetValue(properties, false);

			foreach (PropertyDescriptor property in properties)
			{
				// Matches by interface name only, so any interface called IStep in any namespace
				// counts.
				if (property.PropertyType.GetInterface("IStep") != null ||
					(property.PropertyType.GetElementType() != null &&
					 property.PropertyType.GetElementType().GetInterface("IStep") != null))
				{
					BrowsableAttribute browsable = 
						(BrowsableAttribute) property.Attributes[typeof(BrowsableAttribute)];

					// Only properties that already carry a BrowsableAttribute are hidden; a
					// property with no such attribute stays visible.
					if (browsable != null)
					{
						Type attr = browsable.GetType();
						// This writes into the attribute instance the descriptor holds, which may
						// be shared with other members, so the change can reach beyond this one
						// property.
						FieldInfo vfield = attr.GetField("browsable", BindingFlags.Instance | BindingFlags.NonPublic);
						vfield.SetValue(browsable, false);
					}
				}
			}
			return properties;
		}
            
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
