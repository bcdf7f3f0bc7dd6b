// Stand-in for EnsCommon.LocalizableDescriptionAttribute of the maker's shared library (not shipped):
// a DescriptionAttribute whose text is the named string property of a resource class
// (a Designer-generated Localization class), read when Description is asked for.
using System;
using System.ComponentModel;
using System.Reflection;

namespace EnsCommon
{
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _resourceKey;
        private readonly Type _resourceType;

        public LocalizableDescriptionAttribute(string resourceKey, Type resourceType)
        {
            _resourceKey = resourceKey;
            _resourceType = resourceType;
        }

        /// <summary>
        /// The text of the key in the resource class; the key itself when the class has no such string.
        /// </summary>
        public override string Description
        {
            get
            {
                var property = _resourceType?.GetProperty(_resourceKey,
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                return property?.GetValue(null, null) as string ?? _resourceKey;
            }
        }
    }
}
