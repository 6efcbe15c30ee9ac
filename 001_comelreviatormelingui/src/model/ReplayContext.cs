using System;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    /**
     * This context supports context sensitive Replay actions.
     **/
    public interface ReplayContext {
    	/**@return The context sensitive selection for this action.**/
    	Object getSelected();
    	/**@return True if the user selected a view to replay the context in.**/
    	bool isSelectedViewReplayTarget();
    	/**Execute the replay in the selected view according to the selected context.**/
    	void replayToSelectedView();
    }
}
