using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;


namespace com.elrevia.tormelin.gui
{

/// <summary>
/// SortAndGroupComponent, the component in the TormeLin GUI where you can
/// specify information about how to sort or group a stored query.
///
/// It is made of up to MAX levels, each held in its own group box, where
/// a property, grouping, sort order and sort options can be chosen.
/// </summary>
public class SortAndGroupComponent : FormLayoutControl
{
	/// <summary>
	/// Empty string - for clearing boxes and what not
	/// </summary>
	private const String EMPTY = "";

	/// <summary>
	/// The maximum number of Sort&Group subcomponents on one screen
	/// </summary>
	public const int MAX = 4;

	/// <summary>
	/// The logical amount of indent between levels of subcomponents
	/// on the screen
	/// </summary>
	private const int INDENT = 10;

	/// <summary>
	/// The array of combo boxes containing all of the possible properties that
	/// can be grouped on
	/// </summary>
	public  ComboBox[] m_sortBy = new ComboBox[MAX];

	/// <summary>
	/// The array of checkboxes representing whether to include a particular
	/// property in the grouping set
	/// </summary>
	public  CheckBox[] m_groupBy = new CheckBox[MAX];

	/// <summary>
	/// The array of buttons that contain sorting options, only active when
	/// the user has it selected to active
	/// </summary>
	private Button[] m_sortOptions = new Button[MAX];
	
	/// <summary>
	/// The array of ascending/descending options corresponding to the selected
	/// order of property presentation
	/// </summary>
	public  RadioButton[] m_asc = new RadioButton[MAX];
	
	/// <summary>
	/// The array of ascending/descending options corresponding to the selected
	/// order of property presentation
	/// </summary>
	public  RadioButton[] m_desc = new RadioButton[MAX];

	/// <summary>
	/// The array of all of the group boxes to get consistent indentation and
	/// highlighting when components are selected
	/// </summary>
	private  FormLayoutGroup[] m_boxes = new FormLayoutGroup[MAX];

	/// <summary>
	/// The button to clear the information that on the dialog currently
	/// </summary>
	private  Button m_clear;

	/// <summary>
	/// The option for whether to display advanced properties
	/// </summary>
	public  CheckBox m_advanced;

	/// <summary>
	/// Array valiables represent whether the property presentation
	/// is alphabetic, or internal-key oriented
	/// </summary>
	public  SortOpts[] m_sortOpts = new SortOpts[MAX];

	/// <summary>
	/// whether we are actually changing model information and ignore user
	/// </summary>
	private bool m_changingModel;

	/// <summary>
	/// The model that backs the component information
	/// Takes care of several functions, most importantly the hard work of
	/// inferring what types of properties are valid for the current view type
	/// </summary>
	public new  SortAndGroupModel m_model;

	/// <summary>
	/// The presentable list of properties the user can choose to sort or 
	/// group on
	/// </summary>
	public  ArrayList m_props;

	// Last known searches that return comboBox indexes for jump keys
	public String lastSearch = "";

	public long ticks_last = DateTime.Now.Ticks;

	public int curr_index = -1;

