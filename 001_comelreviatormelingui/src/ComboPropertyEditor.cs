/*
 * Wraps a model of integer values and their display strings in either a drop-down ComboBox or a
 * ListBox, chosen by m_isCombo. setModel stores the model and calls init, which fills the chosen
 * control from the model's display strings and selects the model's initial index, falling back to
 * the first entry. Selection is read and written as model values, translated through the model's
 * index lookups. restrictValues rebuilds the items and keeps the current value where it can. Both
 * controls share one type-ahead state, so keys typed within 300 ms extend a single search prefix.
 */
#region Imports
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
#endregion

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// maintains state through model and view
	/// model contains methods for converting to/from ints
	/// and string reps.
	/// </summary>
	public class ComboPropertyEditor : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container  components = null;
		private System.Windows.Forms.ComboBox    comboBox;
		private System.Windows.Forms.ListBox     listBox;
		/// <summary>
		/// Accumulated type-ahead prefix; it is reset to the latest character alone when 300 ms or
		/// more pass between keys.
		/// </summary>
		private System.String                    lastSearch;
		/// <summary>
		/// Time of the previous key press in DateTime ticks (100 ns units), compared with the next
		/// key to decide whether to extend lastSearch.
		/// </summary>
		private long                             ticks_last;
		/// <summary>
		/// Index of the last type-ahead match, or -1 when the last search found nothing; the next
		/// search starts from here.
		/// </summary>
		private int                              curr_index;
		/// <summary>
		/// Read by init and every accessor to pick the combo or list path; setIsCombo must be
		/// called before setModel because init builds only one of the two controls.
		/// </summary>
		private bool                             m_isCombo;
		public com.elrevia.tormelin.gui.model.ComboPropertyEditorModel
			m_model;

		public ComboPropertyEditor()
		{
			InitializeComponent();
			lastSearch   = "";
			ticks_last   = DateTime.Now.Ticks;
			curr_index   = -1;
			m_isCombo = true;
		}

		public virtual bool getIsCombo() { return m_isCombo; }
		public virtual void setIsCombo(bool val) { m_isCombo = val; }

		public virtual com.elrevia.tormelin.gui.model.ComboPropertyEditorModel getModel()
		{
			return m_model;
		}

		public virtual void setModel(com.elrevia.tormelin.gui.model.ComboPropertyEditorModel
				 value)
		{
			m_model = value;
			init();
		}

		public virtual void init()
		{
			// The model is initialised before any of its display values or indexes are read.
			m_model.init();
			int w,h;
			int index;
			if (m_isCombo)
			{
				comboBox = new EditorComboBox
					(this);
				comboBox.Items.AddRange(m_model.getDisplayValues());
				index = -1;
				Object temp_object = m_model.getIndexesForInitialValue();
				int[] temp_int_array = ((int[])temp_object);
				// Only the first entry of the initial-index array is used; an empty array leaves
				// index at -1.
				if (temp_int_array.Length > 0)
					index = temp_int_array[0];
				if (index != -1)
					comboBox.SelectedIndex = index;
				else
				{
					// With no initial index, the first item is selected only when the model has
					// values, so an empty model leaves the control with no selection.
					temp_object = m_model.getValues();
					temp_int_array = ((int[])temp_object);
					if (temp_int_array.Length > 0)
						comboBox.SelectedIndex = 0;
				}
				// DropDownList prevents free text entry, so the control can only show one of the
				// model's entries.
				comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

				//Register to watch for keyPressed events for the combobox.
				comboBox.KeyPress += new KeyPressEventHandler(this.comboBox_KeyPressed);

				this.SuspendLayout();

				comboBox.Dock = DockStyle.Fill;
				comboBox.Location = new Point(0, 0);
				comboBox.Name = "comboBox";

				this.Controls.Add(comboBox);
				this.Name = "ComboPropertyEditor";
				// The editor is sized 5 pixels larger than its child in each direction.
				w = comboBox.Size.Width + 5;
				h = comboBox.Size.Height + 5;
				this.Size = new System.Drawing.Size(w,h);
				this.ResumeLayout(false);
			}
			else
			{
				listBox = new ListBox();
				listBox.Items.AddRange(m_model.getDisplayValues());
				listBox.SelectionMode = SelectionMode.One;
				listBox.KeyPress += new KeyPressEventHandler(this.listBox_KeyPressed);

				index = -1;
				Object temp_object = m_model.getIndexesForInitialValue();
				int[] temp_int_array = ((int[])temp_object);
				if (temp_int_array.Length > 0)
					index = temp_int_array[0];
				if (index != -1)
					listBox.SelectedIndex = index;
				else
				{
					temp_object = m_model.getValues();
					temp_int_array = ((int[])temp_object);
					if (temp_int_array.Length > 0)
						listBox.SelectedIndex = 0;
				}

				this.SuspendLayout();

				listBox.Dock = DockStyle.Fill;
				listBox.Location = new Point(0, 0);
				listBox.Name = "listBox1";
				this.Controls.Add(listBox);
				this.Name = "ComboPropertyEditor";
				w = listBox.Size.Width + 5;
				h = listBox.Size.Height + 5;
				this.Size = new System.Drawing.Size(w,h);
				this.ResumeLayout(false);
			}
		}

		private void layoutControl(Control control, String constraints)
		{
			FormLayoutEngine engine = new FormLayoutEngine();
			engine.setConstraints(constraints);
			engine.SetEnabled(control, true);
		}

		/**
		 * sets selection to closest entry
		 * starting with char key
		 */
		private void firstComboSelection(char key)
		{
			// Picks the first display string whose lowercased first character sorts at or after
			// the key, skipping empty strings. For names apple and cherry with key 'B', 'b' is
			// past 'a' but not past 'c', so cherry is selected. If no entry qualifies, the
			// selection is left unchanged.
			char c = Char.ToLower(key);
			System.String[] names = m_model.getDisplayValues();
			System.String s;
			int max = names.Length;
			for (int i = 0;i < max;i++)
			{
				s = names[i];
				if ((s.Length > 0) &&
					(java.lang.Character.toLowerCase(s[0]) >=
					c))
				{
					comboBox.SelectedItem = s;
					break;
				}
			}
		}

		public virtual void restrictValues(int[] possibleValues)
		{
			// The current value is captured before the model is restricted, because item indexes
			// change afterwards. If value 7 was selected and the new values are 3 and 7,
			// getIndexFor(7) finds its new position and it stays selected.
			int currSetting=getSelectedValue();
			m_model.restrictValues(possibleValues);
			System.String[] entries=m_model.getDisplayValues();
			if (m_isCombo)
			{
				// The selection is cleared before the items are replaced. If the old value is not
				// among the new values, the first entry is selected whenever possibleValues is
				// non-empty.
				comboBox.SelectedIndex = -1;
				comboBox.Items.Clear();
				comboBox.Items.AddRange(entries);
				int newVal=m_model.getIndexFor(currSetting);
				if (newVal!=-1)
					comboBox.SelectedIndex = newVal;
				else
				{
					int[] temp_int_array = possibleValues;
					if (temp_int_array.Length > 0)
						comboBox.SelectedIndex = 0;
				}
			}
			else //listBox
			{
				listBox.Items.Clear();
				listBox.Items.AddRange(entries);
				int newVal=m_model.getIndexFor(currSetting);
				if (newVal!=-1)
					listBox.SelectedIndex = newVal;
				else
				{
					int[] temp_int_array = possibleValues;
					if (temp_int_array.Length > 0)
						listBox.SelectedIndex = 0;
				}
			}
		}

		public virtual void setEnabled(bool value)
		{
			if (m_isCombo)
				comboBox.Enabled = value;
			else
				listBox.Enabled = value;
		}

		public virtual bool getEnabled()
		{
			if (m_isCombo)
				return comboBox.Enabled;
			else
				return listBox.Enabled;
		}

		public virtual void setSelectedValue(int val)
		{
			// A value the model does not know maps to -1, which clears the selection.
			int index=m_model.getIndexFor(val);
			if (m_isCombo)
				comboBox.SelectedIndex = index;
			else
				listBox.SelectedIndex = index;
		}

		public virtual int getSelectedValue()
		{
			int selectedIndex=0;
			if (m_isCombo)
				selectedIndex=comboBox.SelectedIndex;
			else
				selectedIndex=listBox.SelectedIndex;
			// No selection is reported as 0. Otherwise the selected index is mapped to the model
			// value at the same position.
			if (selectedIndex==-1)
				return 0;
			else
			{
				Object temp_object = m_model.getValues();
				int[] temp_int_array;
				temp_int_array = ((int[])temp_object);
				return temp_int_array[selectedIndex];
			}
		}

		public virtual System.Drawing.Image getImageForIndex(int index)
		{
			int[] values = m_model.getValues();
			// Out-of-range indexes and a null values array yield null, so no image is returned for
			// that row.
			if (values != null && index >= 0 && index < values.Length)
			{
				int value_Renamed = values[index];
				com.elrevia.tormelin.gui.view.IconInfo icon = m_model.getValueIcon(value_Renamed);
				return IconCache.getIcon(icon);
			}

			return null;
		}

		/// <summary>
		/// Combo box subclass whose getImage delegates to the owning editor, which looks up the
		/// model's icon for the value at that row through IconCache.
		/// </summary>
		public class EditorComboBox : ComboBoxEx2
		{
			private ComboPropertyEditor editor;

			public EditorComboBox(ComboPropertyEditor editor)
			{
				this.editor = editor;
			}

			public override Image getImage(int index)
			{
				return editor.getImageForIndex(index);
			}
		}

		/// <summary>
		/// Sets the raw control index without going through the model; -1 clears the selection.
		/// </summary>
		public virtual void setSelectedIndex(int val)
		{
			if (m_isCombo)
				comboBox.SelectedIndex = val;
			else
				listBox.SelectedIndex = val;
		}

		public virtual int getInitialValue()
		{
			Object temp_object = m_model.getInitialValue();
			int[] temp_int_array;
			temp_int_array = ((int[])temp_object);
			// Returns the first element of the model's initial value array; an empty array throws
			// IndexOutOfRangeException.
			return temp_int_array[0];
		}

		public virtual System.Windows.Forms.ComboBox getComboBox()
		{
			return comboBox;
		}

		public virtual System.Windows.Forms.ListBox getListBox()
		{
			return listBox;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		/// <summary>
		/// Type-ahead for the combo box. The key is marked handled so the control does not also
		/// process the character itself. A carriage return is swallowed without touching the search
		/// state.
		/// </summary>
		public virtual void comboBox_KeyPressed(System.Object sender, System.Windows.Forms.KeyPressEventArgs kea)
		{
			System.Char c = kea.KeyChar;
			kea.Handled=true;
			const char NL = '\r';
			if (c== NL)
			{
				// CR encountered - ignore
				return;
			}

			long curr_ticks;
			curr_ticks = DateTime.Now.Ticks;
			long elapsed_ms;
			// Ticks are 100 ns, so dividing by 10,000 gives milliseconds. Keys 'b' then 'o' typed
			// 200 ms apart search for "bo"; a key after 300 ms or more starts a new prefix.
			elapsed_ms = (curr_ticks-ticks_last)/10000;

			if (elapsed_ms < 300)
			{
				lastSearch = new java.lang.StringBuffer().append(lastSearch).append((new String(c,1))).ToString();
			}
			else
				lastSearch=new String (c, 1);

			int found=-1;
			// A stored match index outside the current item range, for example after
			// restrictValues replaced the items, falls back to a search from the start.
			if (curr_index < 0 || curr_index >= comboBox.Items.Count)
				found=comboBox.FindString(lastSearch);
			else
			{
				// FindString does case-insensitive prefix matching. With a start index it searches
				// the items after curr_index, and the whole list is searched if that finds
				// nothing.
				found=comboBox.FindString(lastSearch,curr_index);
				if (found < 0)
					found = comboBox.FindString(lastSearch);
			}

			if (found >= 0)
				comboBox.SelectedIndex = found;

			// A failed search stores -1 in curr_index, so the next key searches from the top; the
			// selection itself is left as it was.
			ticks_last = curr_ticks;
			curr_index = found;
		}

		/// <summary>
		/// Same type-ahead as comboBox_KeyPressed, applied to the list box and sharing lastSearch,
		/// ticks_last and curr_index with it.
		/// </summary>
		public virtual void listBox_KeyPressed(System.Object sender, System.Windows.Forms.KeyPressEventArgs kea)
		{
			System.Char c = kea.KeyChar;
			kea.Handled=true;
			const char NL = '\r';
			if (c== NL)
			{
				// CR encountered - ignore
				return;
			}

			long curr_ticks;
			curr_ticks = DateTime.Now.Ticks;
			long elapsed_ms;
			elapsed_ms = (curr_ticks-ticks_last)/10000;

			if (elapsed_ms < 300)
			{
				lastSearch = new java.lang.StringBuffer().append(lastSearch).append((new String(c,1))).ToString();
			}
			else
				lastSearch=new String (c, 1);

			int found=-1;
			if (curr_index < 0 || curr_index >= listBox.Items.Count)
				found=listBox.FindString(lastSearch);
			else
			{
				found=listBox.FindString(lastSearch,curr_index);
				if (found < 0)
					found = listBox.FindString(lastSearch);
			}

			if (found >= 0)
				listBox.SelectedIndex = found;

			ticks_last = curr_ticks;
			curr_index = found;
		}
	}
}
