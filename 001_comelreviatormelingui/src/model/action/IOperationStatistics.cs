/*
 * Tracks an operation's integer state, time values looked up by an int key, and the server command
 * events recorded for it, including idle ones.
 */
using com.tormelin.events;

namespace com.elrevia.tormelin.gui.model.action {
	public interface IOperationStatistics {
		void setOperationState(int state);
		int getOperationState();
		long getTimeValue(int time);
		void addServerCommand(ServerCommandEvent e);
		ServerCommandEvent[] getServerCommands();
		ServerCommandEvent[] getIdleServerCommands();
	}
}
