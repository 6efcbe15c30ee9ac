// Stand-in for the J# runtime (vjslib): java.awt.Color, named by the parts as a type only.
namespace java.awt
{
    public class Color
    {
    }
}
