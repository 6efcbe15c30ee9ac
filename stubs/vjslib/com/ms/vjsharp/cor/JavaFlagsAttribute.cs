// Stand-in for the J# runtime (vjslib): com.ms.vjsharp.cor.JavaFlagsAttribute, the marker the J#
// compiler leaves on converted members; nothing reads it back.
namespace com.ms.vjsharp.cor
{
    [System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class JavaFlagsAttribute : System.Attribute
    {
        public JavaFlagsAttribute(int flags) { }
    }
}
