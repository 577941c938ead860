/*
 * Holds a named list of UI controls read from XML; each instance also gets a process-wide Id that
 * stays distinct across threads.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
	[XmlRoot]
	public sealed class ViewConfiguration : ViewConfigurationBase
	{
	}
	
	public abstract class ViewConfigurationBase
	{
		/// <summary>
		/// Starting at -1 makes the first Id 0, and Interlocked.Increment stops concurrent
		/// constructions from sharing an Id.
		/// </summary>
		private static int _id = -1;
		
		protected ViewConfigurationBase()
		{
			UiControls = new List<UiControl>();
			Id = Interlocked.Increment(ref _id);
		}
		
		[XmlIgnore]
		public int Id { get; }

		[XmlAttribute]
		public string Name { get; set; }

		[XmlElement(ElementName = "UiControl")]
		public List<UiControl> UiControls { get; set; }
	}
}
