/*
 * XML-mapped header serialized as element I, with class, instance key, instance type, module and
 * name stored as the attributes c, s, i, m and n.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Constructor.Tuning
{
	[XmlRoot ("I")]
	public class TuningHeader : TuningPart
	{
		[XmlAttribute ("c")]
		public string Class { get; set; }
		[XmlAttribute ("s")]
		public ulong InstanceKey { get; set; }
		[XmlAttribute ("i")]
		public string InstanceType { get; set; }
		[XmlAttribute ("m")]
		public string Module { get; set; }
		[XmlAttribute ("n")]
		public string Name { get; set; }
	}
}
