/*
 * Mutable rectangle given as a float origin x, y plus a width and height.
 */
namespace iManager
{
    public class IRECT
    {
        public float x, y;
        public float width, height;
    }
}
