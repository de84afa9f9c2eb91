/*
 * Holds an integer minimum and maximum as two public fields.
 */
namespace RangeValues
{
  internal struct IntRange
  {
    public int MinValue;
    public int MaxValue;
  }
}
