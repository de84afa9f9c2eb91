/*
 * Layout settings: an enable flag, a title, start and end handlers, and a grid column, row and
 * span.
 */
namespace LayoutConfigs
{
  internal struct LayoutConfig
  {
    public bool IsEnabled;
    public string Title;
    public p6QQImBElEWXFalADhL.ValueHandler StartValue;
    public p6QQImBElEWXFalADhL.ValueHandler EndValue;
    public int Column;
    public int Row;
    public int Span;
  }
}
