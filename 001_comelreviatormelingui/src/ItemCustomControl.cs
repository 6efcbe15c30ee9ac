/*
 * Shows an item's editable custom properties in a details view and lets the user edit one at a
 * time in a dialog. setItem filters the item type's properties through showProperty, sorts them,
 * records each one's display value, and hands the list to the details view. A double-click or
 * Enter in that view calls editSelectedField, which builds an EditCustomDialog whose editor
 * depends on the property kind. If the user confirms a different value, it is written to the item
 * and the listener is told. setItem must run before the other public methods, because they read
 * the item, the property array and the recorded values that it fills.
 */
using System;
using System.Collections;
using System.ComponentModel;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui
{
	public class ItemCustomControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Holds components whose lifetime follows this control; Dispose releases it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The details view created as a bc instance, so its double-click and Enter handling reach
		/// this control.
		/// </summary>
		private DetailsComponent m_details = null;
		/// <summary>
		/// Compared against display values in verifyRequired to detect a missing required value.
		/// </summary>
		private static System.String EMPTY = "";
		private com.tormelin.ViewMember m_item = null;
		/// <summary>
		/// Names of properties that the item model lays out elsewhere; these are kept out of this
		/// view. Null means nothing is excluded.
		/// </summary>
		private java.util.Vector m_customLayedOutProperties = null;
		/// <summary>
		/// Passed to UserInput when a warning must be shown.
		/// </summary>
		private ErrorHandlerImpl m_handle = null;

		public ItemCustomControl()
		{
			InitializeComponent();
			m_handle = new ErrorHandlerImpl(this);
		}

		/// <summary>
		/// Decides whether a property is listed. Disabled properties never are. For
		/// custom-component or restricted types, header, advanced and calculated properties are
		/// dropped. For other types, only user-defined properties pass, except the two stream-state
		/// property kinds, which return true at once and so skip the custom-layout exclusion. For
		/// example, an enabled user-defined property whose name is in the custom layout list is
		/// hidden.
		/// </summary>
		private bool showProperty(com.tormelin.Property p)
		{
			if (p.isDisabled())
			{
				return false;
			}

			com.tormelin.Type type = p.getType();
			if (SDKTypeUtils.isCustomComponent(type) || SDKTypeUtils.isRestrictedType(type))
			{
				if (p.isHeader() || p.isAdvanced() || p.isCalculated())
				{
					return false;
				}
			}
			else
			{
				if (p is com.tormelin.ChangeRequest.Type.StreamStateProperty || p is com.tormelin.Requirement.Type.StreamStateProperty)
				{
					return true;
				}
				if (!p.isUserDefined())
				{
					return false;
				}
			}
			if (m_customLayedOutProperties != null)
				return !m_customLayedOutProperties.contains(p.getName());
			return true;
		}
		/// <summary>
		/// The filtered, sorted properties shown in the details view; null until setItem runs.
		/// </summary>
		private com.tormelin.Property[] custom = null;
		/// <summary>
		/// Display values captured by setItem, aligned index for index with custom.
		/// </summary>
		private System.String[] m_initValues = null;

		/// <summary>
		/// Builds the shown property list and a snapshot of its values. The sort must happen before
		/// the snapshot so that m_initValues[i] belongs to custom[i], the same order the details
		/// view receives. For example, if three of five properties pass showProperty, both arrays
		/// have length three.
		/// </summary>
		public virtual void setItem(com.tormelin.ViewMember value)
		{
			m_item = value;
			m_customLayedOutProperties = ItemModel.getCustomLayedOutProperties(m_item);
			System.Collections.ArrayList propList = new System.Collections.ArrayList();
			com.tormelin.Property[] plist = (com.tormelin.Property[]) m_item.getType().getProperties().toArray(new com.tormelin.Property[0]);
			for (int i = 0; i < plist.Length; i++)
			{
				com.tormelin.Property p = plist[i];
				if (showProperty(p))
					propList.Add(p);
			}
			custom = new com.tormelin.Property[propList.Count];
			propList.CopyTo(custom);
			QuickSort.sortArray(custom, new PropertySortCompare());
			m_initValues = new System.String[custom.Length];
			int count = 0;
			for (int i = 0; i < custom.Length; i++)
			{
				com.tormelin.Property p = custom[i];
				m_initValues[count] = SDKDisplayNames.getDisplayValue(m_item, p);
				count++;
			}
			m_details.setItem(m_item);
			m_details.setProperties(this.custom);
		}

		/// <summary>
		/// Needs m_item to be set; returns true if the server has any one of the three product
		/// codes.
		/// </summary>
		public virtual bool serverSupportsCustomization()
		{
			//  Customizable if server is Elite, or Enterprise, or has the Cust add-on.
			com.tormelin.Server s = m_item.getServer();
			return s.hasProductCode(com.tormelin.Server.ProductCode.ELITE) 
							|| s.hasProductCode(com.tormelin.Server.ProductCode.ENTERPRISE) 
							|| s.hasProductCode(com.tormelin.Server.ProductCode.CUSTOMIZATION);
		}

		/// <summary>
		/// When doChange is true, verifyRequired runs first and can throw, so no comparison
		/// happens; its true result is ignored. Otherwise each current display value is compared by
		/// string equality with the value recorded at setItem. The record is not refreshed here, so
		/// an edited item keeps reporting true until setItem is called again.
		/// </summary>
		public virtual bool updateCustomProps(bool doChange)
		{
			//  Check to see if the custom properties have been 
			//  modified, and pop up a dialog for each that has changed
			//  and require the user to input something.
 			if (doChange)
				verifyRequired();
			
			bool changed = false;

			int count = 0;
			for (int i = 0; i < this.custom.Length; i++)
			{
				com.tormelin.Property prop = custom[i];
				System.String displayValue = SDKDisplayNames.getDisplayValue(m_item, prop);
				if (!(displayValue.Equals(m_initValues[count])))
					changed = true;
				count++;
			}
			return changed;
		}

		/// <summary>
		/// Checks properties in sorted order and throws for the first required one whose display
		/// value is the empty string. It returns true whenever it returns at all, so false never
		/// comes back.
		/// </summary>
		public virtual bool verifyRequired()
		{
			//this will only throw the exception if the required property is empty
			for (int i = 0; i < this.custom.Length; i++)
			{
				com.tormelin.Property prop = custom[i];
				System.String displayValue = SDKDisplayNames.getDisplayValue(m_item, prop);

				if (displayValue.Equals(EMPTY) && prop.isRequired())
				{
					throw new com.elrevia.tormelin.gui.model.BasicClientException(Res.formatKey(gui.ResIDs.CUSTOM_PROP_REQUIRED_WARNING_MSG, new System.String[] { SDKDisplayNames.getPropertyDisplayName(prop) }));
				}
			}
			return true;
		}

		/// <summary>
		/// The single listener told about property changes made through the edit dialog; null means
		/// no one is told.
		/// </summary>
		private ItemModelListener m_listener = null;

		/// <summary>
		/// Replaces any previous listener rather than adding to a list.
		/// </summary>
		public virtual void addWorkflowListener(ItemModelListener listener)
		{
			m_listener = listener;
		}

		/**
		 * Clean up any resources being used.
		 */
		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}
		
		#region Component Designer generated code
		/**
		 * Required method for Designer support - do not modify
		 * the contents of this method with the code editor.
		 */
		private void InitializeComponent()
		{
			if (components != null)
			{
				components.Dispose();
				components = null;
			}
			this.components = new System.ComponentModel.Container();
			if (m_details != null)
			{
				m_details.Dispose();
				m_details = null;
			}
			this.m_details = new ItemCustomControl.bc(this);
			this.m_details.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_details.Location = new System.Drawing.Point(0, 0);
			this.m_details.Name = "DetailsComponent1";

			this.Name = "ItemCustomControl";
			this.SuspendLayout();
			wipeOutControls();
			
			this.Controls.Add(this.m_details);

			int width = m_details.ClientSize.Width + 5;
			int height = m_details.ClientSize.Height + 5;
			this.ClientSize = new System.Drawing.Size(width, height);

			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Disposes each child control by index up to the count taken at the start, then empties
		/// the collection, so InitializeComponent adds the details view to a cleared control.
		/// </summary>
		private void wipeOutControls()
		{
			System.Windows.Forms.Control.ControlCollection controlCollection =  this.Controls;
			int count = controlCollection.Count;
			
			for (int i=0; i<count; i++)
			{
				System.Windows.Forms.Control control = controlCollection[i];
				control.Dispose();
			}
			controlCollection.Clear();
		}
		
		/// <summary>
		/// Details view subclass that sends double-click and Enter to the enclosing control's
		/// editSelectedField.
		/// </summary>
		public class bc : com.elrevia.tormelin.gui.DetailsComponent
		{
			public override void handleDoubleClick()
			{
				outerInstance.editSelectedField();
			}

			/// <summary>
			/// Returns true after the edit attempt, whatever the dialog outcome.
			/// </summary>
			public override bool handleEnterPressed()
			{
				outerInstance.editSelectedField();
				return true;
			}
			public bc(ItemCustomControl enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void  InitBlock(ItemCustomControl enclosingInstance)
			{
				this.outerInstance = enclosingInstance;
			}
			private ItemCustomControl outerInstance;
		}

		/// <summary>
		/// Edit the currently selected detail.
		/// </summary>
		private void editSelectedField()
		{
			// Only a single selected Property is editable; any other selection, or none, does
			// nothing.
			object selection = m_details.getSingleSelection();
			if (selection != null && selection is com.tormelin.Property)
			{
				if (serverSupportsCustomization())
				{
					com.tormelin.Property p = (com.tormelin.Property) selection;
					object initialValue = m_item.getValue(p);
					// A one-element array lets the dialog constructor report back; it is set to
					// false when the property kind cannot be edited and a warning has already been
					// shown.
					bool[] showDialog = new bool[] {true};
					ItemCustomControl.EditCustomDialog dialog = new EditCustomDialog(this, m_item, p, showDialog);
					if (showDialog[0])
					{
						dialog.ShowDialog(this);
						// The value is written only on OK and only when it differs from the value
						// read before the dialog opened, so confirming an unchanged value does not
						// refresh the view or notify the listener.
						if (dialog.getIsOK() && !(object.Equals(initialValue, dialog.getValue())))
						{
							m_item.setValue(p, dialog.getValue());
							m_details.fireStructureChanged();
							if (m_listener != null && m_item != null)
								m_listener.propertyChanged(p, dialog.getValue());
						}
					}
					// Runs on both paths, so a dialog that was built but never shown is still
					// disposed.
					dialog.Dispose();
				}
				else
				{
					UserInput.showWarning(m_handle, Res.getString(ResIDs.CUSTOMIZATION_DISABLED_ERROR_MSG));
				}
			}
		}

		//class inherits from OKCancelDialog
		class EditCustomDialog : OkCancelDialog
		{
			/// <summary>
			/// The editor control whose kind depends on the property; it stays null when the
			/// property kind is unsupported.
			/// </summary>
			private System.Windows.Forms.Control m_value = null;
			private com.tormelin.Property m_prop = null;
			/// <summary>
			/// Created only for date and date-time properties; checkbox_Click and getValue rely on
			/// it being set for those kinds.
			/// </summary>
			System.Windows.Forms.CheckBox m_dateCheckBox = null;
			/// <summary>
			/// Date editor helper for date properties; getValue reads the chosen date from it.
			/// </summary>
			CustomDateControl cdc;
			private ItemCustomControl outerInstance;

			public EditCustomDialog(ItemCustomControl enclosingInstance, com.tormelin.ViewMember item, com.tormelin.Property prop, bool[] showDialog)
									: base (EMPTY)//hack to diff the constructor for the property edit dialog
			{
				// Must come before initCustomDialog, which reads outerInstance in the date,
				// enumerated, fallback and warning branches.
				InitBlock(enclosingInstance);
				initCustomDialog(item, prop, showDialog);
			}

			private void InitBlock(ItemCustomControl enclosingInstance)
			{
				this.outerInstance = enclosingInstance;
			}

			/// <summary>
			/// Puts keyboard focus in the editor control when the dialog loads.
			/// </summary>
			protected override void OnLoad(System.EventArgs e)
			{
				setFocusControl(m_value);
			}

			/// <summary>
			/// Builds a top strip with the property's display name and, below it, a group box
			/// holding the editor for the property kind. Text gets a resizable, larger dialog.
			/// Integers, longs and doubles get an up-down box. Dates get a checkbox plus a date
			/// editor. Enumerated values get a combo of codes. Time span, object array, content,
			/// map and object properties show a warning, clear showDialog[0] and return before
			/// anything is added. Every other kind is read as an Integer and edited with a combo.
			/// </summary>
			public virtual void initCustomDialog(com.tormelin.ViewMember item, com.tormelin.Property prop, bool[] showDialog)
			{
				this.Text = Res.getString(ResIDs.EDIT_CUSTOM_PROP_DIALOG_TITLE);

				//  Under some circumstances it must be changeable
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

				m_prop = prop;

				m_dateCheckBox = null;

				// Setup mainPanel
				System.Windows.Forms.UserControl mainPanel = new System.Windows.Forms.UserControl();
				mainPanel.Name = "mainPanel";
				mainPanel.Location = new System.Drawing.Point(0, 0);

				// Setup subTopPanel
				System.Windows.Forms.UserControl subTopPanel = new System.Windows.Forms.UserControl();
				subTopPanel.Name = "subTopPanel";
				subTopPanel.Size = new System.Drawing.Size(300, 28);
				subTopPanel.Location = new System.Drawing.Point(0, 0);
				subTopPanel.Dock = System.Windows.Forms.DockStyle.Top;

				// Setup subBottomPanel
				System.Windows.Forms.UserControl subBottomPanel = new System.Windows.Forms.UserControl();
				subBottomPanel.Name = "subBottomPanel";
				subBottomPanel.Location = new System.Drawing.Point(0, 0);
				subBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;

				// Setup group box
				System.Windows.Forms.GroupBox groupBox = new System.Windows.Forms.GroupBox();
				groupBox.Text = Res.getActionInfo(ResIDs.ITEM_CUSTOM_VALUE_LABEL_ACTION).getText();
				groupBox.Name = "groupBox";
				groupBox.Location = new System.Drawing.Point(6, 6);
				groupBox.Dock = System.Windows.Forms.DockStyle.Fill;

				System.Windows.Forms.Label fieldLabel = new System.Windows.Forms.Label();
				fieldLabel.Text = Res.getActionInfo(ResIDs.ITEM_CUSTOM_DISPLAY_NAME_LABEL_ACTION).getText();
				fieldLabel.Name = "fieldLabel";
				fieldLabel.Size = new System.Drawing.Size(80, 16);
				fieldLabel.Location = new System.Drawing.Point(6, 6);

				System.Windows.Forms.Label field = new System.Windows.Forms.Label();
				field.Text = SDKDisplayNames.getPropertyDisplayName(prop);
				field.Name = "field";
				field.Size = new System.Drawing.Size(200, 16);
				field.Location = new System.Drawing.Point(86, 6);

				if (prop is com.tormelin.TextProperty)
				{
					this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;

					mainPanel.Size = new System.Drawing.Size(420, 320);
					subBottomPanel.Size = new System.Drawing.Size(400, 272);
					groupBox.Size = new System.Drawing.Size(400, 272);
					
					TormeLinRichTextBox stbox = new TormeLinRichTextBox();
					stbox.Text = SDKDisplayNames.getDisplayValue(item, prop);
					stbox.Multiline = true;
					stbox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
					stbox.AcceptsTab = false;
					stbox.WordWrap = true;
					// Caps typed text at the property's own maximum length.
					stbox.MaxLength = ((com.tormelin.TextProperty) prop).getMaxLength();
					stbox.Dock = System.Windows.Forms.DockStyle.Fill;
					m_value = stbox;
					m_value.Name = "m_value";
					groupBox.Controls.Add(m_value);
				}
				else if (prop is com.tormelin.IntegerProperty || prop is com.tormelin.LongIntegerProperty)
				{
					mainPanel.Size = new System.Drawing.Size(320, 100);
					subBottomPanel.Size = new System.Drawing.Size(300, 50);
					groupBox.Size = new System.Drawing.Size(300, 50);
					
					System.Object value_Renamed = item.getValue(prop);
					System.Windows.Forms.NumericUpDown nTextBox = new System.Windows.Forms.NumericUpDown();
					nTextBox.ThousandsSeparator = false;
					// Entry is limited to the 32-bit signed range unless the stored value is a Long.
					nTextBox.Minimum = System.Int32.MinValue;
					nTextBox.Maximum = System.Int32.MaxValue;
					nTextBox.Size = new System.Drawing.Size(200, 24);
					nTextBox.Dock = System.Windows.Forms.DockStyle.Bottom;
					// If the stored value is neither Integer nor Long, the box keeps its default
					// value.
					if (value_Renamed is java.lang.Integer)
					{
						int _val = ((java.lang.Integer) value_Renamed).intValue();
						nTextBox.Value = _val;
					}
					// The range is widened before Value is assigned, because NumericUpDown rejects
					// values outside Minimum and Maximum. For example, a Long of 5,000,000,000
					// exceeds Int32.MaxValue (2,147,483,647) and is accepted only after widening.
					if (value_Renamed is java.lang.Long)
					{
						long _val = ((java.lang.Long) value_Renamed).longValue();
						nTextBox.Minimum = System.Int64.MinValue;
						nTextBox.Maximum = System.Int64.MaxValue;
						nTextBox.Value = _val;
					}
					m_value = nTextBox;
					m_value.Name = "m_value";
					groupBox.Controls.Add(m_value);
				}
				else if (prop is com.tormelin.DoubleProperty)
				{
					mainPanel.Size = new System.Drawing.Size(320, 100);
					subBottomPanel.Size = new System.Drawing.Size(300, 50);
					groupBox.Size = new System.Drawing.Size(300, 50);
					
					System.Object value_Renamed = item.getValue(prop);
					System.Windows.Forms.NumericUpDown dTextBox = new System.Windows.Forms.NumericUpDown();
					dTextBox.ThousandsSeparator = true;
					dTextBox.Minimum = System.Decimal.MinValue;
					dTextBox.Maximum = System.Decimal.MaxValue;
					dTextBox.Size = new System.Drawing.Size(200, 24);
					dTextBox.Dock = System.Windows.Forms.DockStyle.Bottom;
					// A stored value that is not a Double leaves the box at its default.
					if (value_Renamed is java.lang.Double)
					{
						java.lang.Double _val = (java.lang.Double) value_Renamed;
						dTextBox.Value = (decimal) _val.doubleValue();
					}
					m_value = dTextBox;
					m_value.Name = "m_value";
					groupBox.Controls.Add(m_value);
				}
				else if (prop is com.tormelin.DateTimeProperty || prop is com.tormelin.DateProperty)
				{
					mainPanel.Size = new System.Drawing.Size(320, 100);
					subBottomPanel.Size = new System.Drawing.Size(300, 50);
					groupBox.Size = new System.Drawing.Size(300, 50);

					bool itemExists = true;
					com.tormelin.util.DateTime currentDate = (com.tormelin.util.DateTime) outerInstance.m_item.getValue(prop);
					// An OA time of 0.0 means no date is set: the checkbox starts unchecked and
					// the editor disabled. getValue writes 0.0 back when the box is cleared, so
					// the same rule holds in both directions.
					if (currentDate.toOATime() == 0.0)
					{
						itemExists = false;
					}

					m_dateCheckBox = new System.Windows.Forms.CheckBox();
					m_dateCheckBox.Name = "m_dateCheckBox";
					m_dateCheckBox.Checked = itemExists;
					m_dateCheckBox.Size = new System.Drawing.Size(22, 32);
					m_dateCheckBox.Click += new System.EventHandler(this.checkbox_Click);
					m_dateCheckBox.Location = new System.Drawing.Point(16, 16);

					cdc = new CustomDateControl("Both");
					cdc.setPropertyAtt(prop.getName());
					cdc.setControlValue(item, false);

					m_value = (System.Windows.Forms.UserControl) (object) cdc.getControl();
					m_value.Enabled = itemExists;
					m_value.Size = new System.Drawing.Size(225, 32);
					m_value.Location = new System.Drawing.Point(56, 16);
					m_value.Name = "m_value";

					groupBox.Controls.Add(m_dateCheckBox);
					groupBox.Controls.Add(m_value);
				}
				else if (prop is com.tormelin.EnumeratedProperty)
				{
					mainPanel.Size = new System.Drawing.Size(320, 100);
					subBottomPanel.Size = new System.Drawing.Size(300, 50);
					groupBox.Size = new System.Drawing.Size(300, 50);
					
					com.tormelin.EnumeratedValue[] enumVals = outerInstance.m_item.getEnumeratedValues(prop);
					// The combo offers the codes of the values the item allows for this property,
					// not the property type's full list.
					int[] enumValIDs = SDKTypeUtils.getCodes(enumVals);
					ComboPropertyEditor combo = new ComboPropertyEditor();
					combo.setModel(new EnumPropertyEditorModel(prop, enumValIDs));
					combo.Dock = System.Windows.Forms.DockStyle.Bottom;
					m_value = combo;
					m_value.Size = new System.Drawing.Size(200, 24);
					m_value.Name = "m_value";
					groupBox.Controls.Add(m_value);
				}
				else if (prop is com.tormelin.TimeSpanProperty)
				{
					UserInput.showWarning(outerInstance.m_handle, Res.getString(ResIDs.CUSTOMIZATION_DISABLED_ERROR_MSG));
					showDialog[0] = false;
					return ;
				}
				else if (prop is com.tormelin.ObjectArrayProperty)
				{
					UserInput.showWarning(outerInstance.m_handle, Res.getString(ResIDs.CUSTOMIZATION_DISABLED_ERROR_MSG));
					showDialog[0] = false;
					return ;
				}
				else if (prop is com.tormelin.ContentProperty)
				{
					UserInput.showWarning(outerInstance.m_handle, Res.getString(ResIDs.CUSTOMIZATION_DISABLED_ERROR_MSG));
					showDialog[0] = false;
					return ;
				}
				else if (prop is com.tormelin.MapProperty)
				{
					UserInput.showWarning(outerInstance.m_handle, Res.getString(ResIDs.CUSTOMIZATION_DISABLED_ERROR_MSG));
					showDialog[0] = false;
					return ;
				}
				else if (prop is com.tormelin.ObjectProperty)
				{
					UserInput.showWarning(outerInstance.m_handle, Res.getString(ResIDs.CUSTOMIZATION_DISABLED_ERROR_MSG));
					showDialog[0] = false;
					return ;
				}
				else
				{
					mainPanel.Size = new System.Drawing.Size(320, 100);
					subBottomPanel.Size = new System.Drawing.Size(300, 50);
					groupBox.Size = new System.Drawing.Size(300, 50);

					// Every property kind not matched above is assumed to store an Integer, which
					// seeds the combo's model together with the item's server.
					java.lang.Integer value_Renamed = (java.lang.Integer) outerInstance.m_item.getValue(prop);
					ComboPropertyEditor combo = new ComboPropertyEditor();
					combo.setModel(new com.elrevia.tormelin.gui.model.UserPropertyEditorModel(outerInstance.m_item.getServer(), value_Renamed.intValue()));
					combo.Dock = System.Windows.Forms.DockStyle.Bottom;
					m_value = combo;
					m_value.Size = new System.Drawing.Size(200, 24);
					m_value.Name = "m_value";
					groupBox.Controls.Add(m_value);
				}

				subTopPanel.Controls.Add(fieldLabel);
				subTopPanel.Controls.Add(field);
				subBottomPanel.Controls.Add(groupBox);
				mainPanel.Controls.Add(subTopPanel);
				mainPanel.Controls.Add(subBottomPanel);

				// Places the built panel in the centre area of the OK/Cancel dialog.
				this.addCenterControl(mainPanel);

				FormLayoutEngine layout = new FormLayoutEngine();
				layout.SetEnabled(mainPanel, true);
			}

			/// <summary>
			/// Enables the date editor only while the checkbox is ticked; it is wired only in the
			/// date branch, where both controls exist.
			/// </summary>
			public virtual void checkbox_Click(System.Object sender, System.EventArgs ea)
			{
				m_value.Enabled = m_dateCheckBox.Checked;
			}

			/// <summary>
			/// The value the editor holds, in the form the item stores for the property: text, a
			/// boxed number, a date (OA time 0.0 when the date box is cleared), or the chosen code.
			/// </summary>
			public virtual System.Object getValue()
			{
				// The checks follow the same kind order as initCustomDialog. Enumerated and
				// fallback kinds reach the final combo branch. Unsupported kinds never get here,
				// because their dialog is not shown.
				if (m_prop is com.tormelin.TextProperty)
					return m_value.Text;
				if (m_prop is com.tormelin.IntegerProperty)
					return new java.lang.Integer((int) ((System.Windows.Forms.NumericUpDown) m_value).Value);
				if (m_prop is com.tormelin.LongIntegerProperty)
					return new java.lang.Long((long) ((System.Windows.Forms.NumericUpDown) m_value).Value);
				if (m_prop is com.tormelin.DoubleProperty)
					return new java.lang.Double((double) ((System.Windows.Forms.NumericUpDown) m_value).Value);
				if (m_prop is com.tormelin.DateTimeProperty || m_prop is com.tormelin.DateProperty)
					return new com.tormelin.util.DateTime(m_dateCheckBox.Checked ? cdc.getDateTime() : 0.0);
				return new java.lang.Integer(((ComboPropertyEditor) m_value).getSelectedValue());
			}
		}
	}
}
