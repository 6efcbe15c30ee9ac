/*
 * A two-step wizard where the first panel picks a server and project and the second picks a view.
 * Selecting in a tree enables Next and Finish and sets the note text; double-clicking a project
 * clicks Next, and double-clicking a view clicks Finish. Before the view panel shows,
 * ViewInitializer fills it with the selected project's refreshed default view and selects it. Each
 * validation sets m_selectedView from the current step, so finishing on the first panel yields the
 * project's default view and finishing on the second yields the chosen view.
 */
using System;

using System.Windows.Forms;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

using com.tormelin;
namespace com.elrevia.tormelin.gui {
public class OpenProjectWizard : WizardDialog {
	private const String INITIALIZE_COMMAND = "initialize";
	private const String EMPTY_STRING = "";
	private const String EMPTY_ONE_SPACE_STRING = " ";

	private ServerSelectionControl m_serverPanel;

	private ViewSelectionControl  m_viewPanel;

	/// <summary>
	/// The wizard's result, read through getSelectedView; it stays null until validateAndOperate
	/// assigns it.
	/// </summary>
	private com.tormelin.View m_selectedView = null;

	public OpenProjectWizard(Object owner) : this(owner, (ServerInfoCollection)null)
	{
	}

	public OpenProjectWizard(Object owner, ServerInfoCollection list) : base("", null)
	{
		UIUtils.findControlWindow(owner);

		this.Text = Res.getString(ResIDs.OPEN_PROJECT_WIZARD_TITLE);

		initOpenProjectWizard(list);

	}

	public virtual void initOpenProjectWizard(ServerInfoCollection list)
	{
		m_serverPanel=new ServerSelectionControl(list);
		m_serverPanel.addTreeSelectionListener(new TreeViewEventHandler(this.server_Selection));
		m_serverPanel.addTreeSelectionMouseDoubleClickListener(new TreeNodeMouseClickEventHandler(this.project_MouseDoubleClickSelection));
		this.addNextPanel(m_serverPanel);

		m_viewPanel       =new ViewSelectionControl((Control)null);
		m_viewPanel.addTreeSelectionListener(new TreeViewEventHandler(this.view_Selection));
		m_viewPanel.addTreeSelectionMouseDoubleClickListener(new TreeNodeMouseClickEventHandler(this.view_MouseDoubleClickSelection));
		// Lets the view panel be filled from the project chosen on the first panel when it is
		// about to be displayed.
		m_viewPanel.setInitializeListener(new ViewInitializer(this));
		this.addNextPanel(m_viewPanel);

	}

	public virtual void project_MouseDoubleClickSelection(Object obj, TreeNodeMouseClickEventArgs args)
	{
	  this.getNextButton().PerformClick();
	}

	public virtual void view_MouseDoubleClickSelection(Object obj, TreeNodeMouseClickEventArgs args)
	{
	  this.getFinishButton().PerformClick();
	}

	public override void setButtonsEnabled()
	{
		// Back is disabled only on the first panel.
		if(this.m_currentPanel==0)
			this.m_back.Enabled = false;
		else
			this.m_back.Enabled = true;

		WizardControl panel=(WizardControl)m_wizPanels.elementAt(m_currentPanel);

		if (panel is ServerSelectionControl)
			this.Text = Res.getString(ResIDs.OPEN_PROJECT_WIZARD_TITLE);
		else if (panel is ViewSelectionControl)
			this.Text = Res.getString(ResIDs.OPEN_PROJECT_WIZARD_SELECT_TITLE);

		// With a usable selection, Next and Finish are both enabled, so the user can finish
		// straight from the server panel.
		if (panel.isSelectionEnabled())
		{
			m_next.Enabled = true;
			m_finish.Enabled = true;
			this.AcceptButton = m_next;

			if (panel is ServerSelectionControl)
				((RichTextBox)m_area).Text = Res.getString(ResIDs.CLICK_FINISH_OPEN_PROJECT_NOTE);
			else if (panel is ViewSelectionControl)
				((RichTextBox)m_area).Text = Res.getString(ResIDs.CLICK_FINISH_OPEN_VIEW_NOTE);
		}
		else
		{
			m_next.Enabled = false;
			m_finish.Enabled = false;
			((RichTextBox)m_area).Text = EMPTY_STRING;
		}

		// This runs after the selection check and overrides it: with 2 panels and m_currentPanel
		// at 1, Next stays off even with a selection, and Enter maps to Finish.
		if (m_currentPanel == m_totalPanels-1 ||
				m_totalPanels == 0)
		{
			m_next.Enabled = false;
			this.AcceptButton = m_finish;
		}
	}

