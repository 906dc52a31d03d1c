using Constructor.Components;
using System.Collections.Generic;

namespace Constructor.Interfaces
{
	/// <summary>
	/// A project node that holds components and lists the plugs it accepts.
	/// </summary>
	public interface IHasCompos : IProjectNode, IProjectOrProjectNode
	{
		IEnumerable<CompoPlugBase> GetAcceptedComponentPlugs();
	}
}
