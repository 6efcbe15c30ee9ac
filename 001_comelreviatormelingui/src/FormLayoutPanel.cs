/*
 * Panel whose children are placed by its own FormLayoutEngine; setConstraints passes the
 * constraint text and enables the engine on this panel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
public class FormLayoutPanel : Panel, SizableComponent
{
	public FormLayoutEngine m_layout = null;

	public FormLayoutPanel()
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
