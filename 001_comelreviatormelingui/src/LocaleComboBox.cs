using System;
using System.ComponentModel;

using System.Windows.Forms;
using System.Drawing.Design;

using java.io;
using java.net;
using java.util;
using java.text;
using java.lang;



namespace com.elrevia.tormelin.gui
{
	/**
	 * This component shows a dropdown list of Locales.
	 * <p>
	 * The list of locales is set by calling {@link #setLocales(java.util.Locale[]) setLocales}, which
	 * replaces all items currently in this component.</p>
	 * @see com.elrevia.tormelin.gui.model.LocalePickerModel
	 */
	public class LocaleComboBox : ComboBoxEx
	{
		private const string EMPTY = "";
		public java.text.Collator m_collator;

		public LocaleComboBox() : base()
		{
			// The collator uses the default locale, so insertion order follows that locale's
			// sorting rules.
			m_collator = java.text.Collator.getInstance();
			setTableModel(new LocaleComboBox_ComboBexModel(this));
		}

		/**
		 * Sets the list of locales that this component will display. By default the locales are
		 * sorted by display name.
		 */
		public virtual void setLocales(java.util.Locale[] locs)
		{
			Items.Clear();
			if(locs != null)
			{
				// The array is sorted in place, so the caller's array order changes.
				com.elrevia.tormelin.gui.model.LocalePickerModel.sortLocales(locs);
				for(int i = 0; i < locs.Length; i++)
				{
					Items.Add(locs[i]);
				}
			}
		}

		/**
		 * Gets the list of locales that this component knows about and displays.
		 */
		public virtual java.util.Locale[] getLocales()
		{
			Vector v = new Vector();
			for(int i = 0; i < Items.Count; i++)
			{
				object o = Items[i];
				// Only Locale items are returned; other entries, such as typed text, are skipped.
				if(o != null && o is java.util.Locale)
					v.addElement(o);
			}
			java.util.Locale[] nloc;
			int size = v.size();
			nloc = new java.util.Locale[size];

			v.copyInto(nloc);
			return nloc;
		}

		/**
		 * Gets the locale that is selected in the list. This will return null if a custom locale
		 * has been typed into this components textarea.
		 */
		public virtual java.util.Locale getSelectedLocale()
		{
			object o = SelectedItem;
			if(o != null && o is java.util.Locale)
				return (java.util.Locale)o;

			return null;
		}

		public virtual void addLocale(java.util.Locale l)
		{
			// Insertion keeps the list sorted, assuming it was sorted by setLocales or earlier
			// inserts.
			int idx = findInsertionIndex(l);
			// -1 means the locale is already listed, so duplicates are never added.
			if (idx != -1)
				Items.Insert(idx, l);
		}
		public virtual void removeLocale(java.util.Locale l)
		{
			Items.Remove(l);
		}

		/** should return -1 if a field with same prop already exists */
		private int findInsertionIndex(java.util.Locale l)
		{
			int size = Items.Count;
			for (int i = 0; i < size; i++)
			{
				object o = Items[i];
				if (o != null && o is java.util.Locale)
				{
					java.util.Locale fli = (java.util.Locale)o;

					//return -1 if already in
					if (fli.Equals(l))
						return -1;

					int cmp = com.elrevia.tormelin.gui.model.LocalePickerModel.compareLocale(l,fli, m_collator);
					// The first existing item that sorts after the new locale gives the slot; e.g.
					// inserting between items that sort at 0 and 1 gives index 1.
					if (cmp < 0)
						return i;
				}
			}

			// A locale sorting after every item goes to the end.
			return size;
		}

		/**
		 *	INNER CLASSES BELOW HERE
		 */
		/// <exclude/>
		public class LocaleComboBox_ComboBexModel : com.elrevia.tormelin.gui.model.ITableModel
		{
			private com.elrevia.tormelin.gui.model.ITableColumn m_column;
			[EditorBrowsable(EditorBrowsableState.Never)]
			private LocaleComboBox m_comboBox = null;

			public virtual int getRowCount()
			{
				return m_comboBox.Items.Count;
			}
			public virtual int getColumnCount()
			{
				return 1;
			}
			public virtual com.elrevia.tormelin.gui.model.ITableColumn getTableColumn(int col)
			{
				if (m_column == null)
					m_column = new LocaleComboBox_ComboBexModel_LocaleTableColumn(this);
				return m_column;
			}
			public virtual object getRowObject(int row)
			{
				// No range check: an index outside the item count raises the collection's
				// exception.
				return m_comboBox.Items[row];
			}

			public LocaleComboBox_ComboBexModel(LocaleComboBox comboBox)
			{
				m_comboBox = comboBox;
				m_column = null;
			}

			//---------- ITableColumn Adapter for LocaleComboBox_ComboBexModel ----------
			/// <exclude/>
			public class LocaleComboBox_ComboBexModel_LocaleTableColumn : com.elrevia.tormelin.gui.model.ITableColumn
			{
				[EditorBrowsable(EditorBrowsableState.Never)]
				private LocaleComboBox_ComboBexModel m_tableModel = null;

				public LocaleComboBox_ComboBexModel_LocaleTableColumn(LocaleComboBox_ComboBexModel tableModel)
				{
					m_tableModel = tableModel;
				}

				//---------- ITableColumn implementation: LocaleComboBox_ComboBexModel_LocaleTableColumn methods ----------
				public virtual string getDisplayValue(object rowObject)
				{
					if (rowObject != null)
					{
						if (rowObject is java.util.Locale)
							return com.elrevia.tormelin.gui.model.LocalePickerModel.localeDisplay((java.util.Locale)rowObject);
						else
							return rowObject.ToString();
					}
					return EMPTY;
				}
				public virtual string getColumnDisplayName()
				{
					return EMPTY;
				}
				public virtual com.elrevia.tormelin.gui.model.HAlign getHorizontalAlignment()
				{
					return com.elrevia.tormelin.gui.model.HAlign.LEADING;
				}
				public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object rowObject)
				{
					return null;
				}
				public virtual bool isBold(object rowObject)
				{
					return false;
				}
			};//LocaleComboBox_ComboBexModel_LocaleTableColumn
		};//LocaleComboBox_ComboBexModel
	}
}
