/*
 * Drives a progress display for a runnable task. start takes a caption, a total and a vetoable
 * flag; next, setText and setCount advance it; further runnables can be queued or stacked; done
 * finishes it. Cancellation is a flag read through isCanceled.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action {
	/**@\*internalexclude\**/
	public interface IStatusControl {
		bool isCanceled();
		void setCanceled(bool canceled);	// used to cancel later
		bool isVetoable();
		void start(String caption, int total, bool vetoable, java.lang.Runnable runner);
		bool isStarted();
		void waitForStart();
		void next(String text);
		void setText(String text);
		void setCount(int count);
		int getCount();
		void queueRunnable(java.lang.Runnable runner);
		void stackLastRunnable(java.lang.Runnable runner);
		bool isQueueEmpty();
		void setSubDisplay(String text);
		void done();
		bool isActionRunnerThread();
		ErrorHandler getErrorHandler();
		void clearQueue();
	}
}
