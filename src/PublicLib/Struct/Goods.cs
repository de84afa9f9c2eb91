namespace PublicLib.Struct
{
    /// <summary>
    /// 品种码表中的一个品种
    /// </summary>
    public class Goods
    {
    }

    /// <summary>
    /// 市场码表中的一个市场
    /// </summary>
    public class Market
    {
    }
}
