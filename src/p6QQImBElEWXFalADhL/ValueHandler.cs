namespace p6QQImBElEWXFalADhL
{
    /// <summary>
    /// Hidden name kept as it stands; nothing reads its members.
    /// </summary>
    internal class ValueHandler
    {
    }
}
