// Stand-in for the J# runtime (vjslib): java.util.Stack, a Vector whose end is the top.
namespace java.util
{
    public class Stack : Vector
    {
        public virtual object push(object item)
        {
            addElement(item);
            return item;
        }

        public virtual object pop()
        {
            object top = peek();
            removeElementAt(size() - 1);
            return top;
        }

        public virtual object peek()
        {
            if (size() == 0)
                throw new EmptyStackException();
            return elementAt(size() - 1);
        }

        public virtual bool empty()
        {
            return size() == 0;
        }
    }
}
