namespace CalroVel.UI.Scroll
{
    /// <summary>
    /// 滚动事件：value 为内容的滚动位置（像素）
    /// </summary>
    public delegate void ScrolledEventHandle(int value);
}
