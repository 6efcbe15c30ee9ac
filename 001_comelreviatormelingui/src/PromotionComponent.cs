/*
 * A user control that lists promotion states in a table and lets the user add, edit, delete,
 * reorder and promote them and open their access rights, all against one PromotionStateModel. Each
 * row action reads the single selected row through getSelectedRow, changes the model, calls
 * fireStructureChanged to redraw the table, reselects a row and calls setChangeEnablement(true) so
 * Apply and Reset become enabled. Add and edit open a PromotionEditorComponent in an
 * OkCancelDialog, while promote opens a read-only summary dialog whose InputValidatorImpl writes
 * the change. Apply calls updateModel and Reset calls resetModel, and both turn the pending flag
 * off again; these two buttons sit in a separate panel handed out by getButtonExtension.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.tormelin;
using java.lang;
using Label = System.Windows.Forms.Label;
using View = com.tormelin.View;

namespace com.elrevia.tormelin.gui;

public partial class PromotionComponent : UserControl, IButtonExtension, InputValidator
{
	private const string EMPTY = "";

	/// <summary>
	/// Server of the model's view, set by setPromotionStateModel and setView; null when the model
	/// has no view. It decides whether the rights button shows and is passed to the access rights
	/// viewer.
	/// </summary>
	private Server m_server = null;

	private Table m_table;

	private Button m_addBtn;
	private Button m_editBtn;
	private Button m_deleteBtn;
	private Button m_promoteBtn;
	private Button m_upBtn;
	private Button m_downBtn;
	/// <summary>
	/// Panel holding Apply and Reset; it is never added to this control's own Controls, so a host
	/// must place it using getButtonExtension.
	/// </summary>
	private UserControl m_buttonExt;
	private Button m_applyBtn;
	private Button m_resetBtn;
	private Button m_rightsBtn;

	private Label m_promoLbl;
	private PromotionStateModel m_model;

	/// <summary>
	/// Receives the errors reported by updateModel and by the promote validator.
	/// </summary>
	private ErrorHandlerImpl m_handler;

	public PromotionComponent()
	{
		this.InitializeComponent();

		m_handler = new ErrorHandlerImpl(this);
		this.setPromotionStateModel(new PromotionStateModel());
		// Must come after setPromotionStateModel, since it reads m_model.getRowCount; with no
		// selection yet, every row button and Apply and Reset start disabled.
		this.setChangeEnablement(false);

		// The control name returned here is spliced into the constraint string below, so the
		// table's right edge sits 12 pixels left of that button.
		String bigbtn = UIUtils.largestLength( new Control[] {
			m_addBtn, m_editBtn, m_deleteBtn, m_promoteBtn,
			m_upBtn, m_downBtn, m_rightsBtn } );
		// Returns a constraint fragment that is appended to the layout string below to line up the
		// buttons' left edges.
		String btnalign = UIUtils.lineUp( new Control[] {
			m_addBtn, m_editBtn, m_deleteBtn, m_promoteBtn,
			m_upBtn, m_downBtn, m_rightsBtn }, "left" );

		FormLayoutEngine layout = new FormLayoutEngine();
		// Add, edit and delete stack down from the top with 6 pixel gaps and a 12 pixel gap before
		// promote; rights is pinned to the bottom, with down and up stacked above it.
		layout.setConstraints(
			"m_promoLbl.top=form.top," +
			"m_promoLbl.left=form.left," +
			"m_addBtn.top=form.top," +
			"m_addBtn.right=form.right," +
			"m_editBtn.top=m_addBtn.bottom+6," +
			"m_editBtn.right=form.right," +
			"m_deleteBtn.top=m_editBtn.bottom+6," +
			"m_deleteBtn.right=form.right," +
			"m_promoteBtn.top=m_deleteBtn.bottom+12," +
			"m_promoteBtn.right=form.right," +
			"m_rightsBtn.bottom=form.bottom," +
			"m_rightsBtn.right=form.right," +
			"m_downBtn.bottom=m_rightsBtn.top-6," +
			"m_downBtn.right=form.right," +
			"m_upBtn.bottom=m_downBtn.top-6," +
			"m_upBtn.right=form.right," +
			btnalign + "," +
			"m_table.left=form.left," +
			"m_table.bottom=form.bottom," +
			"m_table.top=m_promoLbl.bottom," +
			"m_table.right=" + bigbtn + ".left-12"
			);
		layout.SetEnabled(this, true);

		TabOrder.setTabOrder(
			"m_table, m_addBtn, m_editBtn, " +
			"m_deleteBtn, m_promoteBtn, m_upBtn, " +
			"m_downBtn, m_rightsBtn", this);

		// A second engine lays out only the Apply/Reset panel, with Reset 6 pixels right of Apply
		// and sharing its top and bottom.
		FormLayoutEngine engine = new FormLayoutEngine();
		engine.setConstraints( "m_applyBtn.bottom=form.bottom," +
			"m_applyBtn.left=form.left," +
			"m_resetBtn.top=m_applyBtn.top," +
			"m_resetBtn.bottom=m_applyBtn.bottom," +
			"m_resetBtn.left=m_applyBtn.right+6" );
		engine.SetEnabled(m_buttonExt, true);
		// Widens the panel by 6 pixels and keeps its height, e.g. a width of 150 becomes 156.
		Size sz = m_buttonExt.Size;
		int x = sz.Width + 6;
		int y = sz.Height;
		m_buttonExt.Size = new System.Drawing.Size( x, y );
	}


	/// <summary>
	/// Rights stays hidden when the model has no view; otherwise AccessRightsVersions decides from
	/// the view's server. The table is then rebound to the model and refreshed.
	/// </summary>
	public virtual void setPromotionStateModel( PromotionStateModel model )
	{
		m_model = model;
		View view = m_model.getView();
		if ( view != null )
		{
			m_server = view.getServer();
			m_rightsBtn.Visible = AccessRightsVersions.isPromotionRightsSupported( m_server );
		}
		else
		{
			m_server = null;
			m_rightsBtn.Visible = false;
		}
		m_table.setModel( m_model );
		m_table.fireStructureChanged();
	}


	public virtual PromotionStateModel getPromotionStateModel()
	{
		return m_model;
	}


	/// <summary>
	/// The view must be non-null, because getServer is called on it before anything else.
	/// </summary>
	public virtual void setView( View view )
	{
		m_server = view.getServer();
		m_rightsBtn.Visible = AccessRightsVersions.isPromotionRightsSupported( m_server );
		m_model.setView( view );
		m_table.fireStructureChanged();
	}


	public virtual View getView()
	{
		return m_model.getView();
	}


	/// <summary>
	/// With edit false, state stays null and idx stays -1, so the editor opens blank. With edit
	/// true but not exactly one row selected, state stays null and nothing is shown.
	/// </summary>
	private void addPromotionState( bool edit )
	{
		PromotionState state = null;
		
		// Determine if an existing object is selected for editing
		int idx = -1;
		if ( edit )
		{
			idx = this.getSelectedRow();
			if ( idx >= 0 )
			{
				state = m_model.getPromotionStateAt( idx );
			}
		}

		// If editing is true, then we have a valid index
		if ( state != null || !edit )
		{
			// Create a component to display the editor and initialize it
			PromotionEditorComponent editor = new PromotionEditorComponent();
			editor.setPromotionStateModel( m_model );
			// A null state puts the editor in create mode; idx is the row it will modify.
			editor.editPromotion( state, idx );

			// Create a dialog to display the PromotionEditorComponent
			OkCancelDialog dialog = new OkCancelDialog(
				Res.getString( ResIDs.PROMOTION_EDITOR_DIALOG_TITLE ) );
			dialog.addCenterControl( editor );
			// The editor's isValidInput is what creates or modifies the state, which
			// getPromotionState returns afterwards.
			dialog.setInputValidator( editor );

			// Display the dialog
			dialog.ShowDialog();
			if ( dialog.getIsOK() )
			{
				// For an add, idx is still -1 here.
				m_model.setPromotionStateAt( editor.getPromotionState(), idx );
				m_table.fireStructureChanged();
				if ( edit )
				{
					m_table.selectRow( idx );
				}
				else
				{
					m_table.selectRow( 0 );
				}
				this.setChangeEnablement( true );
			}
		}
	}


	/// <summary>
	/// Shows the source's label name and both state names read-only, and returns whether the dialog
	/// ended with OK. The model change itself happens in InputValidatorImpl.
	/// </summary>
	private bool promoteState( PromotionState source, PromotionState destination, int index )
	{
		// Create all the controls for the panel
		UserControl panel = new UserControl();
		panel.SuspendLayout();

		TormeLinRichTextBox label = new TormeLinRichTextBox();
		label.Name = "labelField";
		label.Text = m_model.getLabelName( source.getLabel() );
		label.set_ReadOnly( true, this );

		TormeLinRichTextBox srcState = new TormeLinRichTextBox();
		srcState.Name = "srcName";
		srcState.Text = source.getName();
		srcState.set_ReadOnly( true, this );

		TormeLinRichTextBox dstState = new TormeLinRichTextBox();
		dstState.Name = "dstName";
		dstState.Text = destination.getName();
		dstState.set_ReadOnly( true, this );

		Label lblLabel = new Label();
		lblLabel.Name = "lblLabel";
		lblLabel.Text = Res.getActionInfo( ResIDs.PROMOTER_DIALOG_PROMOTE_VIEW_LABEL_ACTION ).getText();
		Label srcLabel = new Label();
		srcLabel.Name = "srcLabel";
		srcLabel.Text = Res.getActionInfo( ResIDs.PROMOTER_DIALOG_FROM_PROMOTION_STATE_LABEL_ACTION ).getText();
		Label dstLabel = new Label();
		dstLabel.Name = "dstLabel";
		dstLabel.Text = Res.getActionInfo( ResIDs.PROMOTER_DIALOG_TO_PROMOTION_STATE_LABEL_ACTION ).getText();

		// Add the controls to the panel
		panel.Controls.Add( label );
		panel.Controls.Add( srcState );
		panel.Controls.Add( dstState );
		panel.Controls.Add( lblLabel );
		panel.Controls.Add( srcLabel );
		panel.Controls.Add( dstLabel );

		// Configure the panel
		panel.Name = "control";
		// Sets the initial panel size of 275 by 125 before the constraints below position the
		// fields.
		panel.Size = new Size( 275, 125 );
		panel.ResumeLayout( false );

		// Constrain the controls accordingly
		FormLayoutEngine engine = new FormLayoutEngine();
		engine.setConstraints( "lblLabel.left=form.left," +
			"lblLabel.top=form.top," +
			"labelField.left=form.left," +
			"labelField.right=form.right," +
			"labelField.top=lblLabel.bottom," +
			"srcLabel.left=form.left," +
			"srcLabel.top=labelField.bottom+3," +
			"srcName.left=form.left," +
			"srcName.right=form.right," +
			"srcName.top=srcLabel.bottom," +
			"dstLabel.left=form.left," +
			"dstLabel.top=srcName.bottom+3," +
			"dstName.left=form.left," +
			"dstName.right=form.right," +
			"dstName.top=dstLabel.bottom+3" );
		engine.SetEnabled( panel, true );

		// Create a dialog to contain the panel
		OkCancelDialog dlg = new OkCancelDialog(
			Res.getString( ResIDs.PROMOTE_VIEW_LABEL_DIALOG_TITLE ) );
		dlg.addCenterControl( panel );
		// The destination is passed as the new state and the source as the old state.
		dlg.setInputValidator( new InputValidatorImpl( this, destination, source, index ) );

		dlg.ShowDialog();
		return dlg.getIsOK();
	}


	/// <summary>
	/// Copies the old state's label onto the new state and stores the new state at _index - 1, the
	/// row above. Promoting row 3 puts row 2's state, now carrying row 3's label, back at row 2.
	/// Any exception is reported through the handler and yields false.
	/// </summary>
	public class InputValidatorImpl : InputValidator
	{
		private PromotionComponent _enclosing;

		public virtual bool isValidInput()
		{
			try
			{
				_newState.setLabel( _oldState.getLabel() );
				_enclosing.m_model.setPromotionStateAt( _newState, _index - 1 );
				return true;
			}
			catch ( System.Exception e )
			{
				Throwable t, npe;
				// Wraps the .NET exception as a Java Throwable, which is what handleError takes.
				t = npe = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable( e );
				_enclosing.m_handler.handleError( 
					null, null, t, null, null, 0, 0, 1 );
				return false;
			}
		}


		public InputValidatorImpl( PromotionComponent enclosing, PromotionState newState, PromotionState oldState, int index )
		{
			this._enclosing = enclosing;
			_newState = newState;
			_index = index;
			_oldState = oldState;
		}

		public readonly PromotionState _newState;

		public readonly int _index;

		public readonly PromotionState _oldState;
	} //end of class InputValidatorImpl


	/// <summary>
	/// Returns -1 when the selection is null, empty or spans more than one row, so every row action
	/// needs exactly one selected row.
	/// </summary>
	private int getSelectedRow()
	{
		int[] rows = m_table.getSelectedRows();
		if ( rows == null || rows.Length != 1 )
		{
			return -1;
		}
		return rows[0];
	}


	/// <summary>
	/// Creates the controls and wires each button's Click handler. Apply and Reset go into
	/// m_buttonExt and not into this control; positions come from the layout engines in the
	/// constructor.
	/// </summary>
	private void InitializeComponent()
	{
		m_table = new PromotionComponent.Table_Impl( this );
		this.m_addBtn = new System.Windows.Forms.Button();
		this.m_editBtn = new System.Windows.Forms.Button();
		this.m_deleteBtn = new System.Windows.Forms.Button();
		this.m_promoteBtn = new System.Windows.Forms.Button();
		this.m_upBtn = new System.Windows.Forms.Button();
		this.m_downBtn = new System.Windows.Forms.Button();
		this.m_buttonExt = new System.Windows.Forms.UserControl();
		this.m_applyBtn = new System.Windows.Forms.Button();
		this.m_resetBtn = new System.Windows.Forms.Button();
		this.m_rightsBtn = new System.Windows.Forms.Button();
		this.m_promoLbl = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// m_table
		// 
		this.m_table.Name = "m_table";
		// 
		// m_addBtn
		// 
		this.m_addBtn.Name = "m_addBtn";
		this.m_addBtn.Text = Res.getActionInfo( ResIDs.PROMOTION_DIALOG_ADD_BUTTON_ACTION ).getText();
		this.m_addBtn.Click += new EventHandler( this.addClick );
		// 
		// m_editBtn
		// 
		this.m_editBtn.Name = "m_editBtn";
		this.m_editBtn.Text = Res.getActionInfo( ResIDs.PROMOTION_DIALOG_EDIT_BUTTON_ACTION ).getText();
		this.m_editBtn.Click += new EventHandler( this.editClick );
		// 
		// m_deleteBtn
		// 
		this.m_deleteBtn.Name = "m_deleteBtn";
		this.m_deleteBtn.Text = Res.getActionInfo( ResIDs.PROMOTION_DIALOG_DELETE_BUTTON_ACTION ).getText();
		this.m_deleteBtn.Click += new EventHandler( this.deleteClick );
		// 
		// m_promoteBtn
		// 
		this.m_promoteBtn.Name = "m_promoteBtn";
		this.m_promoteBtn.Text = Res.getActionInfo( ResIDs.PROMOTION_DIALOG_PROMOTE_BUTTON_ACTION ).getText();
		this.m_promoteBtn.Click += new EventHandler( this.promoteClick );
		// 
		// m_upBtn
		// 
		this.m_upBtn.Name = "m_upBtn";
		this.m_upBtn.Text = Res.getActionInfo( ResIDs.PROMOTION_DIALOG_MOVE_UP_BUTTON_ACTION ).getText();
		this.m_upBtn.Click += new EventHandler( this.upClick );
		// 
		// m_downBtn
		// 
		this.m_downBtn.Name = "m_downBtn";
		this.m_downBtn.Text = Res.getActionInfo( ResIDs.PROMOTION_DIALOG_MOVE_DOWN_BUTTON_ACTION ).getText();
		this.m_downBtn.Click += new EventHandler( this.downClick );
		// 
		// m_applyBtn
		// 
		this.m_applyBtn.Name = "m_applyBtn";
		this.m_applyBtn.Text = Res.getActionInfo( ResIDs.PROMOTION_DIALOG_APPLY_BUTTON_ACTION ).getText();
		this.m_applyBtn.Click += new EventHandler( this.applyClick );
		// 
		// m_resetBtn
		// 
		this.m_resetBtn.Name = "m_resetBtn";
		this.m_resetBtn.Text = Res.getActionInfo( ResIDs.PROMOTION_DIALOG_RESET_BUTTON_ACTION ).getText();
		this.m_resetBtn.Click += new EventHandler( this.resetClick );
		// 
		// m_buttonExt
		// 
		this.m_buttonExt.Name = "m_buttonExt";
		this.m_buttonExt.Controls.Add( this.m_applyBtn );
		this.m_buttonExt.Controls.Add( this.m_resetBtn );
		// 
		// m_rightsBtn
		// 
		this.m_rightsBtn.Name = "m_rightsBtn";
		this.m_rightsBtn.Text = Res.getActionInfo( ResIDs.PROMOTION_DIALOG_ACCESS_RIGHTS_BUTTON_ACTION ).getText();
		this.m_rightsBtn.Click += new EventHandler( this.rightsClick );
		// 
		// m_promoLbl
		// 
		this.m_promoLbl.Name = "m_promoLbl";
		this.m_promoLbl.Text = Res.getActionInfo( ResIDs.PROMOTION_STATES_LABEL_ACTION ).getText();
		// 
		// PromotionComponent
		// 
		this.Controls.Add( this.m_table );
		this.Controls.Add( this.m_addBtn );
		this.Controls.Add( this.m_editBtn );
		this.Controls.Add( this.m_deleteBtn );
		this.Controls.Add( this.m_promoteBtn );
		this.Controls.Add( this.m_upBtn );
		this.Controls.Add( this.m_downBtn );
		this.Controls.Add( this.m_rightsBtn );
		this.Controls.Add( this.m_promoLbl );
		this.Name = "PromotionComponent";
		this.Size = new System.Drawing.Size(450, 225);
		this.ResumeLayout(false);

	}


	// Action Event Handler
	private void addClick( Object sender, System.EventArgs e )
	{
		this.addPromotionState( false );
	}


	// Action Event Handler
	private void editClick( Object sender, System.EventArgs e )
	{
		this.addPromotionState( true );
	}


	// Action Event Handler
	private void deleteClick( Object sender, System.EventArgs e )
	{
		// Does nothing unless exactly one row is selected.
		int idx = this.getSelectedRow();
		if ( idx >= 0 )
		{
			m_model.removePromotionStateAt( idx );
			m_table.fireStructureChanged();
			this.setChangeEnablement( true );
		}
	}


	// Action Event Handler
	private void promoteClick( Object sender, System.EventArgs e )
	{
		// Row 0 has no state above it to promote to, so the index must be at least 1.
		int idx = this.getSelectedRow();
		if ( idx > 0 )
		{
			PromotionState current = m_model.getPromotionStateAt( idx );
			PromotionState promotion = m_model.getPromotionStateAt( idx - 1 );

			// A label the model no longer knows by ID cannot be promoted, so a message is shown
			// and the promotion stops. A state with no label skips this check.
			if ( current.getLabel() != null &&
				m_model.getLabel( current.getLabel().getID() ) == null )
			{
				m_handler.handleMessage(
					null,
					Res.formatKey( ResIDs.PROMOTE_TO_DELETED_LABEL_ERROR_MSG,
						new Object[1]{ m_model.getLabelName( current.getLabel() )} ),
					null,
					0, 0,
					1 );
				return;
			}
			
			if ( this.promoteState( current, promotion, idx ) )
			{
				m_table.fireStructureChanged();
				m_table.selectRow( idx );
				this.setChangeEnablement( true );
			}
		}
	}


	// Action Event Handler
	private void upClick( Object sender, System.EventArgs e )
	{
		// The selection follows the moved row up one place.
		int idx = this.getSelectedRow();
		if ( idx > 0 )
		{
			m_model.movePromotionState( idx, true );
			m_table.fireStructureChanged();
			m_table.selectRow( idx - 1 );
			this.setChangeEnablement( true );
		}
	}


	// Action Event Handler
	private void downClick( Object sender, System.EventArgs e )
	{
		int idx = this.getSelectedRow();
		// Only rows with a row below can move down, e.g. with 5 rows, rows 0 to 3 qualify and row
		// 4 does not.
		if ( idx >= 0 && idx < m_model.getRowCount() - 1 )
		{
			m_model.movePromotionState( idx, false );
			m_table.fireStructureChanged();
			m_table.selectRow( idx + 1 );
			this.setChangeEnablement( true );
		}
	}


	// Action Event Handler
	private void applyClick( Object sender, System.EventArgs e )
	{
		// Read before updating so the same row can be reselected after the refresh.
		int idx = this.getSelectedRow();
		// On failure nothing is refreshed and Apply and Reset stay enabled.
		if ( m_model.updateModel( m_handler ) )
		{
			m_table.fireStructureChanged();
			if ( idx >= 0 )
			{
				m_table.selectRow( idx );
			}
			this.setChangeEnablement( false );
		}
	}


	// Action Event Handler
	private void resetClick( Object sender, System.EventArgs e )
	{
		// Discards the changes in the model and disables Apply and Reset again.
		m_model.resetModel();
		m_table.fireStructureChanged();
		this.setChangeEnablement( false );
	}


	// Action Event Handler
	private void rightsClick( Object sender, System.EventArgs e )
	{
		int idx = this.getSelectedRow();
		if ( idx >= 0 )
		{
			com.elrevia.tormelin.gui.model.action.AccessRightsActionUtils.showAccessRightsViewer(
				this, m_model.getPromotionStateAt( idx ), m_server );
		}
	}


	/// <summary>
	/// Apply and Reset follow whether there are pending changes; the row buttons follow the
	/// selected row and its place in the list.
	/// </summary>
	private void setChangeEnablement( bool changed )
	{
		// With 3 rows and row 2 selected, edit, delete, promote, up and rights are enabled and
		// down is not; with no selection only Apply and Reset can be on.
		int idx = this.getSelectedRow();
		m_applyBtn.Enabled = changed;
		m_resetBtn.Enabled = changed;
		m_editBtn.Enabled = idx >= 0;
		m_deleteBtn.Enabled = idx >= 0;
		m_promoteBtn.Enabled = idx > 0;
		m_upBtn.Enabled = idx > 0;
		m_downBtn.Enabled = idx >= 0 && idx < m_model.getRowCount() - 1;
		m_rightsBtn.Enabled = idx >= 0;
	}


	/// <summary>
	/// Routes table events back to the enclosing control: the end of a selection refreshes the
	/// button states, and Enter or a double-click edits the selected row.
	/// </summary>
	public class Table_Impl : Table
	{
		private PromotionComponent _enclosing;

		public override void startSelection()
		{
		} //end of startSelection.


		public override void gatherSelection( Object o )
		{
		} //end of gatherSelection.


		public override void endSelection()
		{
			// Passing Apply's current state keeps the pending-change flag unchanged while the row
			// buttons follow the new selection.
			_enclosing.setChangeEnablement( _enclosing.m_applyBtn.Enabled );
		} //end of endSelection.


		public override bool handleEnterPressed()
		{
			_enclosing.addPromotionState( true );
			return true;
		} //end of handleEnterPressed.


		public override void handleDoubleClick()
		{
			_enclosing.addPromotionState( true );
		} //end of handleDoubleClick.


		public Table_Impl( PromotionComponent enclosingInstance )
		{
			this._enclosing = enclosingInstance;
		}
	} //end of class Table_Impl


	/// <summary>
	/// Commits through updateModel like Apply, but does not refresh the table or the buttons.
	/// </summary>
	public virtual bool isValidInput()
	{
		return m_model.updateModel( m_handler );
	}


	public virtual Object getButtonExtension()
	{
		return m_buttonExt;
	}


	public virtual int getExtensionLocation()
	{
		return 1;
	}
}
