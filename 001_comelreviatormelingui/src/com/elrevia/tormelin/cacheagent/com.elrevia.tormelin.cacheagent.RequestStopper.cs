/*
 * Declares one query, isRequestCancelled, for checking whether a request has been cancelled.
 */
namespace com.elrevia.tormelin.cacheagent
{
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaFlags(1544)]
    public interface RequestStopper
    {
        bool isRequestCancelled();
    }
}
