// Stand-in for the J# runtime (vjslib): java.awt.Component, named by the parts as a type only.
namespace java.awt
{
    public class Component
    {
    }
}
