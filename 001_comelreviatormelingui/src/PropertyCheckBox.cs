/*
 * A check box that reports its state as a java.lang.Integer, 1 when checked and 0 when not, and
 * keeps a default to show when no value is given.
 */
using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model.action;
using java.lang;

namespace com.elrevia.tormelin.gui;

public class PropertyCheckBox : CheckBox
{
	private bool m_default = false;

	public PropertyCheckBox( System.String controlName, ActionInfo displayInfo, bool defaultValue )
	{
		this.configure( controlName, displayInfo.getText(), defaultValue );
	}


	public PropertyCheckBox( System.String controlName, System.String displayInfo, bool defaultValue )
	{
		this.configure( controlName, displayInfo, defaultValue );
	}


	public virtual void configure( System.String controlName, System.String displayInfo, bool defaultValue )
	{
		this.Name = controlName;
		this.Text = displayInfo;
		m_default = defaultValue;
	}


	public virtual Integer getPropertyValue()
	{
		if ( Checked == false )
		{
			return new Integer( 0 );
		}
		else
		{
			return new Integer( 1 );
		}
	}


	/// <summary>
	/// A null value shows the default and disables the box; a non-null value sets Checked but does
	/// not touch Enabled, so a box disabled by an earlier null stays disabled.
	/// </summary>
	public virtual void setPropertyValue( Integer val )
	{
		if ( val == null )
		{
			Checked = m_default;
			Enabled = false;
		}
		else
		{
			// Any nonzero value checks the box, e.g. 2 counts as checked.
			this.Checked = ( val.intValue() == 0 ? false : true );
		}
	}


	public virtual void requestFocus()
	{
		if ( this.CanFocus )
		{
			Focus();
		}
	}
}
