/*
 * Orders indicators by ascending sort and breaks ties by an ordinal comparison of name, so with
 * equal sort "A" precedes "B".
 */
namespace iManager
{
    using System.Collections;
    using System.Collections.Generic;

    public class indiSortComparer : IComparer<indicatorContent>
    {
        /// <summary>
        /// 按竞赛面板次序，次序相同按名称
        /// </summary>
        public int Compare(indicatorContent lhs, indicatorContent rhs)
        {
            int bySort = lhs.sort.CompareTo(rhs.sort);
            return bySort != 0 ? bySort : string.CompareOrdinal(lhs.name, rhs.name);
        }
    }
}
