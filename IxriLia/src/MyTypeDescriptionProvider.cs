/*
 * Wraps the reflection-based descriptor of each requested type. Every property list it returns
 * holds the type's own properties plus one DataPropertyDescriptor per property of T. Each of these
 * reads and writes through the first property whose type is exactly T.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace IxriLia
{
    /// <summary>
    /// Adds to the described type the properties of its T-typed member (Settings_item.Data, a
    /// GUIData) under the names "Data_" + property name, so grids and bindings over a list of
    /// items can bind "Data_DGLastPrice" and the like. When the member is null (placeholder rows)
    /// these properties read as null and ignore writes.
    /// </summary>
    public class MyTypeDescriptionProvider<T> : TypeDescriptionProvider
    {
        /// <summary>
        /// The parent is the provider registered for object, so base calls reach the default
        /// reflection descriptor rather than this provider again.
        /// </summary>
        public MyTypeDescriptionProvider() : base(TypeDescriptor.GetProvider(typeof(object)))
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // Nothing is cached: each request builds a new descriptor, and each GetProperties call
            // rebuilds the collection.
            return new DataTypeDescriptor(base.GetTypeDescriptor(objectType, instance));
        }

        private class DataTypeDescriptor : CustomTypeDescriptor
        {
            public DataTypeDescriptor(ICustomTypeDescriptor parent) : base(parent)
            {
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return AddDataProperties(base.GetProperties());
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return AddDataProperties(base.GetProperties(attributes));
            }

            private static PropertyDescriptorCollection AddDataProperties(PropertyDescriptorCollection own)
            {
                var members = own.Cast<PropertyDescriptor>().ToList();
                // Only the first property whose declared type equals T exactly is expanded.
                // Properties of a derived type do not match.
                var data = members.FirstOrDefault(a => a.PropertyType == typeof(T));
                if (data != null)
                {
                    // Inner properties come from typeof(T), not from the runtime object, so
                    // properties that exist only on a subclass are not added.
                    foreach (PropertyDescriptor inner in TypeDescriptor.GetProperties(typeof(T)))
                    {
                        members.Add(new DataPropertyDescriptor(data, inner));
                    }
                }
                return new PropertyDescriptorCollection(members.ToArray(), true);
            }
        }

        private class DataPropertyDescriptor : PropertyDescriptor
        {
            private readonly PropertyDescriptor Data;
            private readonly PropertyDescriptor Inner;

            /// <summary>
            /// Example: the outer property Data and the inner DGLastPrice give the name
            /// Data_DGLastPrice. No attributes are copied from either property.
            /// </summary>
            public DataPropertyDescriptor(PropertyDescriptor data, PropertyDescriptor inner) : base(data.Name + "_" + inner.Name, null)
            {
                Data = data;
                Inner = inner;
            }

            /// <summary>
            /// The component is the outer item, so a binding passes the row object rather than the
            /// T value.
            /// </summary>
            public override Type ComponentType => Data.ComponentType;
            public override Type PropertyType => Inner.PropertyType;
            public override bool IsReadOnly => Inner.IsReadOnly;
            public override bool CanResetValue(object component) => false;
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) => false;

            public override object GetValue(object component)
            {
                object data = Data.GetValue(component);
                return data == null ? null : Inner.GetValue(data);
            }

            public override void SetValue(object component, object value)
            {
                object data = Data.GetValue(component);
                if (data != null)
                {
                    Inner.SetValue(data, value);
                    // The change event is raised for the outer component, and only when a write
                    // actually happened.
                    OnValueChanged(component, EventArgs.Empty);
                }
            }
        }
    }
}
