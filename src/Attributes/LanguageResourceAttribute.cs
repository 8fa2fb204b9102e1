using System;

namespace core.attributes.Resources
    {
    /// <summary>
    /// Marks an enum member with the name of the language resource that holds its display text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LanguageResourceAttribute : Attribute
        {
        public String ResourceName { get; }

        public LanguageResourceAttribute(String resourceName)
            {
            ResourceName = resourceName;
            }
        }
    }