	/// <summary>
	/// Order matters here. The model must exist before populate runs, the controls must exist
	/// before configureData fills them, and fixEnabled needs the filled lists.
	/// </summary>
	public SortAndGroupComponent()
		: base()
	{
		// sets up our data objects and the initial layout of our component
		setModel( new SortAndGroupModel() );

		InitializeComponent();

		// also sets up the initial data
		configureData();

		// sets the enabled state of the checkboxes and others
		fixEnabled();

		// lays out each level and the levels below one another
		String constraints = "";
		String tabOrder = "";
		for (int i = 0; i < MAX ; ++i)
		{
			String sortBy = m_sortBy[i].Name;
			String groupBy = m_groupBy[i].Name;
			String sortOptions = m_sortOptions[i].Name;
			String asc = m_asc[i].Name;
			String desc = m_desc[i].Name;
			// Constraint strings refer to controls by their Name, so these names must match the
			// ones assigned in InitializeComponent.
			m_boxes[i].setConstraints( sortBy + ".left=form.left+6," +
						sortBy + ".top=form.top+18," +
						groupBy + ".left=" + sortBy + ".left+3," +
						groupBy + ".top=" + sortBy + ".bottom+3," +
						sortOptions + ".top=" + sortBy + ".bottom+3," +
						sortOptions + ".left=" + groupBy + ".right+3," +
						sortBy + ".right=" + sortOptions + ".right," +
						asc + ".top=" + sortBy + ".top," +
						asc + ".left=" + sortBy + ".right+12," +
						desc + ".top=" + asc + ".bottom+3," +
						desc + ".left=" + asc + ".left" );
			TabOrder.setTabOrder( sortBy + ", " + groupBy + ", " + sortOptions +
						", " + asc + ", " + desc, m_boxes[i] );

			String box = m_boxes[i].Name;
			String boxConstraints;
			// The first box is anchored to the form. Each later box sits 6 below the previous one
			// and is indented INDENT further, so level 3 is 30 right of level 0.
			if (i == 0)
				boxConstraints = box + ".left=form.left," + box + ".top=form.top,";
			else
			{
				String prev = m_boxes[i - 1].Name;
				boxConstraints = box + ".left=" + prev + ".left+" + INDENT + "," +
						box + ".top=" + prev + ".bottom+6,";
			}
			constraints = constraints + boxConstraints;
			tabOrder = tabOrder + box + ", ";
		}
		String last = m_boxes[MAX - 1].Name;
		// The advanced checkbox sits 12 below the last level, and the clear button sits beside the
		// first level.
		constraints = constraints + "m_advanced.left=form.left,m_advanced.top=" + last + ".bottom+12," +
				"m_clear.left=" + m_boxes[0].Name + ".right+6,m_clear.top=form.top";
		tabOrder = tabOrder + "m_advanced";
		setConstraints( constraints );
		TabOrder.setTabOrder( tabOrder, this );
	}

	public void setModel(SortAndGroupModel model)
	{
		m_model = model;
		return;
	}

	public SortAndGroupModel getModel() { return m_model; }

	public void initFromType(com.tormelin.Type type)
	{
		m_model.initFromType( type );
		populate();
		fixEnabled();
		return;
	}

	public void populate()
	{
		com.tormelin.Property[] props = m_model.getProperties();
		m_props = new ArrayList();
		// There is one extra slot because position 0 holds the "none" option ahead of the
		// properties.
		String[] sortStrs = new String[ props.Length + 1 ];
		sortStrs[0] = Res.getString(ResIDs.SORT_NONE_OPTION);
		for (int i = 0; i < props.Length; ++i)
		{
			m_props.Add( props[i] );
			sortStrs[i+1] = SDKDisplayNames.getPropertyDisplayName( props[i] );
		}
		for (int i = 0; i < MAX ; ++i)
		{
			// This suppresses selectionChanged while the lists are refilled, so clearing and
			// reselecting does not rerun fixEnabled or reset sort options.
			m_changingModel = true;
			m_sortBy[i].Items.Clear();
			m_sortBy[i].Items.AddRange( sortStrs );
			m_sortBy[i].SelectedIndex = 0;
			m_changingModel = false;
		}
		return;
	}

	private void configureData()
	{
        int i;
		for (i = 0; i < MAX ; ++i)
			m_sortOpts[i] = new SortOpts( true, false );
		populate();
		return;
	}

	public void clearAll()
	{
		// Resetting level 0 raises selectionChanged, whose fixEnabled call resets and disables all
		// later levels. Unchecking its group box clears the grouping of the levels below.
		m_sortBy[0].SelectedIndex = 0;
		m_groupBy[0].Checked = false;
		fixGroups( 0 );
		return;
	}

