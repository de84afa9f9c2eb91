/*
 * Pairs an owner object with a list of LayoutUnion values; because the list is a reference, copies
 * of this struct share it.
 */
namespace Containers {
    using System.Collections.Generic;
    using compiler;
    using iManager;
    using PublicLib;
    using PublicLib.Struct;
    
    
    internal struct LayoutHolder {
        
        public lmhqXkBzgZmtNKGFlbT.FiuQ3GBlfKeRhh9Q9fy Owner;
        
        public System.Collections.Generic.List<Layout.LayoutUnion> Layouts;
    }
}
