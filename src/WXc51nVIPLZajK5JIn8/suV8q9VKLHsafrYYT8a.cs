namespace WXc51nVIPLZajK5JIn8
{
    /// <summary>
    /// Hidden name kept as it stands; nothing reads its members.
    /// </summary>
    internal class suV8q9VKLHsafrYYT8a
    {
    }
}
