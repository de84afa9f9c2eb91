namespace SessionStore
{
    /// <summary>
    /// Source item of a pending session record; nothing reads its members.
    /// </summary>
    class DataSeries
    {
    }

    /// <summary>
    /// Handler of a pending session record; nothing reads its members.
    /// </summary>
    class ValueHandler
    {
    }
}
