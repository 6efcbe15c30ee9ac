// Stand-in for the J# runtime (vjslib): java.lang.Runtime, named by a using alias only.
namespace java.lang
{
    public sealed class Runtime
    {
        private Runtime() { }
    }
}
