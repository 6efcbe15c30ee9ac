/*
 * Holds integer codes for operations. One set indexes timing values, from start and end time
 * through totals and idle times, and the other names operation states from new to completed.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    public class OperationConstants
    {
        public const int START_TIME = 0;
        public const int END_TIME = 1;
        public const int TOTAL_TIME = 2;
        public const int TOTAL_SERVER_TIME = 3;
        public const int TOTAL_CLIENT_TIME = 4;
        public const int TOTAL_IDLE_TIME = 5;
        public const int IDLE_SERVER_TIME = 6;
        public const int IDLE_CLIENT_TIME = 7;
        public const int TOTAL_OPERATION_TIME = 8;
        /// <summary>
        /// The state codes restart at 0 and overlap the timing indexes, so the two sets must not be
        /// mixed.
        /// </summary>
        public const int OPERATION_NEW = 0;
        public const int OPERATION_RUNNING = 1;
        public const int OPERATION_PAUSED = 2;
        public const int OPERATION_COMPLETED = 3;

        public OperationConstants()
        {
        }
    }
}
