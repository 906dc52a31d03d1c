namespace Constructor.Interfaces
{
	/// <summary>
	/// A node whose label can be read and assigned.
	/// </summary>
	public interface IHasSettableLabel
	{
		string Label { get; set; }
	}
}