	public void fixGroups(int spot)
	{
		// Grouping levels always form a prefix. Checking a level checks every level above it, and
		// unchecking it clears every level below. Each change raises groupChanged again, and that
		// recursion stops once the boxes already agree.
		if ( m_groupBy[spot].Checked )
		{
			for (int i = 0; i < spot; ++i)
				m_groupBy[i].Checked = true;
		}
		else
		{
			for (int i = spot + 1; i < MAX ; ++i)
				m_groupBy[i].Checked = false;
		}
		return;
	}

	public void fixEnabled()
	{
		int i = 0;
		for ( ; i < MAX ; ++i)
		{
			// Levels are filled top-down without gaps. This loop enables every level that has a
			// property and stops at the first level set to none.
			if (m_sortBy[i].SelectedIndex > 0 )
			{
				m_groupBy[i].Enabled = true;
				// Combo entry 0 is the "none" option, so combo index n maps to m_props[n - 1].
				com.tormelin.Property prop = (com.tormelin.Property)m_props[m_sortBy[i].SelectedIndex - 1];
				if ( prop is com.tormelin.ObjectProperty ||
					 prop is com.tormelin.EnumeratedProperty ||
					 prop is com.tormelin.TextProperty )
					m_sortOptions[i].Enabled = true;
				else
					m_sortOptions[i].Enabled = false;
				m_asc[i].Enabled = true;
				m_desc[i].Enabled = true;
			}
			else
				break;
		}
		// begin is the first empty level. It stays selectable so the user can fill the next level,
		// and every level after it is reset and disabled. If all MAX levels are filled, the second
		// loop does not run.
		int begin = i;
		for ( ; i < MAX ; ++i)
		{
			// Level 0 always stays enabled and keeps its selection even when it is empty.
			if ( i != 0 )
			{
				// Disabling before resetting the selection matters. The SelectedIndex change
				// raises selectionChanged, which ignores disabled combos, so there is no recursive
				// fixEnabled.
				m_sortBy[i].Enabled = false;
				m_sortBy[i].SelectedIndex = 0;
			}
			
			if ( i == begin )
				m_sortBy[i].Enabled = true;

			
            m_groupBy[i].Enabled = false;
			m_sortOptions[i].Enabled = false;
			m_asc[i].Enabled = false;
			m_desc[i].Enabled = false;
			m_asc[i].Checked = true;
		}
		return;
	}

	public virtual void setSelectedInfo( com.tormelin.Filter.Grouping[] info )
	{
		bool asc = true;
		for (int i = 0; i < info.Length; ++i)
		{
			com.tormelin.Filter.Grouping grp = info[i];
			int id = grp.getProperty().getID();
			com.tormelin.Property prop = m_model.getPropertyForID( id );
			// Checking the box raises advancedChecked, which rebuilds m_props with advanced
			// properties before the IndexOf lookup below, so an advanced property can be found.
			if ( prop.isAdvanced() )
				m_advanced.Checked = true;
			int index = m_props.IndexOf( prop );
			if (index >= 0)
				m_sortBy[i].SelectedIndex = index + 1;
			else
				m_sortBy[i].SelectedIndex = 0;
			m_groupBy[i].Checked = grp.isGroup();
			m_asc[i].Checked = grp.isAscending();
			// XOR with true inverts the flag, so descending is checked exactly when the saved
			// grouping is not ascending.
			m_desc[i].Checked = grp.isAscending() ^ asc;
			m_sortOpts[i] = new SortOpts( grp.isByTextValue(),
					grp.isCaseSensitive() );
		}
		return;
	}

