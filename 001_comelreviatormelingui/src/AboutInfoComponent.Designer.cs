using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	public partial class AboutInfoComponent
	{
		/// <summary>
		/// The system information button fills the table with the system properties, one row for
		/// each name and value.
		/// </summary>
		public virtual void info_Click(Object sender, EventArgs args)
		{
			java.util.Vector rows = new java.util.Vector();
			java.util.Properties props = java.lang.System.getProperties();
			java.util.Enumeration names = props.propertyNames();
			while (names.hasMoreElements())
			{
				String name = (String) names.nextElement();
				rows.addElement(new AboutInfo(name, props.getProperty(name)));
			}
			AboutInfo[] values = new AboutInfo[rows.size()];
			rows.copyInto(values);
			((AboutTable) m_infoPanel.Controls["table"]).setValues(values);
		}
	}
}
