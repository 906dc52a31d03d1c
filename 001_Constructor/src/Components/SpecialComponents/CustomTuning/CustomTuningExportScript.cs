/*
 * Parses pasted tuning text and applies it to a tuning part. Read wraps the text in a root element
 * and walks it with XmlReader, handing each T, E, L, U or V element to a matching method. That
 * method either appends to a list part or sets a named member of any other part. The list, tuple
 * and variant methods call Read again with the element's inner XML and the child part, so nesting
 * recurses to any depth.
 */
using Constructor.Tuning;
using System.IO;
using System.Xml;

namespace Constructor.Components.SpecialComponents.CustomTuning
{
	public class CustomTuningExportScript
	{
		public void OnExport(TuningPart tuningPart, string content)
		{
			Read(tuningPart, content);
		}

		private void Read(TuningPart tuningPart, string content)
		{
			// The wrapper turns several top-level tags into one well-formed document; for example,
			// two T tags side by side parse as siblings under root.
			StringReader stringReader = new StringReader("<root>" + content + "</root>");
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			using (XmlReader reader = XmlReader.Create(stringReader, settings))
			{
				// The first Read lands on root, which takes the default branch and is stepped
				// over, so its children are visited next.
				reader.Read();
				while (!reader.EOF)
				{
					// Text, whitespace and closing tags are skipped one node at a time.
					if (reader.NodeType != XmlNodeType.Element)
					{
						reader.Read();
						continue;
					}
					// Each handler consumes its element through ReadInnerXml, which moves the
					// reader past it, so those branches need no further Read.
					switch (reader.Name)
					{
						case "T":
							ReadBasic(tuningPart, reader);
							break;
						case "E":
							ReadEnum(tuningPart, reader);
							break;
						case "L":
							ReadList(tuningPart, reader);
							break;
						case "U":
							ReadTuple(tuningPart, reader);
							break;
						case "V":
							ReadVariant(tuningPart, reader);
							break;
						default:
							reader.Read();
							break;
					}
				}
			}
		}

		private void ReadBasic(TuningPart tuningPart, XmlReader reader)
		{
			TunableList list = tuningPart as TunableList;
			if (list != null)
			{
				list.Add<TunableBasic>(reader.ReadInnerXml());
				return;
			}
			// Arguments are evaluated left to right, so the n attribute is read before
			// ReadInnerXml moves the reader off the element.
			tuningPart.Set<TunableBasic>(reader.GetAttribute("n"), reader.ReadInnerXml(), null);
		}

		private void ReadEnum(TuningPart tuningPart, XmlReader reader)
		{
			TunableList list = tuningPart as TunableList;
			if (list != null)
			{
				list.Add<TunableEnum>(reader.ReadInnerXml());
				return;
			}
			tuningPart.Set<TunableEnum>(reader.GetAttribute("n"), reader.ReadInnerXml(), null);
		}

		private void ReadList(TuningPart tuningPart, XmlReader reader)
		{
			TunableList list = tuningPart as TunableList;
			if (list != null)
			{
				TunableList added = list.Add<TunableList>(null);
				Read(added, reader.ReadInnerXml());
				return;
			}
			// Outside a list, the named list is fetched with Get and filled in place.
			TunableList existing = tuningPart.Get<TunableList>(reader.GetAttribute("n"));
			Read(existing, reader.ReadInnerXml());
		}

		private void ReadTuple(TuningPart tuningPart, XmlReader reader)
		{
			TunableList list = tuningPart as TunableList;
			if (list != null)
			{
				TunableTuple added = list.Add<TunableTuple>(null);
				Read(added, reader.ReadInnerXml());
				return;
			}
			TunableTuple existing = tuningPart.Get<TunableTuple>(reader.GetAttribute("n"));
			Read(existing, reader.ReadInnerXml());
		}

		private void ReadVariant(TuningPart tuningPart, XmlReader reader)
		{
			TunableList list = tuningPart as TunableList;
			if (list != null)
			{
				// Variants pass their t attribute to Add, where basic and enum entries pass their
				// text.
				TunableVariant added = list.Add<TunableVariant>(reader.GetAttribute("t"));
				Read(added, reader.ReadInnerXml());
				return;
			}
			// Set creates or replaces the named variant using the t attribute, and its children
			// are then read into the result.
			TunableVariant existing = tuningPart.Set<TunableVariant>(reader.GetAttribute("n"), reader.GetAttribute("t"), null);
			Read(existing, reader.ReadInnerXml());
		}
	}
}
