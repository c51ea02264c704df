/*
 * Declares an interface with one parameterless method, OnXmlDeserialized, for implementers to
 * provide.
 */
namespace Custom.Xml.Serialization
{
    public interface IXmlDeserializationCallback
    {
        void OnXmlDeserialized();
    }
}
