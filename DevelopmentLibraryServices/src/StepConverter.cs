/*
 * Type converter that returns an object's properties with nested step properties hidden from
 * property browsers. A property is treated as a step when its type, or the element type of an
 * array, has an interface named IStep; only that property gets a new non-browsable descriptor, and
 * all others are passed through unchanged.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace DevelopmentLibraryServices
{
	internal class StepConverter : TypeConverter
	{
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] filter)
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value, filter, true);
			// Every input property yields exactly one entry, so the array never has empty slots.
			PropertyDescriptor[] result = new PropertyDescriptor[properties.Count];
			int i = 0;

			foreach (PropertyDescriptor property in properties)
			{
				// GetInterface matches by name, so any interface called IStep qualifies, whatever
				// its namespace.
				if (property.PropertyType.GetInterface("IStep") != null ||
					(property.PropertyType.GetElementType() != null &&
					 property.PropertyType.GetElementType().GetInterface("IStep") != null))
				{
					// The nested step gets its own descriptor marked not browsable; the attribute
					// instances other properties share are left as they are.
					result[i++] = TypeDescriptor.CreateProperty(property.ComponentType, property, BrowsableAttribute.No);
				}
				else
				{
					result[i++] = property;
				}
			}
			properties = new PropertyDescriptorCollection(result);
			return properties;
		}
            
		/// <summary>
		/// Reports support so property grids call GetProperties above.
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