	public virtual com.tormelin.Filter.Grouping[] getSelectedInfo()
	{
		// Only the leading run of filled levels is exported. The first "none" ends the list, so
		// zero filled levels gives an empty array.
		int cnt = 0;
		for (int j = 0; j < MAX ; ++j)
		{
			if (m_sortBy[j].SelectedIndex != 0)
				++cnt;
			else
				break;
		}
		com.tormelin.Filter.Grouping[] info = new com.tormelin.Filter.Grouping[cnt];
		for (int i = 0; i < cnt ; ++i)
		{
			int index = m_sortBy[i].SelectedIndex;
			com.tormelin.Property prop = (com.tormelin.Property)m_props[index - 1];
			bool group = m_groupBy[i].Checked;
			bool asc = m_asc[i].Checked;
			info[i] = new com.tormelin.Filter.Grouping( prop, group );
			info[i].setAscending( asc );
			info[i].setByTextValue( m_sortOpts[i].getIsText() );
			info[i].setCaseSensitive( m_sortOpts[i].getIsCase() );
		}
		return info;
	}

	public void showAdvanced( bool adv )
	{
		m_model.showAdvanced( adv );
		// Selections are remembered as Property objects, because populate rebuilds the lists and
		// resets every index to 0.
		com.tormelin.Property[] props = new com.tormelin.Property[MAX];
		for (int i = 0; i < MAX ; ++i)
		{
			int index = m_sortBy[i].SelectedIndex;
			props[i] = null;
			if (index > 0 )
				props[i] = (com.tormelin.Property)m_props[index - 1];
		}
		populate();
		m_changingModel = true;
		for (int i = 0; i < MAX ; ++i)
		{
			// A property that is no longer listed, for example an advanced one after hiding
			// advanced fields, leaves that level at "none".
			if (props[i] != null)
			{
				int index = m_props.IndexOf( props[i] );
				if (index >= 0)
					m_sortBy[i].SelectedIndex = index + 1;
				else
					m_sortBy[i].SelectedIndex = 0;
			}
			else
				m_sortBy[i].SelectedIndex = 0;
		}
		m_changingModel = false;
		fixEnabled();
		return;
	}

	public String getDialogTitle()
	{
		return Res.getString(ResIDs.SORT_AND_GROUP_DIALOG_TITLE);
	}
	/// <summary>
	/// This method is called from within the constructor to
	/// initialize the form.
	/// WARNING: Do not modify this method's contents with 
	/// the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		m_clear = new Button();
		m_advanced = new CheckBox();
		SuspendLayout();

		// all of the component items
		for (int i = 0; i < MAX; ++i)
		{
			m_sortBy[i] = new ComboBox();
			m_sortBy[i].DropDownStyle = ComboBoxStyle.DropDownList;
			m_sortBy[i].Name = "m_sortBy"+i;
			m_sortBy[i].Enabled = false;
			m_sortBy[i].SelectedIndexChanged += new EventHandler(selectionChanged);
			m_sortBy[i].KeyPress += new KeyPressEventHandler(comboBox_KeyPressed);
			m_groupBy[i] = new CheckBox();
			m_groupBy[i].Name = "m_groupBy" + i;
			m_groupBy[i].Text = Res.getActionInfo( ResIDs.SORT_AND_GROUP_GROUP_BY_CHECKBOX_ACTION ).getText();
			m_groupBy[i].CheckedChanged += new EventHandler(groupChanged);
			m_sortOptions[i] = new Button();
			m_sortOptions[i].Name = "m_sortOptions" + i;
			m_sortOptions[i].Text = Res.getActionInfo( ResIDs.SORT_AND_GROUP_SORT_OPTIONS_BUTTON_ACTION ).getText();
			m_sortOptions[i].Click += new EventHandler(sortClicked);
			m_asc[i] = new RadioButton();
			m_asc[i].Name = "m_asc" + i;
			m_asc[i].Text = Res.getActionInfo( ResIDs.SORT_AND_GROUP_ASCENDING_RADIO_ACTION ).getText();
			m_asc[i].Checked = true;
			m_desc[i] = new RadioButton();
			m_desc[i].Name = "m_desc" + i;
			m_desc[i].Text = Res.getActionInfo( ResIDs.SORT_AND_GROUP_DESCENDING_RADIO_ACTION ).getText();
			m_boxes[i] = new FormLayoutGroup();
			m_boxes[i].Name = "m_boxes"+i;
			m_boxes[i].Text = Res.getString( ResIDs.THEN_BY_TITLE_BORDER );
			if (i == 0)
				m_boxes[i].Text = Res.getString( ResIDs.FIRST_BY_TITLE_BORDER );
			m_boxes[i].Controls.Add( m_sortBy[i] );
			m_boxes[i].Controls.Add( m_groupBy[i] );
			m_boxes[i].Controls.Add( m_sortOptions[i] );
			m_boxes[i].Controls.Add( m_asc[i] );
			m_boxes[i].Controls.Add( m_desc[i] );
			Controls.Add( m_boxes[i] );
		}

