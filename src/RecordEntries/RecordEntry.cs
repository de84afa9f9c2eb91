/*
 * Value struct that pairs a RecordKey with a LayoutHolder and an int index.
 */
namespace RecordEntries
{
  internal struct RecordEntry
  {
    public WXc51nVIPLZajK5JIn8.suV8q9VKLHsafrYYT8a RecordKey;
    public Containers.LayoutHolder RecordValue;
    public int RecordIndex;
  }
}
