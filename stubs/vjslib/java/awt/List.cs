// Stand-in for the J# runtime (vjslib): java.awt.List, named by the parts as a type only.
namespace java.awt
{
    public class List
    {
    }
}
