/*
 * Group box laid out by its own FormLayoutEngine, which is enabled on the box once setConstraints
 * hands over the constraint text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
public class FormLayoutGroup : GroupBox, SizableComponent
{
	private FormLayoutEngine m_layout = null;

	public FormLayoutGroup()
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
		FormLayoutGroup self = this;

		int h = self.FontHeight;
		Size csize = m_layout.getPreferredSize(this);
		// Adds 4 to the children's measured width and one font height to their height.
		return new Size(csize.Width + 4, csize.Height + h);
    }
}
}
