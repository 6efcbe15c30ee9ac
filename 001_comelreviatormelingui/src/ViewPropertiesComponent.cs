/*
 * Builds a three-tab properties panel for a view, with name, hierarchy and type tabs. The
 * constructor refreshes the view, binds a ViewModel and records the view's Name, Description and
 * ShareFlags as initial values in a PropertiesManager before it builds any controls, because the
 * name tab is filled from those initial values. On confirm, isValidInput checks the name and
 * folder, asks before saving an unshared view that has changes, and has the model apply or restore
 * workstation values. doUpdateOfValues and update then carry changes to the view and record in
 * m_viewUpdated whether anything was updated.
 */
namespace com.elrevia.tormelin.gui {

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using com.elrevia.tormelin.gui.model;

using com.elrevia.tormelin.gui.util;

using java.io;

public class ViewPropertiesComponent : FormLayoutPanel, PropertiesOwner, InputValidator
{
	public ViewPropertiesComponent(com.tormelin.View view)
	{
		ViewPropertiesComponent control = this;
		m_handler = new ErrorHandlerImpl(this);
		m_view = view;
		// The view is refreshed before its type and property values are read below.
		m_view.refresh();
		// setModel hands m_view to the new model, so m_view has to be assigned before this call.
		setModel(new ViewModel());
		m_viewType = m_view.getType();

		m_manager = new PropertiesManager();
		m_manager.setPropertiesOwner(this);

		// Must run before InitializeComponent, which reads these initial values through
		// getInitialValue to fill the name tab.
		setInitialValues();

		InitializeComponent();
		control.Name = "ViewPropertiesComponent";
	}

	public virtual void setModel(ViewModel model)
	{
		m_model = model;
		// Binds the model to whatever m_view currently holds; calling this before the constructor
		// assigns m_view would bind null.
		m_model.setView(m_view);
	}

	public virtual ViewModel getModel()
	{
		return m_model;
	}

	// <summary>
	// This method is called from the constructor to initialize the GUI.  Any changes to this
	// method use the Form Designer, so don't modify this method using the code editor.
	// </summary>

	public virtual void InitializeComponent()
	{
		ViewPropertiesComponent control = this;
		tabs = new TabControl();
		nameTab = new TabPage();
		hierTab = new TabPage();
		typeTab = new TabPage();
		tabs.SuspendLayout();
		nameTab.SuspendLayout();
		hierTab.SuspendLayout();
		typeTab.SuspendLayout();
		SuspendLayout();

		tabs.Controls.AddRange(new System.Windows.Forms.Control[] {nameTab, hierTab, typeTab});

		bool setDefaultWSAndStatusMethod = true;
		m_namePanel = new ViewNameControl(setDefaultWSAndStatusMethod);
		m_namePanel.setSTName(m_viewType.getProperties().find("Name"),
		(System.String) (m_manager.getInitialValue("Name")));

		m_namePanel.setSTDescription(m_viewType.getProperties().find("Description"),
		(System.String) (m_manager.getInitialValue("Description")));

		// If the properties below are not defined, empty values are shown.
		m_namePanel.setCreated(m_viewType.getProperties().find("CreatedUserID") == null ? "" : SDKDisplayNames.getDisplayValue(m_view, "CreatedUserID"), 
			m_viewType.getProperties().find("CreatedTime") == null ? "" : SDKDisplayNames.getDisplayValue(m_view, "CreatedTime"));
		m_namePanel.setShared((java.lang.Integer)(m_manager.getInitialValue("ShareFlags")));

		// This sets the working folder from the view being opened.		
		m_namePanel.setWorkingFolder(m_view.getRootFolder());

		if (setDefaultWSAndStatusMethod)
		    m_namePanel.setStatusMethod(m_view.getStatusMethodOverride());

		m_namePanel.Dock = System.Windows.Forms.DockStyle.Fill;
		nameTab.Controls.AddRange(new System.Windows.Forms.Control[] {m_namePanel});
		nameTab.Location = new System.Drawing.Point(0, 0);
		nameTab.Name = "nameTab";
		nameTab.TabIndex = 0;
		nameTab.Text = Res.getString(ResIDs.NAME_TAB_NAME);

		m_viewPanel = new ViewHierarchyControl();
		m_viewPanel.setView(m_view);
		m_viewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		hierTab.Controls.AddRange(new System.Windows.Forms.Control[] {m_viewPanel});
		hierTab.Location = new System.Drawing.Point(0, 0);
		hierTab.Name = "hierTab";
		hierTab.TabIndex = 1;
		hierTab.Text = Res.getString(ResIDs.HIERARCHY_TAB_NAME);

		m_typePanel = new ViewPropertiesTypeControl();
		m_typePanel.setView(m_view);
		m_typePanel.Dock = System.Windows.Forms.DockStyle.Fill;
		typeTab.Controls.AddRange(new System.Windows.Forms.Control[] {
			m_typePanel});
		typeTab.Location = new System.Drawing.Point(0, 0);
		typeTab.Name = "typeTab";
		typeTab.TabIndex = 1;
		typeTab.Text = Res.getString(ResIDs.VIEW_TYPE_TAB_NAME);

		control.Controls.AddRange(new System.Windows.Forms.Control[] {tabs});
		tabs.Dock = System.Windows.Forms.DockStyle.Fill;

		tabs.ResumeLayout(false);
		nameTab.ResumeLayout(false);
		hierTab.ResumeLayout(false);
		typeTab.ResumeLayout(false);
		control.ResumeLayout(true);
	}

