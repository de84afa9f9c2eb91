namespace CalroVel.UI
{
    /// <summary>
    /// 按钮的鼠标状态
    /// </summary>
    public enum States
    {
        Normal,
        MouseOver,
        MouseOverAndMouseDown,
        MouseOverAndMouseUp,
        MouseRightDown,
        MouseRightUp,
        MouseOverAndMouseRightUp
    }

    /// <summary>
    /// 主题色
    /// </summary>
    public enum ColorStyle
    {
        /// <summary>
        /// Blue is the only value and also default(ColorStyle).
        /// </summary>
        Blue
    }
}
