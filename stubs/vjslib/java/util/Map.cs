// Stand-in for the J# runtime (vjslib): java.util.Map and its Entry.
namespace java.util
{
    public interface Map
    {
        int size();

        bool isEmpty();

        bool containsKey(object key);

        object get(object key);

        object put(object key, object value);

        object remove(object key);

        void clear();

        Set keySet();

        Collection values();

        /// <summary>The mappings as Map.Entry objects.</summary>
        Set entrySet();

        public interface Entry
        {
            object getKey();

            object getValue();
        }
    }
}
