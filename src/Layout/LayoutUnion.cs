/*
 * Overlays fields at explicit byte offsets, so IntValue and FloatValue share the same four bytes
 * and writing one changes what the other reads.
 */
namespace Layout {
    using System.Runtime.InteropServices;
    
    
    [StructLayoutAttribute(LayoutKind.Explicit)]
    internal struct LayoutUnion {
        
        [FieldOffset(0)]
        public int IntValue;
        
        [FieldOffset(0)]
        public float FloatValue;
        
        [FieldOffset(4)]
        public YvVO9ZVj21RcxGvB9QL.JskJAfVeokvxZ3EhEv9 NestedPart;
        
        [FieldOffset(8)]
        public Models.ComputeRequest SecondPart;
    }
}
