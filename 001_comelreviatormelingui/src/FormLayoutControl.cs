/*
 * User control whose children are arranged by its own FormLayoutEngine; setConstraints hands over
 * the constraint text and then enables the engine on this control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
public class FormLayoutControl : UserControl, SizableComponent
{
	private FormLayoutEngine m_layout = null;

	public FormLayoutControl()
	{
		m_layout = new FormLayoutEngine();
	}

	public virtual void setConstraints(string c)
	{
		m_layout.setConstraints(c);
		m_layout.SetEnabled(this, true);
	}

    public virtual Size getPreferredSize()
    {
		return m_layout.getPreferredSize(this);
    }
}
}
