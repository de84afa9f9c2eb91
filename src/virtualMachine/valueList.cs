using System.Collections.Generic;

namespace virtualMachine
{
    /// <summary>
    /// The values of one formula output line, one per bar.
    /// </summary>
    public class valueList : List<float>
    {
    }
}
