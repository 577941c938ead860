/*
 * XML-serialisable description of one extension: a numeric id, a name and a description.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.Services
{
	[XmlRoot]
	public class Extension
	{
		[XmlElement]
		public int Id { get; set; }
		
		[XmlElement]
		public string Name { get; set; }
		
		[XmlElement]
		public string Description { get; set; }
	}
}
