namespace SEPNKSBUU4m6fRVok0l
{
    /// <summary>
    /// Hidden name kept as it stands; nothing reads its members.
    /// </summary>
    internal class SearchOptions
    {
    }
}