	public virtual void setInitialValues()
	{
		// Clearing first keeps a repeated call from mixing old entries with new ones.
		m_manager.clearInitialValues();

		// Each key is always added, even when the view type does not define the property; in that
		// case the static placeholder, which is never assigned and so holds null, is stored
		// instead.
		if(m_viewType.getProperties().find("Name") != null)
			m_manager.addInitialValue("Name", m_view.getValue(m_view.getType().getProperties().find("Name")));
		else
			m_manager.addInitialValue("Name", nullString);

		if(m_viewType.getProperties().find("Description") != null)
			m_manager.addInitialValue("Description", m_view.getValue(m_view.getType().getProperties().find("Description")));
		else
			m_manager.addInitialValue("Description", nullString);

		if(m_viewType.getProperties().find("ShareFlags") != null)
			m_manager.addInitialValue("ShareFlags", m_view.getValue(m_view.getType().getProperties().find("ShareFlags")));
		else
			m_manager.addInitialValue("ShareFlags", nullInteger);



	}

	/// <summary>
	/// Reads the current name-panel values under the same three keys that setInitialValues records.
	/// </summary>
	public virtual Hashtable getSetValues()
	{
		Hashtable values = new Hashtable();
		values.put("Name", m_namePanel.getSTName());
		values.put("Description", m_namePanel.getSTDescription());
		values.put("ShareFlags", m_namePanel.getShared());
		return values;
	}

	public virtual void setPropertyValue(System.Object key, System.Object value)
	{
		if(!value.Equals(nullObject))
		{
			// The key is cast to a string and used as a property name of the view's type.
			m_view.setValue(m_view.getType().getProperties().find((System.String)key), value);
		}
	}

	//*******************************************
	// PropertiesOwner Methods
	//*******************************************

