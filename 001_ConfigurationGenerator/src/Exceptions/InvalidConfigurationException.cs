/*
 * Exception for a configuration rule violation that can carry the offending XML element;
 * ConfigurationValidation raises it with the element attached.
 */
using System;
using System.Xml.Linq;

namespace Configuration.Generator.Exceptions
{
    public class InvalidConfigurationException : Exception
    {
        public XElement InvalidElement { get; set; }
        /// <summary>
        /// True only when an element was passed in or assigned afterwards.
        /// </summary>
        public bool HasInvalidElement => InvalidElement != null;
        public InvalidConfigurationException(string message) : base(message)
        {
        }

        public InvalidConfigurationException(string message, XElement element) : base(message)
        {
            InvalidElement = element;
        }
    }
}
