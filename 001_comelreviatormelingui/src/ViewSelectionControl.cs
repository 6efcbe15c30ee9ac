/*
 * A wizard page for picking a view from a ViewTree, with read-only boxes showing the selected
 * view's name and description. All three constructors lead to one that builds the controls and
 * then sets layout constraints and tab order. Without a northeast control, a note area sits at the
 * top; with one, the note is left out and the supplied control sits above the name label, with an
 * optional open-in-new-window checkbox under the tree. Callers fill the tree with updateViewList,
 * attach selection handlers and call resetFields, and isSelectionEnabled accepts only an
 * accessible view.
 */
namespace com.elrevia.tormelin.gui {

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui;


// <summary>
// This class provides UI support for selecting views.  The constructor allows
// users to specify a control that will be displayed at the northeast corner
// of this component.
// </summary>

public class ViewSelectionControl : WizardControl
{
	// <summary>
	// Constructor. Called when no northeast control has been specified.
	// </summary>
	public ViewSelectionControl() : this(null /*northeast*/, false /*addOpenInNewWindowCheckBox*/)
	{
	}

	// <summary>
	// Constructor. Called when a northeast control AND no OpenInNewWindow
	// has been specified.
	// </summary>
	public ViewSelectionControl(System.Windows.Forms.Control northeast) : this(northeast, false)
	{
	}

	// <summary>
	// Constructor. Called when both northeast AND addOpenInNewWindowCheckBox
	// are specified.
	// </summary>
	public ViewSelectionControl(System.Windows.Forms.Control northeast, bool addOpenInNewWindowCheckBox)
	{
		m_northeast = null;
		m_initListener = null;
		m_northeast = northeast;
		// InitializeComponent reads m_northeast to decide between the note area and the supplied
		// control, so it has to be assigned first.
		InitializeComponent(addOpenInNewWindowCheckBox);
		engine.SetEnabled(this, true);

		if (northeast == null)
		{
			// The constraints refer to controls by the Name values set in InitializeComponent, so
			// renaming a control there means changing it here too.
			engine.setConstraints("m_area.left=form.left+6, m_area.top=form.top+6, m_area.right=form.right-6, " +
				"m_label.left=form.left+6, m_label.top=m_area.bottom+6, " +
				"m_tree.left=form.left+6, m_tree.top=m_label.bottom+1, m_tree.bottom=form.bottom-6, " +
				"m_name.right=form.right-6, m_description.right=form.right-6, " +
				"nameLabel.left=m_name.left, nameLabel.top=m_tree.top, " +
				"descLabel.left=m_description.left, descLabel.top=m_name.bottom+6, " +
				"m_name.top=nameLabel.bottom+1, m_description.top=descLabel.bottom+1, " +
				"m_tree.right=m_name.left-6");

			TabOrder.setTabOrder("m_area, m_label, m_tree, nameLabel, m_name, " +
					"descLabel, m_description", this);
		}
		else
		{
			// The supplied control's Name is spliced into the constraint and tab-order text, so it
			// needs a Name the layout can refer to.
			System.String northeastName = northeast.Name;
			engine.setConstraints(
				"m_label.left=form.left+6, m_label.top=form.top+6, " +
				"m_tree.left=form.left+6, m_tree.top=m_label.bottom+1, " +
						(!addOpenInNewWindowCheckBox ? "m_tree.bottom=form.bottom, " :
									"m_useNewWindow.left=form.left+6, m_useNewWindow.bottom=form.bottom, " +
									"m_tree.bottom=m_useNewWindow.top-6, ") +
				northeastName + ".top=form.top+6, " +
				"m_name.right=form.right-6, m_description.right=form.right-6, " +
				northeastName + ".left=m_name.left, " +

				"nameLabel.left=m_name.left, nameLabel.top=" + northeastName + ".bottom+6, " +
				"descLabel.left=m_description.left, descLabel.top=m_name.bottom+6, " +
				"m_name.top=nameLabel.bottom+1, m_description.top=descLabel.bottom+1, " +
				"m_tree.right=m_name.left-6");

			// m_useNewWindow is listed in the tab order only when the checkbox was created.
			TabOrder.setTabOrder("m_label, m_tree, " + 
				(!addOpenInNewWindowCheckBox ? "" : "m_useNewWindow, ") +
				northeastName + ", nameLabel, " +
				"m_name, descLabel, m_description", this);
		}
	}

	// <summary>
	// This method is called from the constructor to initialize the GUI.  Any changes to this
	// method use the Form Designer, so don't modify this method using the code editor.
	// </summary>

