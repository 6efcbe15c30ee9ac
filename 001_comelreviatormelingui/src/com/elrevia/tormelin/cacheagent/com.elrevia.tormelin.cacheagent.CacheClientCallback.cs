/*
 * Declares one hook that receives a CacheRequest and returns the CacheClientReceiver for it.
 */
namespace com.elrevia.tormelin.cacheagent
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface CacheClientCallback
    {
        CacheClientReceiver startRequest(CacheRequest request);
    }
}
