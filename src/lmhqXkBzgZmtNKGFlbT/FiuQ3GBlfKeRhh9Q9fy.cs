namespace lmhqXkBzgZmtNKGFlbT
{
    /// <summary>
    /// Hidden name kept as it stands; nothing reads its members.
    /// </summary>
    internal class FiuQ3GBlfKeRhh9Q9fy
    {
    }
}
