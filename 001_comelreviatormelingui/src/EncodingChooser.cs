using System;
using com.tormelin.util;
using com.elrevia.tormelin.gui.util;
namespace com.elrevia.tormelin.gui
{
	
	/// <summary> Class EncodingChooser implements a combo box for an encoding-chooser.</summary>
	public class EncodingChooser:System.Windows.Forms.ComboBox
	{
		private com.tormelin.util.Encoding[] m_model;
		
		/// <summary> Create the combo box.</summary>
		public EncodingChooser()
		{
			EncodingChooser thisC = this;
			m_model = null;
			// The supported encodings must be loaded before selecting the default, because
			// selection searches m_model.
			setEncodings(com.tormelin.util.Encoding.getSupportedEncodings());
			setSelectedEncoding(com.tormelin.util.Encoding.getDefaultTormeLinEncoding());
			// DropDownList stops free typing, so the text always matches one listed encoding.
			thisC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		}
		
		/// <summary> Sets the encodings that will be displayed in this object.</summary>
		public virtual void  setEncodings(com.tormelin.util.Encoding[] encodings)
		{
			m_model = encodings;
			resetFromModel();
		}
		
		/// <summary> Sync the combo box's UI entries with the underlying model data.</summary>
		public virtual void  resetFromModel()
		{
			EncodingChooser thisC = this;
			thisC.BeginUpdate();
			// Clearing first lets setEncodings replace the whole list without duplicates.
			thisC.Items.Clear(); // allows resetting the model
			
			if (m_model != null)
			{
				for (int i = 0; i < m_model.Length; i++)
				{
					// Entries are added in model order, so the list index equals the array index
					// used by getSelectedEncoding.
					thisC.Items.Add(new Entry(this, m_model[i]));
				}
			}
			thisC.EndUpdate();
		}
		
		
		public virtual com.tormelin.util.Encoding getSelectedEncoding()
		{
			// With no selection SelectedIndex is -1, so there is no encoding to return.
			int index = SelectedIndex;
			if (index < 0)
				return null;
			return m_model[index];
		}
		
		public virtual void  setSelectedEncoding(com.tormelin.util.Encoding e)
		{
			int selIndex = - 1;
			for (int i = 0; i < m_model.Length; i++)
			{
				if (e.Equals(m_model[i]))
				{
					selIndex = i;
					break;
				}
			}
			// An encoding not in the model leaves the current selection unchanged.
			if (selIndex != - 1)
				SelectedIndex = selIndex;
			return ;
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		
		[com.ms.vjsharp.cor.JavaFlags(34)]
		[com.ms.vjsharp.cor.InnerAttribute]
		private class Entry
		{
			
			public com.tormelin.util.Encoding enc;
			private EncodingChooser m_owner;
			
			public Entry(EncodingChooser owner, com.tormelin.util.Encoding e)

			{
				m_owner = owner;
				enc = null;
				this.enc = e;
			}
			
			public override System.String ToString()
			{
				// The list shows the display name for the encoding, not the encoding object
				// itself.
				return com.elrevia.tormelin.gui.util.EncodingSupport.getDisplayName(enc);
			}
			
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
		}
	}
}
