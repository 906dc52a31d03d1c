using Constructor.Elements;

namespace Constructor.Interfaces
{
	/// <summary>
	/// Export hook for an element, told whether the element is a snippet.
	/// </summary>
	public interface IExportableElement
	{
		void PrepareForExport(Element element, bool isSnippet);
	}
}
