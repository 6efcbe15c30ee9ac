// Stand-in for the J# runtime (vjslib): java.util.Set.
namespace java.util
{
    public interface Set : Collection
    {
    }
}
