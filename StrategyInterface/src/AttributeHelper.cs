using System;
using System.Reflection;

namespace StrategyInterface
{
    public static class AttributeHelper
    {
        /// <summary>
        /// Attribute of type T on the enum member of the value, or null when the member has none.
        /// </summary>
        public static T GetEnumValueAttribute<T>(Enum value) where T : Attribute
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<T>(false);
        }
    }
}
