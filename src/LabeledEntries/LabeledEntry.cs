/*
 * Value struct that holds a label, a weight and a SearchOptions payload.
 */
namespace LabeledEntries
{
  internal struct LabeledEntry
  {
    public string Label;
    public SEPNKSBUU4m6fRVok0l.SearchOptions Payload;
    public int Weight;
  }
}
