namespace PublicLib.Struct.QuoEnum
{
    /// <summary>
    /// QuoManagerService.Run 的返回值
    /// </summary>
    public enum LinkState
    {
        Connected = 0,
        Failed = -1
    }
}
