// Stand-in for the J# runtime (vjslib): java.util.Iterator.
namespace java.util
{
    public interface Iterator
    {
        bool hasNext();

        object next();

        /// <summary>Removes the element next() returned last from the collection.</summary>
        void remove();
    }
}
