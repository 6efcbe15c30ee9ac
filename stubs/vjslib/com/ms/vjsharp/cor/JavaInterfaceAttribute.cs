// Stand-in for the J# runtime (vjslib): com.ms.vjsharp.cor.JavaInterfaceAttribute, the marker the J#
// compiler leaves on converted types.
namespace com.ms.vjsharp.cor
{
    [System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class JavaInterfaceAttribute : System.Attribute
    {
    }
}
