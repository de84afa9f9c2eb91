namespace iManager
{
    using System.Collections;
    using System.Collections.Generic;

    public class indiSortComparer : IComparer<indicatorContent>
    {
        public int Compare(indicatorContent lhs, indicatorContent rhs)
        {
            return 0;
        }
    }
}
