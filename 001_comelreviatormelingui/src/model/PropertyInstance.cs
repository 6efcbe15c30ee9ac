/*
 * Tests whether an object is an instance of a given Property.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface PropertyInstance {
        bool isInstance(Property prop);
    }
}
