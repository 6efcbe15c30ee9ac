/*
 * Callback pair that marks the start and the completion of a task.
 */
namespace com.elrevia.tormelin.gui.model {
	/** @\*promote\**/
	public interface TaskListener {
		void taskStarted();
		void taskCompleted();
	}
}
