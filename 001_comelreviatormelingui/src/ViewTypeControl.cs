/*
 * Wizard page where the user picks a view type from a combo box, reads its description, and enters
 * a name and description for the new view. setParentView rebuilds a basic list in the combo box
 * and a separate advanced list, based on the parent view's reference, read-only and tip flags,
 * then selects the first entry. Ticking the advanced check box merges the advanced entries into
 * the combo box; clearing it takes them out again. Each selection change refreshes the description
 * box and notifies the listener given to addActionListener. setParentView must run before
 * canProceed, because checkDerivedViews reads the stored parent view.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin.gui;
using com.tormelin;
using Label = System.Windows.Forms.Label;

namespace com.elrevia.tormelin.gui
{
	public class ViewTypeControl : WizardControl
	{
		//
		// Data members
		//

		private const string INITIALIZE_COMMAND = "initialize";
		private const string VIEW_TYPE = "View Type";
		private const string EMPTY_STRING = "";
		private const string ONE_SPACE_STRING	= " ";

		/// <summary>
		/// The type ids, one per kind of view; isAdvancedType and setViewType match on them.
		/// </summary>
		public static int BRANCH_ALL = 0;
		public static int BRANCH_NONE = 1;
		public static int REFERENCE = 2;
		public static int READ_ONLY = 3;
		public static int NON_DERIVED = 4;
		public static int BRANCH_ALL_FLOAT = 5;

		private ComboBox m_typeBox;
		private TormeLinRichTextBox m_typeDescription;
		private TormeLinRichTextBox m_name;
		private TormeLinRichTextBox m_description;
		private com.tormelin.View m_view;
		private CheckBox m_advancedCheckBox;
		/// <summary>
		/// Advanced entries appear in m_typeBox only while m_advancedCheckBox is checked;
		/// setParentView rebuilds this list for each parent view.
		/// </summary>
		private System.Collections.ArrayList m_advancedTypesList;
		private	ErrorHandlerImpl m_handler;

		/// <summary>
		/// Called from initialize; m_typeListener, below, is called on every selection change
		/// instead.
		/// </summary>
		private WizardInitListener m_initListener = null;
		private WizardInitListener m_typeListener = null;

		//
		// Constructors
		//

		public ViewTypeControl() : base()
		{
			// Passed to the UserInput warnings raised in canProceed.
			m_handler = new ErrorHandlerImpl(this);
			InitializeComponent();
			engine.SetEnabled(this, true);
			// Each control's top is tied to the form or the bottom of the control above it.
			// m_description's bottom is pinned to the form, so it takes whatever height remains.
			// The names are the Name values given in InitializeComponent.
			engine.setConstraints(
				"label.left=form.left+6, label.top=form.top+6, " +
				"typeLabel.left=form.left+6, typeLabel.top=label.bottom+12, " +
				"m_typeBox.left=form.left+6, m_typeBox.top=typeLabel.bottom+1, m_typeBox.right=form.right-6, " +
				"m_typeDescription.left=form.left+6, m_typeDescription.top=m_typeBox.bottom+6, m_typeDescription.right=form.right-6, " +
				"m_advancedCheckBox.right=form.right-6,m_advancedCheckBox.top=m_typeDescription.bottom," +
				"nameLabel.left=form.left+6, nameLabel.top=m_advancedCheckBox.bottom+12, " +
				"m_name.left=form.left+6, m_name.top=nameLabel.bottom+1, m_name.right=form.right-6, " +
				"descLabel.left=form.left+6, descLabel.top=m_name.bottom+12, " +
				"m_description.left=form.left+6, m_description.top=descLabel.bottom+1, m_description.right=form.right-6, m_description.bottom=form.bottom-6");

			TabOrder.setTabOrder(
				"label, typeLabel, m_typeBox, m_typeDescription, nameLabel, m_name, descLabel, m_description", this);

		}

		//
		// InitializeComponent function
		//

		public virtual void InitializeComponent() 
		{
			this.SuspendLayout();

			Label label = new Label();
			{
				ActionInfo info = Res.getActionInfo(ResIDs.VIEW_TYPE_PANEL_WELCOME_LABEL_ACTION);
				label.Text = info.getText();
			}
			label.Name = "label";
			label.BackColor = background;
			label.Location = new Point(0, 0);
			label.Size = new Size(80, 16);
			
			Label typeLabel = new Label();
			{
				ActionInfo info = Res.getActionInfo(ResIDs.VIEW_TYPE_PANEL_SELECT_TYPE_LABEL_ACTION);
				typeLabel.Text = info.getText();
			}
			typeLabel.Name = "typeLabel";
			typeLabel.BackColor = background;
			typeLabel.Location = new Point(0, 0);
			typeLabel.Size = new Size(80, 16);

			m_typeBox = new ComboBox();
			m_typeBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_typeBox.Items.Add(new ViewType(this, BRANCH_ALL,	Res.getString(ResIDs.VIEW_TYPE_BRANCH_ALL_DISPLAY),	Res.getString(ResIDs.VIEW_TYPE_BRANCH_ALL_DESCRIPTION)));
			m_typeBox.Items.Add(new ViewType(this, BRANCH_NONE,	Res.getString(ResIDs.VIEW_TYPE_BRANCH_NONE_DISPLAY),	Res.getString(ResIDs.VIEW_TYPE_BRANCH_NONE_DESCRIPTION)));
			m_typeBox.Items.Add(new ViewType(this, REFERENCE,	Res.getString(ResIDs.VIEW_TYPE_REFERENCE_DISPLAY),	Res.getString(ResIDs.VIEW_TYPE_REFERENCE_DESCRIPTION)));
			m_typeBox.Items.Add(new ViewType(this, READ_ONLY,	Res.getString(ResIDs.VIEW_TYPE_READ_ONLY_DISPLAY),	Res.getString(ResIDs.VIEW_TYPE_READ_ONLY_DESCRIPTION)));

			m_advancedTypesList = new ArrayList();
			m_advancedTypesList.Add(new ViewType(this, BRANCH_ALL_FLOAT,	Res.getString(ResIDs.VIEW_TYPE_BRANCH_ALL_FLOAT_DISPLAY),	Res.getString(ResIDs.VIEW_TYPE_BRANCH_ALL_FLOAT_DESCRIPTION)));
			m_advancedTypesList.Add(new ViewType(this, BRANCH_NONE,	    Res.getString(ResIDs.VIEW_TYPE_BRANCH_NONE_DISPLAY),	Res.getString(ResIDs.VIEW_TYPE_BRANCH_NONE_DESCRIPTION)));
			m_advancedTypesList.Add(new ViewType(this, NON_DERIVED,	    Res.getString(ResIDs.VIEW_TYPE_NON_DERIVED_DISPLAY),	Res.getString(ResIDs.VIEW_TYPE_NON_DERIVED_DESCRIPTION)));
			
			m_typeBox.Name = "m_typeBox";
			m_typeBox.Location = new Point(0, 0);
			m_typeBox.Size = new Size(80, 20);
			m_typeBox.SelectedIndexChanged += new EventHandler(this.typeBox_SelectionChanged);

			m_advancedCheckBox = new CheckBox();
			m_advancedCheckBox.Name = "m_advancedCheckBox";
			m_advancedCheckBox.Text = Res.getActionInfo(ResIDs.VIEW_TYPE_ADVANCED_CHECK_ACTION).getText();
			m_advancedCheckBox.CheckedChanged += new EventHandler(advancedCheckChanged);

			m_typeDescription = new TormeLinRichTextBox();
			m_typeDescription.Text = ONE_SPACE_STRING;
			m_typeDescription.Multiline = true;
			m_typeDescription.ReadOnly = true;
			m_typeDescription.ScrollBars = RichTextBoxScrollBars.Vertical;
			m_typeDescription.AcceptsTab = false;
			m_typeDescription.WordWrap = true;
			m_typeDescription.BackColor = BackColor;
			m_typeDescription.Name = "m_typeDescription";
			m_typeDescription.Size = new Size(200, 100);
			m_typeDescription.Location = new Point(0, 0);

			Label nameLabel = new Label();
			{
				ActionInfo info = Res.getActionInfo(ResIDs.VIEW_NAME_LABEL_ACTION);
				nameLabel.Text = info.getText();
			}
			nameLabel.Name = "nameLabel";
			nameLabel.BackColor = background;
			nameLabel.Location = new Point(0, 0);
			nameLabel.Size = new Size(80, 16);
			
			m_name = new TormeLinRichTextBox();
			m_name.MaxLength = 254;
			m_name.Text = Res.getString(ResIDs.NEW_VIEW);
			m_name.Name = "m_name";
			m_name.Location = new Point(0, 0);
			m_name.Size = new Size(80, 20);
			
			Label descLabel = new Label();
			{
				ActionInfo info = Res.getActionInfo(ResIDs.VIEW_DESCRIPTION_LABEL_ACTION);
				descLabel.Text = info.getText();
			}
			descLabel.Name = "descLabel";
			descLabel.BackColor = background;
			descLabel.Location = new Point(0, 0);
			descLabel.Size = new Size(80, 16);
			
			m_description = new TormeLinRichTextBox();
			m_description.MaxLength = 254;
			m_description.Multiline = true;
			m_description.ScrollBars = RichTextBoxScrollBars.Vertical;
			m_description.AcceptsTab = false;
			m_description.WordWrap = true;
			m_description.Name = "m_description";
			m_description.Location = new Point(0, 0);
			m_description.Size = new Size(200, 100);
			
			this.Controls.AddRange(new Control[] {
				label,
				typeLabel,
				m_typeBox,
				m_advancedCheckBox,
				m_typeDescription,
				nameLabel,
				m_name,
				descLabel,
				m_description});

   			this.Size = new Size(500, 350);
			this.ResumeLayout(false);

		}

		//
		// Event handlers
		//

		public virtual void typeBox_SelectionChanged(object sender, EventArgs ea)
		{
			// When nothing is selected, for example right after Items.Clear, the description shows
			// a single space.
			ViewType type = GetSelectedType();
			if (type != null)
				m_typeDescription.Text = type.getDescription();
			else
				m_typeDescription.Text = ONE_SPACE_STRING;

			// This also runs for programmatic selections made by setParentView,
			// advancedCheckChanged and setViewType.
			if (m_typeListener != null)
				m_typeListener.initialize(this);
		}

		/// <summary>
		/// Checking the box appends each missing advanced entry to the end of the combo box.
		/// Unchecking removes each one that is present. Presence is tested by ViewType.Equals, so a
		/// separate object with the same id, display and description counts as present.
		/// </summary>
		private void advancedCheckChanged(object sender, EventArgs e)
		{
			int typeArraySize = m_advancedTypesList.Count;
			for(int i=0; i < typeArraySize; i++)
			{
				if(m_advancedCheckBox.Checked)
				{
					if(!typeExists(m_advancedTypesList[i]))
						m_typeBox.Items.Add(m_advancedTypesList[i]);
				}
				else
				{
					if(typeExists(m_advancedTypesList[i]))
						m_typeBox.Items.Remove(m_advancedTypesList[i]);
				}
			}

			// If unchecking removed the selected entry, nothing is selected any more, so the first
			// entry is chosen. This needs the combo box to be non-empty; after setParentView
			// READ_ONLY is always there.
			if (m_typeBox.SelectedIndex < 0)
				m_typeBox.SelectedIndex = 0;
		}

		//
		// Member functions
		//
		private bool typeExists(Object obj)
		{
			// A null argument is never found.
			if(obj != null)
			{
				int size = m_typeBox.Items.Count;
				for(int i=0; i<size; i++)
					if(obj.Equals(m_typeBox.Items[i]))
						return true;
			}
			return false;
		}

		/// <summary>
		/// Matches by id only, against the current advanced list. The -1 that getViewType returns
		/// with no selection matches none of the ids 0 to 5.
		/// </summary>
		private bool isAdvancedType(int type)
		{
			int typeArraySize = m_advancedTypesList.Count;
			
			for(int typeArrayCounter=0; typeArrayCounter < typeArraySize; typeArrayCounter++)
			{
				ViewType viewType = (ViewType) m_advancedTypesList[typeArrayCounter];
				if (viewType.getType() == type)
					return true;
				
			}
			return false;
		}

		public virtual void setParentView(com.tormelin.View view)
		{
			m_view = view;
			// Both lists are rebuilt from scratch for each parent. For example, a reference view
			// that is a tip and not read-only gets REFERENCE and READ_ONLY here and no advanced
			// types.
			m_typeBox.Items.Clear();
			if (!view.isReference())
			{
				m_typeBox.Items.Add(new ViewType(this, BRANCH_ALL, Res.getString(ResIDs.VIEW_TYPE_BRANCH_ALL_DISPLAY), Res.getString(ResIDs.VIEW_TYPE_BRANCH_ALL_DESCRIPTION)));
			}
			if (!view.isReadOnly() && view.getConfiguration().isTip())
			{
				m_typeBox.Items.Add(new ViewType(this, REFERENCE, Res.getString(ResIDs.VIEW_TYPE_REFERENCE_DISPLAY), Res.getString(ResIDs.VIEW_TYPE_REFERENCE_DESCRIPTION)));
			}
			// READ_ONLY is added unconditionally, so the list is never empty and index 0 below is
			// valid.
			m_typeBox.Items.Add(new ViewType(this, READ_ONLY, Res.getString(ResIDs.VIEW_TYPE_READ_ONLY_DISPLAY), Res.getString(ResIDs.VIEW_TYPE_READ_ONLY_DESCRIPTION)));

			if(m_advancedTypesList == null)
				m_advancedTypesList = new ArrayList();
			else
				m_advancedTypesList.Clear();
			if (!view.isReference())
			{
				m_advancedTypesList.Add(new ViewType(this, BRANCH_ALL_FLOAT, Res.getString(ResIDs.VIEW_TYPE_BRANCH_ALL_FLOAT_DISPLAY), Res.getString(ResIDs.VIEW_TYPE_BRANCH_ALL_FLOAT_DESCRIPTION)));
				
				m_advancedTypesList.Add(new ViewType(this, BRANCH_NONE, Res.getString(ResIDs.VIEW_TYPE_BRANCH_NONE_DISPLAY), Res.getString(ResIDs.VIEW_TYPE_BRANCH_NONE_DESCRIPTION)));
			}
			if (!view.isReference() && !view.isReadOnly() && view.getConfiguration().isTip())
			{
				m_advancedTypesList.Add(new ViewType(this, NON_DERIVED, Res.getString(ResIDs.VIEW_TYPE_NON_DERIVED_DISPLAY), Res.getString(ResIDs.VIEW_TYPE_NON_DERIVED_DESCRIPTION)));
			}
			// If the box was checked, this fires advancedCheckChanged. The rebuilt combo box holds
			// none of the new advanced entries, so nothing is removed.
			m_advancedCheckBox.Checked = false;
			m_advancedCheckBox.Visible = !view.getServer().getAdministration().getConfiguration().isAdvancedViewsDisabled();

			// Fires typeBox_SelectionChanged, which fills the description and notifies
			// m_typeListener.
			m_typeBox.SelectedIndex = 0;
		}
		
		private ViewType GetSelectedType()
		{
			object selected = m_typeBox.SelectedItem;
			// The is test is already false for null.
			if(selected != null && selected is ViewType)
				return (ViewType)selected;
			return null;
		}
		
		public virtual int getViewType()
		{
			ViewType type = GetSelectedType();
			if (type != null)
				return type.getType();
			// -1 signals no selection; every real id is 0 or higher.
			return -1;
		}

		/// <summary>
		/// Only ids currently in the combo box can be selected. For example, NON_DERIVED while the
		/// advanced box is unchecked leaves the selection unchanged.
		/// </summary>
		public virtual void setViewType(int type)
		{
			int typeBoxSize = m_typeBox.Items.Count;
			ViewType viewType;
			for (int i = 0; i < typeBoxSize; i++)
			{
				viewType = (ViewType)m_typeBox.Items[i];
				if (viewType.getType() == type)
				{
					m_typeBox.SelectedItem = viewType;
					break;
				}
			}
		}
			
		public virtual string getViewName()
		{
			// Surrounding whitespace is dropped; the box itself caps input at 254 characters.
			return m_name.Text.Trim();
		}
		
		public virtual string getViewDescription()
		{
			return m_description.Text.Trim();
		}

		//
		// Virtual methods
		//

		public override void initialize()
		{
			if (this.m_initListener != null)
				this.m_initListener.initialize(this);

			m_typeBox.Focus();
		}
		
		public override bool isSelectionEnabled()
		{
			// The page only allows moving on once the name holds non-blank text.
			if (m_name.Text.Trim().Equals(""))
				return false;
			
			return true;
		}

		public override bool canProceed()
		{
			// The comparison is case-insensitive. For example, "Dev" against an existing derived
			// view "dev" fails and shows the warning.
			string name = m_name.Text.Trim().ToLower();
			
			bool flag = true;
			flag = checkDerivedViews(name);
			if (!flag)
				UserInput.showWarning(m_handler, Res.getString(ResIDs.ENTER_DIFFERENT_VIEW_NAME_ERROR_MSG));
			// The advanced-type confirmation is asked only after the name passes. The user's yes
			// or no answer becomes the result.
			if(flag && isAdvancedType(getViewType()))
				flag = UserInput.yesNoWarn(m_handler, Res.getString(ResIDs.ADVANCED_VIEW_TYPE_WARNING_MSG));
			return flag;
		}

		public virtual bool checkDerivedViews(string name)
		{
			com.tormelin.View[] views = m_view.getDerivedViews();
			
			int viewsLength = views.Length;
			for (int i = 0; i < viewsLength; i++)
			{
				if (views[i].getName().ToLower().Equals(name))
					return false;
			}
			return true;
		}

		public virtual void addTextKeyListener(KeyEventHandler listener)
		{
			// Each added handler runs on every key release in the name box; handlers accumulate.
			m_name.KeyUp += listener;
		}

		public virtual void addActionListener(WizardInitListener listener)
		{
			// Only one listener is kept; a later call replaces the earlier one.
			m_typeListener = listener;
		}
			
		public virtual void setInitializeListener(WizardInitListener listener)
		{
			m_initListener = listener;
		}

		//
		// Inner class
		//

		private class ViewType
		{
			private ViewTypeControl enclosing_instance;

			public ViewType(ViewTypeControl enclosing_instance, int type, String display, String description)
			{
				this.enclosing_instance = enclosing_instance;
				m_type = type;
				m_display = display;
				m_description = description;
			}

			//
			// Member functions
			//

			public virtual int getType()
			{
				return m_type;
			}
			
			public virtual string getDescription()
			{
				return m_description;
			}

			//
			// Virtual methods
			//

			public override string ToString()
			{
				// The combo box shows this text for the entry.
				return m_display;
			}

			public override bool Equals(object o)
			{
				if (o != null && o is ViewType)
				{
					ViewType type = (ViewType)o;
					// Two entries are equal only if id, description and display text all match.
					return(getType() == type.getType() && getDescription().Equals(type.getDescription())  && ToString().Equals(type.ToString()));
				}
				return false;
			}

			//
			// Data members
			//

			private int m_type;
			private string m_display;
			private string m_description;
		}
	}
}
