/*
 * Holds two integer counters as a plain mutable value type.
 */
namespace Counters {
    using PublicLib;
    using PublicLib.Struct;
    
    
    internal struct CounterPair {
        
        public int First;
        
        public int Second;
    }
}
