/*
 * Toggle form of ChartOperation that runs the chart operation named by its constant on a
 * ChartContext source. It takes both its enabled and on states from the context for that code, so
 * any non-chart source reads as disabled and off.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ChartToggleOperation : ToggleOperation 
	{
		private int m_chartOp = -1;

		public ChartToggleOperation(int chartOp)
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

		public override bool isToggleOn(object source, ErrorHandler h)
		{
			return (source is ChartContext && ((ChartContext) source).isChartToggleOpOn(m_chartOp));
		}
	}
}
