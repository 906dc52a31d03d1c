namespace Constructor.Tuning
{
    /// <summary>
    /// A group of named tunables, written as &lt;U&gt;.
    /// </summary>
    public class TunableTuple : Tunable
    {
    }
}
