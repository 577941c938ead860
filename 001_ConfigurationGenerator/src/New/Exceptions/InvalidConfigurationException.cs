/*
 * Signals invalid configuration input. It can carry the XML element at fault, and
 * HasInvalidElement is true only when such an element was given.
 */
using System;
using System.Xml.Linq;

namespace Configuration.Generator.New.Exceptions
{
    public sealed class InvalidConfigurationException : Exception
    {
        public XElement InvalidElement { get; set; }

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
