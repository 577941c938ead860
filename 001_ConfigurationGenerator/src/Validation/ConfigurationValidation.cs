/*
 * Checks a generated configuration document for regex validation on parameters that are not
 * strings.
 */
using Configuration.Generator.Exceptions;
using System.Xml.Linq;

namespace Configuration.Generator.Validation
{
    public class ConfigurationValidation : IConfigurationValidation
    {
        public void ValidateRegexByParameterType(XDocument baseDocCopy)
        {
            foreach (var element in baseDocCopy.Descendants())
            {
                var parameterType = (string)element.Attribute("ParameterType");
                var validateFunc = (string)element.Attribute("Validate");
                // Both attributes must be present; ParameterType is compared to "string" and
                // Validate is searched for "regex", each ignoring case. For example,
                // ParameterType="Int" with Validate="RegexMatch" throws, while a String parameter
                // or an element without Validate passes, and the first offending element stops the
                // scan.
                if (parameterType != null
                 && !parameterType.ToLowerInvariant().Equals("string") 
                 && validateFunc != null
                 && validateFunc.ToLowerInvariant().Contains("regex"))
                {
                    throw new InvalidConfigurationException("Regex validation can be used only on parameters of String type.", element);
                }
            }
        }
    }
}
