using System;
using com.elrevia.tormelin.gui.model;
namespace com.elrevia.tormelin.gui
{
	
	/// <summary> JComboBox of enumerated values.
	/// Usage: call addValue for each value, then displayValues.
	/// Defines methods for querying the selected Order Value
	/// and it's string.
	/// 
	/// </summary>
	public class EnumComboBox:System.Windows.Forms.ComboBox
	{
		/// <summary> Create the combo box.</summary>
		public EnumComboBox():base()
		{
		}
		
		/// <summary> Sets the items for this combo box, based on the info defined
		/// in the appended property (including the supplied No value).
		/// 
		/// </summary>
		/// <param name="code">the order value code.
		/// </param>
		/// <param name="display">the value as a string.
		/// </param>
		public virtual void  addValue(int code, System.String display)
		{
			EnumComboBox enumBox = this;
			// Items appear in the order added; nothing sorts them or rejects a duplicate code.
			enumBox.Items.Add(new EnumValue(code, display));
		}
		
		
		/// <summary> Selects the given code in the combobox if it exists.</summary>
		public virtual void  selectCode(int code)
		{
			EnumComboBox enumBox = this;
			// -1 clears the selection when no entry carries the code.
			int iSelect = - 1; // no selection if item noti in enum box
			int enumCount = enumBox.Items.Count;
			for (int i = 0; i < enumCount; i++)
			{
				System.Object obj = enumBox.Items[i];
				// Non-EnumValue items are skipped; the first match wins if codes repeat.
				if ((System.Object) obj != null && obj is EnumValue && ((EnumValue) obj).getCode() == code)
				{ // match
					iSelect = i;
					break;
				}
			}
			SelectedIndex = iSelect;
		}
		
		/// <summary> Returns the mbmbox selected code.</summary>
		public virtual java.lang.Integer getSelectedCode()
		{
			EnumComboBox enumBox = this;
			System.Object obj = enumBox.SelectedItem;
			// Null means no selection, or a selected item that is not an EnumValue.
			if ((System.Object) obj != null && obj is EnumValue)
				return new java.lang.Integer(((EnumValue) obj).getCode());
			return null;
		}
		
		/// <summary> Look for a particular value in the list.
		/// 
		/// </summary>
		/// <param name="code">the order value code.
		/// </param>
		/// <returns> true if set contains an object whose code value equals the given code.
		/// </returns>
		public virtual bool containsCode(int code)
		{
			EnumComboBox enumBox = this;
			int enumCount = enumBox.Items.Count;
			for (int i = 0; i < enumCount; i++)
			{
				System.Object obj = enumBox.Items[i];
				if ((System.Object) obj != null && obj is EnumValue && ((EnumValue) obj).getCode() == code)
					return true;
			}
			return false;
		}
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
