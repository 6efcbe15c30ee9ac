// Stand-in for the J# runtime (vjslib): java.util.Enumeration.
namespace java.util
{
    public interface Enumeration
    {
        bool hasMoreElements();

        object nextElement();
    }
}
