// Stand-in for the J# runtime (vjslib): java.beans.PropertyChangeListener, named by the parts as a
// type only.
namespace java.beans
{
    public interface PropertyChangeListener
    {
    }
}
