// Stand-in for the J# runtime (vjslib): java.util.Collection.
namespace java.util
{
    public interface Collection
    {
        int size();

        bool isEmpty();

        bool contains(object o);

        bool add(object o);

        bool remove(object o);

        void clear();

        Iterator iterator();

        object[] toArray();

        /// <summary>Fills a when it is large enough, else returns a new array of a's element type.</summary>
        object[] toArray(object[] a);
    }
}
