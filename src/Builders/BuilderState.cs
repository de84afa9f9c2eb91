/*
 * Plain mutable state for a text builder: offsets, a StringBuilder, a closed flag and a capacity.
 */
namespace Builders {
    using System.Text;
    
    
    internal struct BuilderState {
        
        public int Start;
        
        public int Length;
        
        /// <summary>
        /// StringBuilder is a reference type, so copies of this struct share one builder.
        /// </summary>
        public System.Text.StringBuilder Text;
        
        public bool IsClosed;
        
        public int Capacity;
    }
}
