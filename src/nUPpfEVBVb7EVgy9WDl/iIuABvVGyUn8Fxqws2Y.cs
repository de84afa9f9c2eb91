namespace nUPpfEVBVb7EVgy9WDl
{
    /// <summary>
    /// Hidden name kept as it stands; nothing reads its members.
    /// </summary>
    internal class iIuABvVGyUn8Fxqws2Y
    {
    }
}