	/// <summary>
	/// return what the user selected, null otherwise
	/// </summary>

	public virtual String getServerName()
	{

		// Returns the description of the ServerInfo the server panel reports for its selection, or
		// null when it reports none.
		ServerInfo info=this.m_serverPanel.getTopParentServerInfoSelection();
		if(info !=null)
			return info.getDescription();
		return null;
	}

	public virtual com.tormelin.View getSelectedView() 	{
		return m_selectedView;
	}

	/// <summary>
	/// Always returns true, so moving on or finishing is never blocked; the method only records the
	/// view. On the server panel, a null project leaves any earlier m_selectedView unchanged.
	/// </summary>
	public override bool validateAndOperate() 	{
		WizardControl panel=(WizardControl)m_wizPanels.elementAt(m_currentPanel);
		if (panel is ServerSelectionControl)
		{
			Project p=m_serverPanel.getSelectedProject();
			if (p!=null)
				m_selectedView = SDKTypedResourceUtils.getRefreshedDefaultView(p);
		}
		else if (panel is ViewSelectionControl)
			m_selectedView=m_viewPanel.getSelectedView();
		return true;
	}


	/// <summary>
	/// 
	/// </summary>
	/// <param name="servers"></param>
	public virtual void disconnectServers(Server[] servers)	{
		m_serverPanel.disconnectServers(servers);
	}
	
	/**
	 * This will be executed once user selects something in the
	 * first screen
	 */
	public virtual void server_Selection(Object obj, TreeViewEventArgs args)
	{
		if (m_serverPanel.isSelectionEnabled())
		{
			this.m_next.Enabled = true;
			this.m_finish.Enabled = true;
			this.AcceptButton = this.m_next;
			((RichTextBox)this.m_area).Text = Res.getString(ResIDs.CLICK_FINISH_OPEN_PROJECT_NOTE);
		}
		else
		{
			this.m_next.Enabled = false;
			this.m_finish.Enabled = false;
			((RichTextBox)this.m_area).Text = EMPTY_STRING;
		}
	}

	public virtual void view_Selection(Object obj, TreeViewEventArgs args)
	{
		// Unlike server_Selection, a valid view only enables Finish and leaves Next as
		// setButtonsEnabled set it; the panel fields are reset in both branches.
		if (m_viewPanel.isSelectionEnabled())
		{
			this.m_finish.Enabled = true;
			this.AcceptButton = m_finish;
			((RichTextBox)this.m_area).Text = Res.getString(ResIDs.CLICK_FINISH_OPEN_VIEW_NOTE);

			this.m_viewPanel.resetFields();
		}
		else
		{
			this.m_next.Enabled = false;
			this.m_finish.Enabled = false;
			((RichTextBox)this.m_area).Text = EMPTY_STRING;

			this.m_viewPanel.resetFields();
		}

	}

	/// <summary>
	/// The warning is parented to the window found for comp, and nothing is shown when no window is
	/// found.
	/// </summary>
	public static void warnNoAccessRights(Object comp) 	{
		IWin32Window owner=UIUtils.findControlWindow(comp);
		if (owner!=null)
		{
			UserInput.showWarning(new ErrorHandlerImpl(owner),Res.getString(ResIDs.NO_ACCESS_RIGHTS_ERROR_MSG));
		}
	}

	/**
	 * Intializes the view selection panel on
	 * next panel display.
	 */
	private class ViewInitializer : WizardInitListener
	{
		private OpenProjectWizard m_wizard;

		public ViewInitializer(OpenProjectWizard wizard)
		{
			m_wizard = wizard;
		}

		/// <summary>
		/// If no project is selected or it has no default view, the view panel keeps its current
		/// list and selection.
		/// </summary>
		public virtual void initialize(Object obj)
		{
			Project p=m_wizard.m_serverPanel.getSelectedProject();
			if (p!=null)
			{
				com.tormelin.View view=SDKTypedResourceUtils.getRefreshedDefaultView(p);
				if (view!=null)
				{
					m_wizard.m_viewPanel.updateViewList(view);
					m_wizard.m_viewPanel.selectView(view);
				}
			}
		}
	}
}
}
