namespace com.elrevia.tormelin.gui
{
	/// <summary> Combo box variation of PropertyListEx, for property editing.</summary>
	/// <seealso cref="PropertyListEx">
	/// </seealso>
	/// <seealso cref="PropertyTableView">
	/// </seealso>
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public class PropertyComboBoxEx:ComboBoxEx
	{
				/// <summary> Create the property combo box.</summary>
		public PropertyComboBoxEx()
		{
		}
		
		
		/// <summary> The implementing component is responsible for displaying rows and columns
		/// of a table using a particular view (probably a JTable, but could be a JList or
		/// whatever).<p>
		/// This
		/// method is used by the dependency pump.  It is not generally useful outside of this package.
		/// </summary>
		public override void  setTableModel(com.elrevia.tormelin.gui.model.ITableModel model)
		{
			// The model is stored before the refill, so a null model leaves the list empty.
			m_model = model;
			resetFromModel();
		}
		
		public override void  resetFromModel()
		{
			PropertyComboBoxEx combo = this;
			combo.BeginUpdate();
			// Clearing first lets the model be replaced or reset without leaving duplicate entries
			// behind.
			combo.Items.Clear(); // allows resetting the model
			
			if (m_model != null)
			{
				int rows = m_model.getRowCount();
				for (int i = 0; i < rows; i++)
				{
					
					// Every row object must be a Property; any other type makes this cast throw
					// and stops the fill before EndUpdate.
					com.tormelin.Property pp = (com.tormelin.Property) m_model.getRowObject(i);
					
					// Wrapping supplies a ToString that gives the display name, which is what the
					// list draws.
					PropertyWrapper newPW = new PropertyWrapper(pp);
					combo.Items.Add(newPW);
				}
			}
			combo.EndUpdate();
		}
	}
}
