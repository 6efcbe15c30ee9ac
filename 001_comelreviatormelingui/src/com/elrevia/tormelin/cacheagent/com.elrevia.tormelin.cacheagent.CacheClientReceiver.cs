/*
 * Declares a receiver that takes a byte buffer plus a data length through write, which returns a
 * bool, and has finish and abort calls.
 */
namespace com.elrevia.tormelin.cacheagent
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface CacheClientReceiver
    {
        bool write(sbyte[] buffer, int dataLen);
        
        void  finish();
        
        void  abort();
    }
}