	[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
	public virtual bool doUpdateOfValues(bool doChange)
	{
		// With doChange true, the name panel's workstation settings go through the model, with a
		// final argument of true, before the manager runs; with false, only the manager is asked.
		if (doChange)
		    m_model.updateViewWorkstation(m_namePanel.getStatusMethod(), m_namePanel.isAlternateSelected(), m_namePanel.getAlternate(), m_namePanel.getDefaultPath(), true);
		return m_manager.doUpdateOfValues(doChange);
	}

	public virtual bool update(bool changed)
	{
		// The view itself is updated only when properties or the view path changed; a change to
		// the workstation alone still counts as an update but skips m_view.update(). The method
		// always returns true.
		if(changed || m_model.getViewPathChanged())
		{
			m_view.update();
			m_viewUpdated = true;
		}
		else if(m_model.getWorkstationChanged())
			m_viewUpdated = true;

		return true;
	}

	public virtual bool viewUpdated()
	{
		return m_viewUpdated;
	}

	public virtual bool isModified()
	{
		return false;
	}

	// <summary>
	// Verifies the view name and working folder, asks for confirmation when the view
	// is no longer shared, and then applies or restores the workstation values.
	// </summary>
	public virtual bool isValidInput()
	{
		bool isValid = true;
		isValid = m_namePanel.verifyNameAndFolder();

		// Selects the first (name) tab so the field that failed is visible.
		if (!isValid)
			tabs.SelectedIndex = 0;

		if (isValid)
		    isValid = promptOnViewShareFlag();
		if (isValid)
		{
		    // The model returns an exception instead of throwing it; a non-null result is shown to
		    // the user and the input is rejected.
		    java.lang.Exception ex = m_model.updateOrRestoreValues(m_namePanel.getStatusMethod(), m_namePanel.isAlternateSelected(), m_namePanel.getAlternate(), m_namePanel.getDefaultPath(), m_manager);
		    if (ex != null)
		    {
		        UserInput.showError(m_handler, ex);
		        isValid = false;
		    }
		}
		return isValid;
	}

	public static IWorkingFolderPanel createWorkingFolderPanel(com.tormelin.Folder folder, bool includeComp)
	{
		// includeComp is passed through, and the second constructor argument is always true.
		WorkingFolderControl wfc = new WorkingFolderControl(includeComp, true);
		wfc.setFolder(folder);
		return wfc;
	}

	private bool promptOnViewShareFlag()
	{
		// The prompt applies only when the share setting reads as Integer 0; any other value
		// returns true without asking.
		if (new java.lang.Integer(0).Equals(m_namePanel.getShared()))
		{
		    // The manager is asked with false, and its result is taken as whether anything
		    // changed.
		    bool isChanged = m_manager.doUpdateOfValues(false);
		    if (!isChanged)
		    {
		        try
		        {
		            // Called with a final argument of false, and the model's view-path flag is
		            // then read as the change result.
		            m_model.updateViewWorkstation(m_namePanel.getStatusMethod(), m_namePanel.isAlternateSelected(), m_namePanel.getAlternate(), m_namePanel.getDefaultPath(), false);
		            isChanged = m_model.getViewPathChanged();
		        }
		        catch(IOException e)
		        {
		            // An IOException while checking is treated as a change, so the warning is
		            // still shown.
		            isChanged = true;
		        }
		    }
		    if (isChanged)
		    {
		        ErrorHandlerOption responseWs = m_handler.handleMessage(null, Res.getString(ResIDs.VIEW_PROPERTIES_SHARE_FLAG_UNCHECKED_WARNING_MSG),
		            new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.NO}, 1, 1, 0);
		        
		        // Answering No cancels validation; any other response lets it continue.
		        if (responseWs.Equals(ErrorHandlerOption.NO))
		            return false;
		    }
		}
		return true;
	}

	// <summary>
	// Private methods and attributes
	// </summary>

	private static readonly System.Object nullObject;
	/// <summary>
	/// Never assigned, so it holds null and serves as the placeholder when the view type lacks the
	/// property.
	/// </summary>
	private static readonly System.String nullString;
	private static readonly java.lang.Integer nullInteger;

	private PropertiesManager m_manager;

	private TabPage nameTab;
	private TabPage hierTab;
	private TabPage typeTab;
	private TabControl tabs;

	private com.tormelin.View m_view;
	private ViewModel m_model;
	private com.tormelin.Type m_viewType;

	private ViewNameControl m_namePanel;
	private ViewHierarchyControl m_viewPanel;
	private ViewPropertiesTypeControl m_typePanel;

	private const System.String EMPTY = "";	
	//===================
	//Set when the view or its workstation settings have been updated.
	private bool m_viewUpdated = false;
	//===================
	//Error handler used for messages shown by this component.
	private ErrorHandlerImpl m_handler;
	
	
} // ViewPropertiesComponent

} // namespace com.elrevia.tormelin.gui
