// Stand-in for the J# runtime (vjslib): java.awt.Point, a position.
namespace java.awt
{
    public class Point
    {
        public int x;
        public int y;

        public Point(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