		// the clear button
		m_clear.Name = "m_clear";
		m_clear.Text = Res.getActionInfo( ResIDs.SORT_AND_GROUP_CLEAR_ALL_BUTTON_ACTION ).getText();
		m_clear.Click += new EventHandler(clearClicked);
		// the advanced checkbox
		m_advanced.Name = "m_advanced";
		m_advanced.Text = Res.getActionInfo( ResIDs.SORT_AND_GROUP_ADVANCED_FIELDS_CHECKBOX_ACTION ).getText() ;
		m_advanced.CheckedChanged += new EventHandler(advancedChecked);


		Controls.Add( m_clear );
		Controls.Add( m_advanced );

		// component defaults
		Name = "SortAndGroupComponent";

		int width = 440;
		int height = 375;
		// the component itself
		Size = new System.Drawing.Size(width, height);
		ResumeLayout(false);
	}
	
	private void selectionChanged(System.Object sender, System.EventArgs e)
	{
		int index = -1;
		for (int i = 0; i < MAX ; ++i)
		{
			if ( m_sortBy[i].Equals( sender ) )
			{
				index = i;
				break;
			}
		}
		// Changes made while the model is being refilled, or on disabled levels, are ignored. This
		// also covers the resets fixEnabled makes itself.
		if ( ! m_changingModel && m_sortBy[index].Enabled )
		{
			int i = m_sortBy[index].SelectedIndex;
			// A value of -1 means no item is selected, which happens while the list is cleared.
			if (i != -1 )
			{
				fixEnabled();
				if (i > 0)
				{
					com.tormelin.Property prop = (com.tormelin.Property)m_props[i-1];
					// Object and enumerated properties default to sorting by internal key. All
					// other properties default to sorting by text, and case sensitivity is off in
					// both cases.
					if ( prop is com.tormelin.ObjectProperty ||
						 prop is com.tormelin.EnumeratedProperty )
						m_sortOpts[index] = new SortOpts( false, false );
					else
						m_sortOpts[index] = new SortOpts( true, false );
				}
			}
		}
		return;
	}

	private void groupChanged(System.Object sender, System.EventArgs e)
	{
		int index = -1;
		for (int i = 0; i < MAX ; ++i)
		{
			if ( m_groupBy[i].Equals( sender ) )
			{
				index = i;
				break;
			}
		}
		fixGroups( index );
		return;
	}
	
