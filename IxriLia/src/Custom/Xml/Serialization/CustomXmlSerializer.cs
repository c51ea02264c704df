/*
 * Deserializes XML like XmlSerializer, then checks the result against the data-annotation
 * validation attributes on its public properties. Each invalid value is replaced with the value a
 * freshly constructed instance of the same type holds. Every Deserialize overload delegates to the
 * base class and passes its result to OnDeserialized. For a collection, each element gets that
 * treatment; otherwise the single result does. After validation, IXmlDeserializationCallback
 * implementers are notified, so the callback sees the repaired values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Custom.Xml.Serialization
{
    public class CustomXmlSerializer : XmlSerializer
    {
        protected CustomXmlSerializer() : base()
        {
        }

        public CustomXmlSerializer(XmlTypeMapping xmlTypeMapping) : base(xmlTypeMapping)
        {
        }

        public CustomXmlSerializer(Type type) : base(type)
        {
        }

        public CustomXmlSerializer(Type type, XmlRootAttribute root) : base(type, root)
        {
        }

        public CustomXmlSerializer(Type type, Type[] extraTypes) : base(type, extraTypes)
        {
        }

        public CustomXmlSerializer(Type type, XmlAttributeOverrides overrides) : base(type, overrides)
        {
        }

        public CustomXmlSerializer(Type type, string defaultNamespace) : base(type, defaultNamespace)
        {
        }

        public CustomXmlSerializer(Type type, XmlAttributeOverrides overrides, Type[] extraTypes, XmlRootAttribute root, string defaultNamespace) : base(type, overrides, extraTypes, root, defaultNamespace)
        {
        }

        /// <summary>
        /// Results that come back through the protected reader-based path get the same
        /// post-processing as the public overloads below.
        /// </summary>
        protected override object Deserialize(XmlSerializationReader reader)
        {
            var r = base.Deserialize(reader);
            OnDeserialized(r);
            return r;
        }

        /// <summary>
        /// These overloads hide the base methods rather than override them, so the post-processing
        /// runs only when the variable's static type is CustomXmlSerializer; a call through an
        /// XmlSerializer-typed reference reaches the base method directly.
        /// </summary>
        public new object Deserialize(Stream stream)
        {
            var r = base.Deserialize(stream);
            OnDeserialized(r);
            return r;
        }

        public new object Deserialize(TextReader reader)
        {
            var r = base.Deserialize(reader);
            OnDeserialized(r);
            return r;
        }

        public new object Deserialize(XmlReader reader)
        {
            var r = base.Deserialize(reader);
            OnDeserialized(r);
            return r;
        }

        public new object Deserialize(System.Xml.XmlReader xmlReader, XmlDeserializationEvents events)
        {
            var r = base.Deserialize(xmlReader, events);
            OnDeserialized(r);
            return r;
        }

        public new object Deserialize(XmlReader xmlReader, string encodingStyle)
        {
            var r = base.Deserialize(xmlReader, encodingStyle);
            OnDeserialized(r);
            return r;
        }

        public new object Deserialize(System.Xml.XmlReader xmlReader, string encodingStyle, XmlDeserializationEvents events)
        {
            var r = base.Deserialize(xmlReader, encodingStyle, events);
            OnDeserialized(r);
            return r;
        }

        private void OnDeserialized(object result)
        {
            // Collections are handled one level deep: each element is validated and notified, but
            // the collection object itself is neither, and nested collections are not descended
            // into.
            if (result is System.Collections.IEnumerable)
            {
                foreach (var item in (System.Collections.IEnumerable)result)
                {
                    // Validation runs before the callback so the callback observes
                    // already-corrected property values.
                    Validate(item);

                    if (item is IXmlDeserializationCallback)
                    {
                        (item as IXmlDeserializationCallback).OnXmlDeserialized();
                    }
                }
            }
            else
            {
                Validate(result);

                if (result is IXmlDeserializationCallback)
                {
                    (result as IXmlDeserializationCallback).OnXmlDeserialized();
                }
            }
        }

        private void Validate(object o)
        {
            // A null result or null element is skipped here, and the following type check is also
            // false for null, so nothing happens for it.
            if (o == null)
            {
                return;
            }

            var c = o.GetType();
            var p = c.GetProperties();

            var va = typeof(ValidationAttribute);
            // Built only when a property must be reset. This requires the runtime type to have a
            // public parameterless constructor, otherwise it throws. At most one instance is built per validated object.
            object baseObj = null;

            foreach (var propertyInfo in p)
            {
                // Passing true also collects validation attributes declared on inherited members.
                var attributes = propertyInfo.GetCustomAttributes(va, true);
                foreach (var attribute in attributes)
                {
                    // For example, a property marked [Range(1, 10)] that holds 42 fails here and
                    // is reset to whatever a new instance holds, such as 0 if its constructor
                    // leaves it unset.
                    var v = (attribute as ValidationAttribute).IsValid(propertyInfo.GetValue(o, BindingFlags.GetProperty, null, null, null));
                    if (!v)
                    {
                        // Invalid values on read-only properties are left unchanged and no error
                        // is raised.
                        if (propertyInfo.CanWrite)
                        {
                            if (baseObj == null)
                            {
                                baseObj = Activator.CreateInstance(c);
                            }
                            // If several attributes fail on one property, each failure writes the
                            // same default again.
                            var value = propertyInfo.GetValue(baseObj, BindingFlags.GetProperty, null, null, null);
                            propertyInfo.SetValue(o, value, null);
                        }
                    }
                }
            }
        }
    }
}
