// Stand-in for the J# runtime (vjslib): java.util.EmptyStackException.
namespace java.util
{
    public class EmptyStackException : java.lang.RuntimeException
    {
    }
}
