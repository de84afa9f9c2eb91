/*
 * Value struct that pairs a caption and a level with a Details value.
 */
namespace CaptionedItems
{
  internal struct CaptionedItem
  {
    public string Caption;
    public nUPpfEVBVb7EVgy9WDl.iIuABvVGyUn8Fxqws2Y Details;
    public int Level;
  }
}
