/*
 * Holds EnumeratedValue items and exposes them to ComboBoxEx through a one-column ITableModel. The
 * model reads this box's own Items directly for its row count and row objects. Its single column
 * shows each value's default display-name translation, falling back to getDisplayName, and shows
 * an empty string for any other object. selectCode and getSelectedCode map between integer codes
 * and items.
 */
using System;
using com.elrevia.tormelin.gui.model;
using com.tormelin;
namespace com.elrevia.tormelin.gui
{
	
	/// <summary> Combo box to display enumerated values.
	/// Used by NotificationsConfigDialog (to display the list of event
	/// types) and by ChangeRequestView (to display the priorities, types
	/// and severities).
	/// </summary>
	public class EnumeratedValueComboBox:ComboBoxEx
	{
		private const System.String EMPTY = "";
		public EnumeratedValueComboBox()
		{
			// The model keeps this box so that counts and rows are read live from Items.
			setTableModel(new EnumeratedValueTableModel(this));
		}
		
		/// <summary> Sync the component's UI entries with the underlying model data.</summary>
		public override void  resetFromModel()
		{
			// Nothing needs rebuilding, since the model has no copy of the items to resync.
			return ;
		}
		
		// do nothing; there is no persistence here
		/// <summary> Selects the given code in the combobox if it exists.</summary>
		public virtual void  selectCode(int code)
		{
			EnumeratedValueComboBox enumBox = this;
			// The first matching item wins. With codes 1, 2 and 3, selectCode(5) sets
			// SelectedIndex to -1, clearing the selection.
			int iSelect = - 1; // no selection if item not in enum box
			int enumCount = enumBox.Items.Count;
			for (int i = 0; i < enumCount; i++)
			{
				System.Object obj = enumBox.Items[i];
				if ((System.Object) obj != null && obj is EnumeratedValue && ((EnumeratedValue) obj).getCode() == code)
				{ // match
					iSelect = i;
					break;
				}
			}
			SelectedIndex = iSelect;
		}
		
		/// <summary> Returns the combo box's selected code.</summary>
		public virtual java.lang.Integer getSelectedCode()
		{
			EnumeratedValueComboBox enumBox = this;
			System.Object obj = enumBox.SelectedItem;
			// Gives null when nothing is selected or the selected item is not an EnumeratedValue.
			if ((System.Object) obj != null && obj is EnumeratedValue)
				return new java.lang.Integer(((EnumeratedValue) obj).getCode());
			return null;
		}
		
		private System.String getDisplay(EnumeratedValue e)
		{
			// getDisplayName is used only when the translation set is null.
			if ((System.Object) e.getDisplayNameTranslations() != null)
				return e.getDisplayNameTranslations().getDefault();
			return e.getDisplayName();
		}
		
		
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableModel;")]
		[com.ms.vjsharp.cor.InnerAttribute]
		public class EnumeratedValueTableModel : ITableModel
		{
			public virtual int getRowCount()
			{
				// Tracks Items live, so added items count at once.
				return m_comboBox.Items.Count;
			}
			
			
			
			
			
			public virtual int getColumnCount()
			{
				return 1;
			}
			
			
			
			
			public virtual ITableColumn getTableColumn(int col)
			{
				// Created on the first call; the same column is returned whatever col is passed.
				if (m_column == null)
					m_column = new EnumeratedValueColumn(this);
				return m_column;
			}
			
			
			
			
			public virtual System.Object getRowObject(int row)
			{
				// Indexes Items directly.
				return m_comboBox.Items[row];
			}
			
			
			
			private ITableColumn m_column;
			private EnumeratedValueComboBox m_comboBox;
			
			public EnumeratedValueTableModel(EnumeratedValueComboBox comboBox)

			{
				m_comboBox = comboBox;
				m_column = null;
			}
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
			
			[com.ms.vjsharp.cor.InnerAttribute]
			[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")]
			[com.ms.vjsharp.cor.JavaFlags(32)]
			public class EnumeratedValueColumn : ITableColumn
			{
				public virtual System.String getDisplayValue(System.Object rowObject)
				{
					// Null and non-EnumeratedValue rows display as empty.
					if (rowObject != null && rowObject is EnumeratedValue)
						return m_tableModel.m_comboBox.getDisplay((EnumeratedValue) rowObject);
					return EnumeratedValueComboBox.EMPTY;
				}
				
				public virtual System.String getColumnDisplayName()
				{
					// The single column has an empty header.
					return EnumeratedValueComboBox.EMPTY;
				}
				
				/// <summary>
				/// Every row is leading-aligned, shown with no icon and never bold.
				/// </summary>
				public virtual HAlign getHorizontalAlignment()
				{
					return HAlign.LEADING;
				}
				
				public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(System.Object rowObject)
				{
					return null;
				}
				
				public virtual bool isBold(System.Object rowObject)
				{
					return false;
				}
				
				/// <summary>
				/// Through m_tableModel.m_comboBox, this nested class reaches the enclosing box's
				/// private getDisplay.
				/// </summary>
				private EnumeratedValueTableModel m_tableModel;
				public EnumeratedValueColumn(EnumeratedValueTableModel tableModel)

				{
					m_tableModel = tableModel;
				}
				[com.ms.vjsharp.cor.JavaFlags(4227077)]
				[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
				public virtual System.Object MemberwiseClone()
				{
					com.ms.vjsharp.lang.ObjectImpl.clone(this);
					return base.MemberwiseClone();
				}
				
				[com.ms.vjsharp.cor.JavaFlags(4227073)]
				public override System.String ToString()
				{
					return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
				}
			}
		}
	}
}
