/*
 * Type converter that makes a property grid list an object's properties by their PropertyOrder
 * value and then by name.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace AccessPointController
{
    public class PropertySorter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
            ArrayList orderedProperties = new ArrayList();

            foreach (PropertyDescriptor propDesc in pdc)
            {
                Attribute attribute = propDesc.Attributes[typeof(PropertyOrderAttribute)];

                if (attribute != null)
                {
                    PropertyOrderAttribute poa = (PropertyOrderAttribute)attribute;
                    orderedProperties.Add(new PropertyOrderPair(propDesc.Name, poa.Order));
                }
                else
                {
                    // Properties without the attribute get order 0, so they sort ahead of every
                    // property with a positive order.
                    orderedProperties.Add(new PropertyOrderPair(propDesc.Name, 0));
                }
            }

            orderedProperties.Sort();
            ArrayList propertyNames = new ArrayList();

            foreach (PropertyOrderPair pop in orderedProperties)
            {
                propertyNames.Add(pop.Name);
            }

            // For example, Pathloss 100, PathlossLimit 200, ErrorDescription 200 and Error 300
            // come out as Pathloss, ErrorDescription, PathlossLimit, Error. The tie at 200 goes to
            // the name that compares first.
            return pdc.Sort((string[])propertyNames.ToArray(typeof(string)));
        }
    }
}