	private void sortClicked(System.Object sender, System.EventArgs e)
	{
		int index = -1;
		for (int j = 0; j < MAX ; ++j)
		{
			if ( m_sortOptions[j].Equals( sender ) )
			{
				index = j;
				break;
			}
		}
		// Sort options exist only for a level that has a property. Choosing "none" does nothing.
		int i = m_sortBy[index].SelectedIndex;
		if (i > 0)
		{
			com.tormelin.Property prop = (com.tormelin.Property)m_props[i-1];
			SortOptionsComponent options = new SortOptionsComponent();
			options.setProperty( prop );
			options.setText( m_sortOpts[index].getIsText() );
			options.setCase( m_sortOpts[index].getIsCase() );

			OkCancelDialog soc = new OkCancelDialog( Res.getString(
					ResIDs.SORT_OPTIONS_DIALOG_TITLE ) );
			soc.addCenterControl( options );
			soc.ShowDialog(this);
			// Cancelling leaves the stored options for this level unchanged.
			if ( soc.getIsOK() )
			{
				m_sortOpts[index] = new SortOpts( options.isText(), options.isCase() );
			}
            soc.Dispose();
		}
		return;
	}
	// the "m_advanced" event handler
	private void advancedChecked(System.Object sender, System.EventArgs e)
	{
		showAdvanced( m_advanced.Checked );
		return;
    }
    // the "clear" event handler
    private void clearClicked(System.Object sender, System.EventArgs e)
	{
        clearAll();
		return;
	}

    // This method enables jump key functionality. Keys typed within 300 ms
	// of each other are combined into one prefix, which is searched for
	// from the last found position first and then from the top of the list.
	public void comboBox_KeyPressed(Object sender, KeyPressEventArgs kea)
	{
 		char c = kea.KeyChar;
		// Marking the key as handled stops the combo's own single-letter selection from competing
		// with the prefix search.
		kea.Handled = true; // don't let the comboBox handle this key

		// Enter is ignored and leaves the search state untouched.
		if ( c == '\r' ) 
		    return;

		ComboBox comboBox = null;

		// The handler is shared by all levels, so the target combo is the focused one.
		for ( int i = 0; i < MAX; i++ )
			if( m_sortBy[i].Focused )
			{
				comboBox = m_sortBy[i];
				break;
			}

		if ( comboBox == null )
			return;

		long ticks_curr = DateTime.Now.Ticks;

		// Time elapsed since the last key stroke
		long delta = ( ticks_curr - ticks_last ) / 10000; // Ticks to Millisecs

		// Keys typed less than 300 ms apart extend the prefix. A longer pause starts the prefix
		// over with this key.
		if ( delta < 300L )
			lastSearch = lastSearch + new String( c, 1 );
		else
			lastSearch = new String( c, 1 );

		// Searches the current choice list first, if not found searches the whole list.
		int found = -1;

		if ( curr_index < 0 || curr_index >= comboBox.Items.Count )
			found = comboBox.FindString( lastSearch );
		else
		{
			// The search starts after the last match first, then falls back to the top of the
			// list.
			found = comboBox.FindString(  lastSearch, curr_index );

			if ( found < 0 )
				found = comboBox.FindString( lastSearch );
		}
		if ( found >= 0 )
			comboBox.SelectedIndex = found;

		ticks_last = ticks_curr;
		// A miss stores -1, so the next search starts from the top.
		curr_index = found;

		return; // don't want to bubble it this character up
	}
}

/// <summary>
/// This class builds the dialog that represents the value being chosen
/// to group or sort the information on.
///
/// The options given are whether to sort by "Internal key" or "Text", and if
/// sorting by "Text", whether to do it "Case Sensitive".
/// </summary>
public class SortOptionsComponent : FormLayoutControl
{
	/// <summary>
	/// Internal key option -used to group by internal data - when sorting by number of objects,
	/// etc.
	/// </summary>
	private RadioButton m_internal;

	/// <summary>
	/// Text-based sorting flag
	/// </summary>
	private RadioButton m_text;

	/// <summary>
	/// Case based sorting flag
	/// </summary>
	private CheckBox m_case;

	/// <summary>
	/// The property defining the information about how to sort
	/// </summary>
	private com.tormelin.Property m_prop;

	public SortOptionsComponent()
		: base()
	{
		m_prop = null;

		InitializeComponent();

		setConstraints(	"m_internal.top=form.top," +
						"m_internal.left=form.left," +
						"m_text.top=m_internal.bottom+3," +
						"m_text.left=form.left," +
						"m_case.left=m_text.right," +
						"m_case.top=m_text.top" );

		TabOrder.setTabOrder( "m_internal, m_text, m_case", this );
	}

