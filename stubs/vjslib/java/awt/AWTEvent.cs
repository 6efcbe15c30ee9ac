// Stand-in for the J# runtime (vjslib): java.awt.AWTEvent, named by the parts as a type only.
namespace java.awt
{
    public class AWTEvent
    {
    }
}