	public virtual void InitializeComponent(bool addOpenInNewWindowCheckBox)
	{
		ViewSelectionControl control = this;
		control.SuspendLayout();

		{
			m_tree = new ViewTree();
			m_tree.Name = "m_tree";
			m_tree.Size = new System.Drawing.Size(200, 200);
		}

		{
			m_name = new TormeLinRichTextBox();
			m_name.set_ReadOnly(true, control);
			m_name.Name = "m_name";
			m_name.Size = new System.Drawing.Size(175, 24);
		}
		
		{
			m_description = new TormeLinRichTextBox();
			m_description.set_ReadOnly(true, control);
			m_description.set_Multiline(true);
			m_description.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			m_description.AcceptsTab = false;
			m_description.WordWrap = true;
			m_description.Name = "m_description";
			m_description.Size = new System.Drawing.Size(175, 100);
		}

		{
			nameLabel = new System.Windows.Forms.Label();
			nameLabel.Text = Res.getActionInfo(ResIDs.VIEW_NAME_SELECTION_LABEL_ACTION).getText();
			nameLabel.Name = "nameLabel";
			nameLabel.BackColor = background;
			nameLabel.Size = new System.Drawing.Size(80, 16);
		}

		{
			descLabel = new System.Windows.Forms.Label();
			descLabel.Text = Res.getActionInfo(ResIDs.VIEW_DESCRIPTION_SELECTION_LABEL_ACTION).getText();
			descLabel.Name = "descLabel";
			descLabel.BackColor = background;
			descLabel.Size = new System.Drawing.Size(80, 16);
		}

		if (m_northeast != null)
		{
			control.Controls.Add(m_northeast);
			image = null;
		}

		if (addOpenInNewWindowCheckBox)
		{
			m_useNewWindow = new System.Windows.Forms.CheckBox();
			m_useNewWindow.Text = Res.getString(ResIDs.OPEN_VIEW_IN_NEW_WINDOW);
			m_useNewWindow.Name = "m_useNewWindow";
			control.Controls.Add(m_useNewWindow);
		}

		m_area = ButtonFactory.createTextBoxNote(this);
		m_area.Name = "m_area";
		m_area.BackColor = background;
		m_area.Size = new System.Drawing.Size(200, 48);
		m_area.Text = Res.getString(ResIDs.SELECT_VIEW_TO_FINISH_NOTE);

		m_label = new System.Windows.Forms.Label();
		m_label.Text = Res.getActionInfo(ResIDs.VIEW_TREE_LABEL_ACTION).getText();
		m_label.Name = "m_label";
		m_label.BackColor = background;
		m_label.Size = new System.Drawing.Size(80, 16);

		if (m_northeast == null)
			control.Controls.Add(m_area);

		control.Controls.Add(m_label);
		control.Controls.Add(m_tree);
		control.Controls.Add(m_name);
		control.Controls.Add(nameLabel);
		control.Controls.Add(m_description);
		control.Controls.Add(descLabel);
		control.Name = "ViewSelectionControl";
		control.ResumeLayout(false);
	}

	public virtual void addTreeSelectionMouseDoubleClickListener(System.Windows.Forms.TreeNodeMouseClickEventHandler handler)
	{
		m_tree.NodeMouseDoubleClick += handler;
	}

	public virtual com.tormelin.View getSelectedView()
	{
		return m_tree.getSelectedView();
	}

	public virtual bool openNewWindow()
	{
		// Only valid when the control was constructed with addOpenInNewWindowCheckBox true;
		// otherwise m_useNewWindow was never created and is null.
		return m_useNewWindow.Checked;
	}

	public virtual void resetFields()
	{
		// With no selection, both boxes are cleared; an inaccessible view shows its name, but an
		// access-prohibited message replaces its description.
		com.tormelin.View view = m_tree.getSelectedView();
		if (view != null)
		{
			m_name.Text = view.getName();
			if (view.isAccessible())
				m_description.Text = view.getDescription();
			else
				m_description.Text = Res.getString(ResIDs.ACCESS_PROHIBITED_ERROR_MSG);
		}
		else
		{
			m_name.Text = EMPTY_STRING;
			m_description.Text = EMPTY_STRING;
		}
	}

	public virtual void updateViewList(com.tormelin.View def)
	{
		// The tree is rebuilt around def and then fully expanded.
		m_tree.updateViewList(def);
		m_tree.expandAll();
	}

	public virtual void setInitializeListener(WizardInitListener listener)
	{
		m_initListener = listener;
	}

	public override void initialize()
	{
		// Does nothing unless setInitializeListener has supplied a listener.
		if (m_initListener != null)
			m_initListener.initialize(this);
	}

	public override bool isSelectionEnabled()
	{

		// Selection is enabled only when a view node is selected and that view is accessible.
		com.tormelin.View view = this.m_tree.getSelectedView();
		if (view != null)
		{
			if (view.isAccessible())
				return true;
		}
		return false;
	}
	public override bool canProceed()
	{
		return true;
	}
	public virtual void addTreeSelectionListener(System.Windows.Forms.TreeViewEventHandler listener)
	{
		m_tree.AfterSelect += listener;
	}
	public virtual System.Windows.Forms.TreeView getTree()
	{
		return m_tree;
	}
	public virtual void selectView(com.tormelin.View view)
	{
		m_tree.selectView(view);
	}

	public virtual void matchLabelBackground(System.Windows.Forms.Control parent)
	{
		// Copies the parent's background onto the three caption labels, which InitializeComponent
		// gives the default background.
		m_label.BackColor = parent.BackColor;
		nameLabel.BackColor = parent.BackColor;
		descLabel.BackColor = parent.BackColor;
	}

	private ViewTree m_tree;
	private TormeLinRichTextBox m_name;
	private TormeLinRichTextBox m_description;
	private System.Windows.Forms.TextBox m_area;
	private System.Windows.Forms.Label m_label;
	private System.Windows.Forms.Label nameLabel;
	private System.Windows.Forms.Label descLabel;
	private System.Windows.Forms.CheckBox m_useNewWindow;
	private System.Windows.Forms.Control m_northeast;
	private WizardInitListener m_initListener;

	private const System.String INITIALIZE_COMMAND = "initialize";
	
	private const System.String EMPTY_STRING = "";

}
} // namespace com.elrevia.tormelin.gui