	public void setProperty( com.tormelin.Property prop )
	{
		m_prop = prop;
		if (m_prop != null)
		{
			// Only object and enumerated properties offer the internal-key choice.
			if ( prop is com.tormelin.ObjectProperty ||
				 prop is com.tormelin.EnumeratedProperty )
				m_internal.Enabled = true;
			else
				m_internal.Enabled = false;
			// A new property always starts in text mode.
			m_text.Checked = true;
		}
		return;
	}

	public new com.tormelin.Property getProperty()
	{
		return m_prop;
	}

	public void setText( bool isText )
	{
		m_text.Checked = isText;
		// Internal key is selected only when this property allows it.
		if ( !isText && m_internal.Enabled )
			m_internal.Checked = true;
		return;
	}

	public void setCase( bool isCase )
	{
		m_case.Checked = isCase;
		return;
	}

	public bool isText()
	{
		return m_text.Checked;
	}

	public bool isCase()
	{
		return m_case.Checked;
	}

	/// <summary>
	/// This method is called from within the constructor to
	/// initialize the form.
	/// WARNING: Do not modify this method's contents with 
	/// the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		m_internal = new RadioButton();
		m_text = new RadioButton();
		m_case = new CheckBox();
		SuspendLayout();
		// m_internal
		m_internal.Name = "m_internal";
		m_internal.Text = Res.getActionInfo( ResIDs.SORT_OPTIONS_INTERNAL_KEY_RADIO_ACTION ).getText();
		m_internal.Enabled = false;
		// m_text
		m_text.Name = "m_text";
		m_text.Text = Res.getActionInfo( ResIDs.SORT_OPTIONS_AS_TEXT_RADIO_ACTION ).getText();
		m_text.Checked = true;
		m_text.CheckedChanged += new EventHandler(textChanged);
		// m_case
		m_case.Name = "m_case";
		m_case.Text = Res.getActionInfo( ResIDs.SORT_OPTIONS_CASE_SENSITIVE_CHECKBOX_ACTION ).getText();

		// messaging
		Controls.Add( m_internal );
		Controls.Add( m_text );
		Controls.Add( m_case );

		// component defaults
		Name = "SortOptionsComponent";
		Size = new System.Drawing.Size(200, 60);		
		ResumeLayout(false);
	}

	private void textChanged(System.Object sender, System.EventArgs e)
	{
		// Case sensitivity only applies to text sorting, so leaving text mode also clears it.
		m_case.Enabled = m_text.Checked;
		if ( ! m_text.Checked )
			m_case.Checked = false;
		return;
	}
}

/// <summary>
/// A simple splash screen for the TormeLin UI
///
/// Basically takes the ApplicationIcon splash image and shows it
/// in a borderless window in the center of the screen.
/// </summary>
public class SplashScreen : Form
{
	public Label m_icon;

	public SplashScreen()
		: base()
	{
		InitializeComponent();
	}

	/// <summary>
	/// This method is called from within the constructor to
	/// initialize the form.
	/// WARNING: Do not modify this method's contents with 
	/// the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		m_icon = new Label();
		SuspendLayout();
		Image icon = IconCache.getIcon( view.ApplicationIcon.getSplashImage() );
		// m_icon
		m_icon.Name = "m_icon";
		m_icon.Image = icon;
		m_icon.Dock = DockStyle.Fill;
		// messaging
		Controls.Add( m_icon );
		// component defaults
		FormBorderStyle = FormBorderStyle.None;
		MaximizeBox = false;
		MinimizeBox = false;
		ControlBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Size = new System.Drawing.Size(icon.Width, icon.Height);
		Name = "SplashScreen";
		ResumeLayout(false);
	}
}

}
