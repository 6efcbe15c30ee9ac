/*
 * Stores behavior instructions in two groups: those for object initialization, and those keyed by
 * a property name plus its from and to values. Each group has a matching getter and setter.
 */
using System;

namespace com.elrevia.tormelin.gui.model.customlayout {
    /**@\*internalexclude\**/
    public interface BehaviorRulebase {
        BehaviorInstruction[] getInitObjectInstructions();
        void setInitObjectInstructions(BehaviorInstruction[] instructions);

        BehaviorInstruction[] getPropValueChangeInstructions(String propertyName, Object valueFrom, Object valueTo);
        void setPropValueChangeInstructions(String propertyName, Object valueFrom, Object valueTo, BehaviorInstruction[] instructions);
    }
}
