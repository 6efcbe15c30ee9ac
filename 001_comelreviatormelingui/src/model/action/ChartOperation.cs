/*
 * Runs one chart operation, chosen by its constant at construction, on a ChartContext source. The
 * ID comes from ChartOperationConstants, and whether it is enabled is left to the context.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ChartOperation : Operation 
	{
		/// <summary>
		/// The -1 initializer is always replaced by the constructor.
		/// </summary>
		private int m_chartOp = -1;

		public ChartOperation(int chartOp)
		{
			m_chartOp = chartOp;
		}

		public override string getID() 
		{
			return ChartOperationConstants.getOperationName(m_chartOp);
		}

		public override void performAction(object source, ErrorHandler handler)
		{
			if (source is ChartContext)
			{
                ((ChartContext) source).execChartOp(m_chartOp);
				TormeLinLogger.getDefaultLogger().logMessage(getID());
			}
		}

		public override bool isEnabled(object source, ErrorHandler handler)
		{
			return (source is ChartContext && ((ChartContext) source).isChartOpEnabled(m_chartOp));
		}
	}
}
