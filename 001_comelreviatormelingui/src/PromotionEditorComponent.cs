/*
 * A form for the name, description and label of one promotion state, used both as the content and
 * as the validator of an OkCancelDialog. editPromotion loads a state and its row index, where a
 * null state means a new one. isValidInput then asks the model either to create a state from the
 * fields or to modify the loaded one at that row, and getPromotionState returns the result. The
 * label combo is rebuilt from the model's view labels whenever the model or view changes, and its
 * items are matched back to labels by ID.
 */
using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;
using com.tormelin;
using java.util;
using Label = System.Windows.Forms.Label;
using View = com.tormelin.View;

namespace com.elrevia.tormelin.gui;

public class PromotionEditorComponent : UserControl, InputValidator
{
	private const string EMPTY = "";
	private PromotionStateModel m_model;
	private PromotionState m_state = null;
	/// <summary>
	/// Stays -1 until editPromotion supplies a row.
	/// </summary>
	private int m_rowIndex = -1;

	private TormeLinRichTextBox m_name;
	private TormeLinRichTextBox m_description;
	private ComboBox m_labels;
	private Label m_nameLabel;
	private Label m_descLabel;
	private Label m_viewLabel;

	private ErrorHandlerImpl m_handler;
	
	public PromotionEditorComponent()
	{
		this.InitializeComponent();
		
		m_handler = new ErrorHandlerImpl(this);
		this.setPromotionStateModel(new PromotionStateModel());

		FormLayoutEngine layout = new FormLayoutEngine();
		layout.setConstraints(
			"m_nameLabel.left=form.left," +
			"m_nameLabel.top=form.top," +
			"m_name.left=form.left," +
			"m_name.right=form.right," +
			"m_name.top=m_nameLabel.bottom," +
			"m_descLabel.left=form.left," +
			"m_descLabel.top=m_name.bottom+6," +
			"m_labels.left=form.left," +
			"m_labels.right=form.right," +
			"m_labels.bottom=form.bottom," +
			"m_viewLabel.left=form.left," +
			"m_viewLabel.bottom=m_labels.top," +
			"m_description.left=form.left," +
			"m_description.top=m_descLabel.bottom," +
			"m_description.right=form.right," +
			"m_description.bottom=m_viewLabel.top-6"
			);
		layout.SetEnabled(this, true);
		TabOrder.setTabOrder(
			"m_nameLabel, m_name, m_descLabel, m_description, " + 
			"m_viewLabel, m_labels", this);
	}
	
	
	public virtual void setPromotionStateModel( PromotionStateModel model )
	{
		m_model = model;
		this.initModel();
		if ( m_state != null )
		{
			// The loaded state's label must be non-null here, since getID is called on it without
			// a null check.
			if ( m_state.getLabel().getID() >= 0 )
			{
				// indexForLabelID gives -1 when no item matches, which leaves the combo with no
				// selection.
				m_labels.SelectedIndex = this.indexForLabelID( m_state.getLabel().getID() );
			}
			else
			{
				m_labels.SelectedIndex = 0;
			}
		}
		else
		{
			// Index 0 needs at least one label in the combo.
			m_labels.SelectedIndex = 0;
		}
	}
	
	
	public virtual PromotionStateModel getPromotionStateModel()
	{
		return m_model;
	}
	
	
	public virtual void setView( View view )
	{
		m_model.setView( view );
		this.initModel();
		if ( m_state != null )
		{
			if ( m_state.getLabel().getID() >= 0 )
			{
				m_labels.SelectedIndex = this.indexForLabelID( m_state.getLabel().getID() );
			}
			else
			{
				m_labels.SelectedIndex = 0;
			}
		}
		else
		{
			m_labels.SelectedIndex = 0;
		}
	}
	
	
	public virtual View getView()
	{
		return m_model.getView();
	}
	
	
	public virtual void editPromotion( PromotionState state, int index )
	{
		m_state = state;
		m_rowIndex = index;
		if ( m_state != null )
		{
			m_name.Text = m_state.getName();
			m_description.Text = m_state.getDescription();
			// A missing label or an ID of -1 falls back to the first entry.
			if ( m_state.getLabel() == null || m_state.getLabel().getID() == -1 )
			{
				m_labels.SelectedIndex = 0;
			}
			else
			{
				m_labels.SelectedIndex = this.indexForLabelID( m_state.getLabel().getID() );
			}
		}
		else
		{
			m_name.Text = "";
			m_description.Text = "";
			m_labels.SelectedIndex = 0;
		}
	}
	
	
	/// <summary>
	/// The selected item is unwrapped from its ComboDisplay; with nothing selected, obj stays null.
	/// </summary>
	public virtual bool isValidInput()
	{
		Object obj = null;
		Object label = m_labels.SelectedItem;
		if ( label != null && label is ComboDisplay)
		{
			obj = ((ComboDisplay)label).getObject();
		}

		if ( m_state == null )
		{
			// A null result means creation failed and the error went to the handler. On success
			// m_state is set, so a later call modifies this state rather than creating another
			// one.
			PromotionState state = m_model.createPromotionState( this.m_name.Text, this.m_description.Text, obj, m_handler);
			if ( state != null )
			{
				m_state = state;
				return true;
			}
		}
		else
		{
			return m_model.modifyPromotionState( m_state, m_rowIndex, 
				this.m_name.Text, this.m_description.Text, obj, m_handler
				);
		}
		return false;
	}
	
	
	public virtual PromotionState getPromotionState()
	{
		return m_state;
	}
	
	
	private void initModel()
	{
		m_labels.Items.Clear();
		// The combo keeps the order of the model's view labels.
		Vector v = m_model.getViewLabels();
		for ( int i = 0; i < v.size(); i++ )
		{
			m_labels.Items.Add( new ComboDisplay( v.elementAt( i ) ) );
		}
	}
	
	
	/// <summary>
	/// count rises for every item, including ones that are not labels, so it matches the combo
	/// index. For items with IDs 3 and 7, ID 7 gives 1 and ID 9 gives -1.
	/// </summary>
	private int indexForLabelID( int id )
	{
		System.Collections.IEnumerator enumeration = m_labels.Items.GetEnumerator();

		int count = 0;
		while ( enumeration.MoveNext()  )
		{
			Object obj = enumeration.Current;

			if ( obj != null && obj is ComboDisplay)
			{
				Object label = ((ComboDisplay)obj).getObject();
				if ( label is com.tormelin.Label)
				{
					com.tormelin.Label lbl = (com.tormelin.Label)label;
					if ( lbl.getID() == id )
					{
						return count;
					}
				}
			}
			count++;
		}
		return -1;
	}
	
	
	private void InitializeComponent()
	{
		this.m_name = new TormeLinRichTextBox();
		this.m_description = new TormeLinRichTextBox();
		this.m_labels = new System.Windows.Forms.ComboBox();
		this.m_nameLabel = new System.Windows.Forms.Label();
		this.m_descLabel = new System.Windows.Forms.Label();
		this.m_viewLabel = new System.Windows.Forms.Label();
		this.SuspendLayout();
		this.m_name.Name = "m_name";
		this.m_name.MaxLength = 64;
		this.m_description.Name = "m_description";
		this.m_description.Multiline = true;
		this.m_labels.Name = "m_labels";
		this.m_nameLabel.Name = "m_nameLabel";
		this.m_nameLabel.Text = Res.getActionInfo( ResIDs.PROMOTION_EDITOR_NAME_LABEL_ACTION ).getText();
		this.m_descLabel.Name = "m_descLabel";
		this.m_descLabel.Text = Res.getActionInfo( ResIDs.PROMOTION_EDITOR_DESCRIPTION_LABEL_ACTION ).getText();
		this.m_viewLabel.Name = "m_viewLabel";
		this.m_viewLabel.Text = Res.getActionInfo( ResIDs.PROMOTION_EDITOR_VIEW_LABEL_ACTION ).getText();
		this.Controls.AddRange( new System.Windows.Forms.Control[] { this.m_nameLabel, this.m_name, this.m_descLabel, this.m_description, this.m_viewLabel, this.m_labels} );
		this.Name = "PromotionEditorComponent";
		this.Size = new System.Drawing.Size(325, 250);
		this.ResumeLayout(false);

	}
} // end class PromotionEditorComponent
