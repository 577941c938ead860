/*
 * Contract for checking a generated configuration document before it is returned.
 */
using System.Xml.Linq;

namespace Configuration.Generator.Validation
{
    public interface IConfigurationValidation
    {
        void ValidateRegexByParameterType(XDocument baseDocCopy);
    }
}
