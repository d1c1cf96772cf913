namespace ControlLibrary.Utils
{
    /// <summary>
    /// One entry of a filter list, as held by an IFilterHelper's Collection.
    /// </summary>
    public class Filter
    {
    }
}
