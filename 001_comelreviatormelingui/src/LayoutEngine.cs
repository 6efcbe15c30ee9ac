using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
/// <summary>
/// Base of the layout engines: SetEnabled hooks a container's Layout event to OnLayout, and each
/// container gets its own ContainerProperties, made by CreateContainerProperties on first use.
/// </summary>
public abstract class LayoutEngine : Component
{
	private Hashtable m_properties = new Hashtable();

	public LayoutEngine()
	{
	}

	public LayoutEngine(IContainer container)
	{
		container.Add(this);
	}

	public virtual ContainerProperties GetContainerProperties(Control control)
	{
		ContainerProperties properties = (ContainerProperties)m_properties[control];
		if (properties == null)
		{
			properties = CreateContainerProperties(control);
			m_properties[control] = properties;
		}
		return properties;
	}

	/// <summary>
	/// Enabling lays the container out at once, so its children are placed before it is shown;
	/// enabling again lays it out anew, with constraints set since (TormeLinToolbar relies on it).
	/// </summary>
	public virtual void SetEnabled(Control control, bool value)
	{
		ContainerProperties properties = GetContainerProperties(control);
		if (properties.enabled != value)
		{
			properties.enabled = value;
			if (value)
				control.Layout += new LayoutEventHandler(OnLayout);
			else
				control.Layout -= new LayoutEventHandler(OnLayout);
		}
		control.PerformLayout();
	}

	public abstract ContainerProperties CreateContainerProperties(Control control);

	public abstract void OnLayout(object sender, LayoutEventArgs e);
}
}
