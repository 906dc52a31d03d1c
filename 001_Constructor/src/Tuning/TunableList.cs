namespace Constructor.Tuning
{
    /// <summary>
    /// A list, written as &lt;L&gt;; its items are added unnamed.
    /// </summary>
    public class TunableList : Tunable
    {
    }
}
