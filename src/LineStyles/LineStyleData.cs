/*
 * Groups edge coordinates, width, height, padding and an enumLineType value into one plain mutable
 * struct.
 */
namespace LineStyles {
    internal struct LineStyleData {
        
        public int Left;
        
        public int Top;
        
        public int Right;
        
        public int Bottom;
        
        public int Width;
        
        public int Height;
        
        public int Padding;
        
        public PublicLib.enumLineType LineType;
    }
}
