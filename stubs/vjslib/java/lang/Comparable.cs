// Stand-in for the J# runtime (vjslib): java.lang.Comparable.
namespace java.lang
{
    public interface Comparable
    {
        int compareTo(object o);
    }
}
