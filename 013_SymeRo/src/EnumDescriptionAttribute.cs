/*
 * An attribute attaches a description string to enum members. GetEnumDescription finds the member
 * field by the value's name through reflection and returns the text of its attribute.
 */
using System;
using System.Reflection;

namespace SymeRo
{
    class EnumDescriptionAttribute : Attribute
    {
        private string _EnumDescription;

        public EnumDescriptionAttribute(string _EnumDescription)
        {
            this._EnumDescription = _EnumDescription;
        }

        public string EnumDescription
        {
            get
            {
                return this._EnumDescription;
            }
            set
            {
                this._EnumDescription = value;
            }
        }

        public static string GetEnumDescription(Enum _enum)
        {
            Type type = _enum.GetType();
            FieldInfo fieldInfo  = type.GetField(_enum.ToString());
            // A value with no named member, such as a cast integer, makes GetField return null, so
            // the method returns an empty string.
            if (fieldInfo == null)
            {
                return string.Empty;
            }
            else
            {
                object[] attributes = fieldInfo.GetCustomAttributes(typeof(EnumDescriptionAttribute), false);
                string label = string.Empty;
                // With no attribute the label stays empty. If several attributes were found, the
                // last one read would win.
                foreach (EnumDescriptionAttribute attribute in attributes)
                {
                    label = attribute.EnumDescription;
                }
                return label;
            }
        }
    }
}
