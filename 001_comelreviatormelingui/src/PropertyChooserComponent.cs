/*
 * A list picker backed by a PropertyChooserModel, whose items are turned into text by
 * StringView_Impl.
 */
using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.tormelin;

namespace com.elrevia.tormelin.gui;

public class PropertyChooserComponent : ListPickerComponent
{
	PropertyChooserModel m_propmodel = null;


	public PropertyChooserComponent() : base()
	{
		m_propmodel = new PropertyChooserModel();
		this.setModel( m_propmodel );
		this.setStringView(
			new PropertyChooserComponent.StringView_Impl(
				this ) );
	}


	public virtual PropertyChooserModel getPropertyChooserModel()
	{
		return m_propmodel;
	}


	/// <summary>
	/// Keeps m_propmodel and the base picker's model the same, so getPropertyChooserModel returns
	/// the model being shown.
	/// </summary>
	public virtual void setPropertyChooserModel( PropertyChooserModel model )
	{
		m_propmodel = model;
		this.setModel( model );
	}


	/// <summary>
	/// Null becomes an empty string, a Property shows its display name and anything else uses
	/// ToString.
	/// </summary>
	public class StringView_Impl : StringView
	{
		private PropertyChooserComponent _enclosing;

		public virtual string getText( Object obj )
		{
			if ( obj == null )
			{
				return "";
			}
			else if ( obj is Property)
			{
				return ((Property)obj).getDisplayName();
			}
			else
			{
				return obj.ToString();
			}
		} //end of getText.


		public StringView_Impl( PropertyChooserComponent enclosingInstance )
		{
			this._enclosing = enclosingInstance;
		}
	} //end of class StringView_Impl
} // end class PropertyChooserComponent
