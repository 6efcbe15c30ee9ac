/*
 * A label over three radio buttons lets the user pick a filter context. setContext checks the
 * button that matches an integer context ID, and getContext maps whichever button is checked back
 * to a Context value.
 */
using System.Drawing;

namespace com.elrevia.tormelin.gui
{
	/// <summary>A component to prompt a user to select a filter context.
	/// </summary>
	public class FilterContextComponent : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label m_lbl;
		private System.Windows.Forms.RadioButton m_in;
		private System.Windows.Forms.RadioButton m_not;
		private System.Windows.Forms.RadioButton m_all;

		/// <summary>Constructs a new filter context component
		/// </summary>
		public FilterContextComponent()
		{
			InitializeComponent();

			FormLayoutEngine formlayout = new FormLayoutEngine();
			// The buttons stack directly under the label: the first is indented 3 pixels and sits
			// 6 pixels below it, and the other two align with it.
			formlayout.setConstraints("m_lbl.left=form.left,m_lbl.top=form.top," + "m_in.left=m_lbl.left+3,m_in.top=m_lbl.bottom+6," + "m_not.left=m_in.left,m_not.top=m_in.bottom," + "m_all.left=m_in.left,m_all.top=m_not.bottom");
			formlayout.SetEnabled(this, true);
		}

		/// <summary>Sets the context of the component</summary>
		/// <param name="context">the context</param>
		public virtual void setContext(int context)
		{
			// Any ID other than LOCAL, BOTH or SERVER falls through to m_in, so getContext then
			// reports SERVER.
			if (context == com.tormelin.Filter.Context.LOCAL.getID())
			{
				m_not.Checked = true;
			}
			else if (context == com.tormelin.Filter.Context.BOTH.getID())
			{
				m_all.Checked = true;
			}
			else if (context == com.tormelin.Filter.Context.SERVER.getID())
			{
				m_in.Checked = true;
			}
			else
			{
				m_in.Checked = true;
			}
		}

		/// <summary>Returns the context for the component
		/// </summary>
		public virtual com.tormelin.Filter.Context getContext()
		{
			if (m_in.Checked)
			{
				return com.tormelin.Filter.Context.SERVER;
			}
			else if (m_not.Checked)
			{
				return com.tormelin.Filter.Context.LOCAL;
			}
			// Reached when m_all is checked and also when no button is checked.
			return com.tormelin.Filter.Context.BOTH;
		}

		/// <summary>Creation of the main dialog GUI</summary>
		private void  InitializeComponent()
		{
			m_lbl = new System.Windows.Forms.Label();
			m_in = new System.Windows.Forms.RadioButton();
			m_not = new System.Windows.Forms.RadioButton();
			m_all = new System.Windows.Forms.RadioButton();

			this.SuspendLayout();

			m_lbl.Name = "m_lbl";
			m_lbl.Text = Res.getActionInfo(ResIDs.FILTER_CONTEXT_APPLY_FILTER_LABEL_ACTION).getText();

			m_in.Name = "m_in";
			m_in.Text = Res.getActionInfo(ResIDs.FILTER_CONTEXT_ITEMS_IN_VIEW_RADIO_ACTION).getText();

			m_not.Name = "m_not";
			m_not.Text = Res.getActionInfo(ResIDs.FILTER_CONTEXT_ITEMS_NOT_IN_VIEW_RADIO_ACTION).getText();

			m_all.Name = "m_all";
			m_all.Text = Res.getActionInfo(ResIDs.FILTER_CONTEXT_ALL_ITEMS_RADIO_ACTION).getText();

			this.Controls.Add(m_lbl);
			this.Controls.Add(m_in);
			this.Controls.Add(m_not);
			this.Controls.Add(m_all);

			this.Name = "FilterContextComponent";
			this.Size = new System.Drawing.Size(225, 100);

			this.ResumeLayout(false);
		}
	} // end of class FilterContextComponent
} // end of namespace com.elrevia.tormelin.gui
