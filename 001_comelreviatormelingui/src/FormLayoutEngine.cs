/*
 * Adapts FormLayout to the container-layout base class. Each engine owns one FormLayout and
 * forwards constraints and margin to it. On every layout event it rebinds that FormLayout to the
 * sending container and lays the container out. A separate per-container margin is kept in
 * FormLayoutEngineProperties.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
public class FormLayoutEngine : LayoutEngine
{
	/// <summary>
	/// Global switch read by FormLayout.getControl: when true, an unknown control name throws
	/// instead of being logged.
	/// </summary>
	public static bool CHECK_FOR_EXISTING_CONTROLS = false;

	private FormLayout m_impl;

	public class FormLayoutEngineProperties : ContainerProperties
	{
		public int margin;
		private FormLayoutEngine lm;

		public FormLayoutEngineProperties(FormLayoutEngine fle) : base(fle)
		{
			lm = fle;
		}
	}

	public FormLayoutEngine()
	{
		m_impl = new FormLayout();
	}

	public FormLayoutEngine(IContainer container) : base(container)
	{
		m_impl = new FormLayout();
	}

	public virtual int GetMargin(Control control)
	{
		return ((FormLayoutEngineProperties)GetContainerProperties(control)).margin;
	}

	/// <summary>
	/// Stores the margin in the container's properties, then asks the control for a new layout
	/// pass.
	/// </summary>
	public virtual void SetMargin(Control control, int value)
	{
		((FormLayoutEngineProperties)GetContainerProperties(control)).margin = value;
		control.PerformLayout();
	}

	public virtual void setConstraints(string c)
	{
		m_impl.setConstraints(c);
	}

	public virtual void setMargin(int margin)
	{
		m_impl.setMargin(margin);
	}

	public virtual Size getPreferredSize(Control control)
	{
		Point pt = m_impl.getPreferredSize(control);
		return new Size(pt.X, pt.Y);
	}

	public override void OnLayout(object sender, LayoutEventArgs e)
	{
		Control container = (Control)sender;
		m_impl.setControl(container);
		m_impl.performLayout();
	}

	public override ContainerProperties CreateContainerProperties(Control control)
	{
		return new FormLayoutEngineProperties(this);
	}

	public static void layoutControl(Control control, string constraints)
	{
		FormLayoutEngine fle = new FormLayoutEngine();
		fle.SetEnabled(control, true);
		fle.setConstraints(constraints);
	}

}
}
