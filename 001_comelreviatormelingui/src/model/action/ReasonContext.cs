/*
 * Supplies a reason string for a file, given a default reason and a description flag.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action {
    /**@\*promote\**/
    public interface ReasonContext {
        String getReason(File file, bool description, String defaultReason);
    }
}
