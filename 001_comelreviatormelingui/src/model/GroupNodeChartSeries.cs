/*
 * Supplies a chart value for each group: the number of items in the group's index range whose IDs
 * also appear in the selected list.
 */
using System.Windows.Forms;
using com.ms.vjsharp.cor;
namespace com.elrevia.tormelin.gui.model
{
	[JavaInterfaces("1;com/elrevia/tormelin/gui/model/IChartSeries;")]
	public class GroupNodeChartSeries : com.elrevia.tormelin.gui.model.IChartSeries
	{
		public GroupNodeChartSeries(IViewMembers all, IViewMembers sel)
		{
			m_all = null;
			m_sel = null;
			m_all = all;
			m_sel = sel;
		}
		public virtual void  setAllItems(IViewMembers all)
		{
			m_all = all;
		}
		public virtual void  setSelectedItems(IViewMembers sel)
		{
			m_sel = sel;
		}
		public virtual string getDisplayName()
		{
			return null;
		}
		/// <summary>
		/// Returns null unless the context is a GroupNode and both lists are set. Each item in the
		/// range is checked against the selected list and counted at most once, because the inner
		/// loop stops at the first match. The count comes back as a java.lang.Integer.
		/// </summary>
		public virtual object getValue(object context)
		{
			if (context != null && context is GroupNode && m_all != null && m_sel != null)
			{
				GroupNode groupCtx = (GroupNode) context;
				java.util.Vector groupElems = new java.util.Vector();
				for (int j = groupCtx.firstIndex(); j < GroupNode.lastIndex(groupCtx); j++)
				{
					for (int k = 0; k < m_sel.size(); k++)
					{
						if (m_all.getAt(j).getID() == m_sel.getAt(k).getID())
						{
							groupElems.addElement(m_all.getAt(j));
							break;
						}
					}
				}
				return new java.lang.Integer(groupElems.size());
			}
			return null;
		}
		[JavaFlags(4227077)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		private IViewMembers m_all;
		private IViewMembers m_sel;
	}
}
