/*
 * Builds a form panel with editable name and description boxes and read-only "by" and "on" labels,
 * laid out as a two-column grid by a constraint string. An optional extra label and value row can
 * be added underneath. The constructor runs InitializeComponent first, because the constraint and
 * tab-order strings refer to the child controls by their Name values. Callers fill the fields with
 * setSTName, setSTDescription and setCreated, then read them back and call verifySTName before
 * using the name.
 */
namespace com.elrevia.tormelin.gui {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using com.elrevia.tormelin.gui.model;

    using com.elrevia.tormelin;
    using com.elrevia.tormelin.gui.view;
    using com.elrevia.tormelin.gui.model.action;
    using com.tormelin;

    public class NamePropertiesControl : FormLayoutPanel {
	private const String EMPTY = "";

	private TormeLinRichTextBox m_name;
	private TormeLinRichTextBox m_description;

	private System.Windows.Forms.Label by;
	private System.Windows.Forms.Label on;
	private System.Windows.Forms.Label nameLabel;
	private System.Windows.Forms.Label descLabel;
	private System.Windows.Forms.Label byLabel;
	private System.Windows.Forms.Label onLabel;

	public NamePropertiesControl() : this( (Control) null, (Control) null ) {
	}

	/// <summary>
	/// The extra row is used only when both label and value are non-null. If either is null, both
	/// are ignored and the layout ends at the "on" row. Both controls need a Name, because their
	/// names are spliced into the constraint and tab-order strings.
	/// </summary>
	public NamePropertiesControl( Control label, Control value ) {
	    InitializeComponent();

	    if( ( label != null ) && ( value != null ) ) {
		Controls.AddRange( new Control[] { label, value } );
		String labelName = label.Name;
		String valueName = value.Name;

		// The returned string is used below as a control name. Every value control starts 6 pixels
		// right of that control's right edge, so the value column lines up. The extra label is
		// included, so a long caption widens the column too.
		String largest = UIUtils.largestLength( new Control[] { nameLabel, descLabel, byLabel, onLabel, label } );

		setConstraints( "nameLabel.left=form.left, nameLabel.top=form.top, " +
				"m_name.top=form.top, m_name.right=form.right, " +
				"descLabel.left=form.left, descLabel.top=m_name.bottom+6, " +
				"m_description.top=descLabel.top, m_description.right=form.right, " +
				"byLabel.left=form.left, byLabel.top=m_description.bottom+6, " +
				"by.top=byLabel.top, " +
				"onLabel.left=form.left, onLabel.top=by.bottom+6, " +
				"on.top=onLabel.top, " +

				"m_name.left=" + largest + ".right+6, " +
				"m_description.left=" + largest + ".right+6, " +
				"by.left=" + largest + ".right+6, " +
				"on.left=" + largest + ".right+6, " +

				labelName + ".left=form.left, " +
				labelName + ".top=on.bottom+6, " +
				valueName + ".left=" + largest + ".right+6, " +
				valueName + ".top=on.bottom+6" );

		TabOrder.setTabOrder( "nameLabel, m_name, descLabel, m_description, " +
				      "byLabel, by, onLabel, on, " + labelName + ", " + valueName,
				      this );

	    } else {
		String prefLargest = UIUtils.largestLength( new Control[] { nameLabel, descLabel, byLabel, onLabel } );

		setConstraints( "nameLabel.left=form.left, nameLabel.top=form.top, " +
				"m_name.top=form.top, m_name.right=form.right, " +
				"descLabel.left=form.left, descLabel.top=m_name.bottom+6, " +
				"m_description.top=descLabel.top, m_description.right=form.right, " +
				"byLabel.left=form.left, byLabel.top=m_description.bottom+6, " +
				"by.top=byLabel.top, " +
				"onLabel.left=form.left, onLabel.top=by.bottom+6, " +
				"on.top=onLabel.top, " +

				"m_name.left=" + prefLargest + ".right+6, " +
				"m_description.left=" + prefLargest + ".right+6, " +
				"by.left=" + prefLargest + ".right+6, " +
				"on.left=" + prefLargest + ".right+6" );

		TabOrder.setTabOrder( "nameLabel, m_name, descLabel, m_description, " +
				      "byLabel, by, onLabel, on",
				      this );
	    }
	}

	public void InitializeComponent() {
	    this.SuspendLayout();

	    nameLabel = new System.Windows.Forms.Label();
	    ActionInfo ai = Res.getActionInfo( ResIDs.NAME_PROPS_NAME_LABEL_ACTION );
	    nameLabel.Text = ai.getText();
	    nameLabel.TextAlign = ContentAlignment.MiddleLeft;
	    nameLabel.Name = "nameLabel";
	    nameLabel.Location = new System.Drawing.Point( 0, 0 );
	    nameLabel.Size = new System.Drawing.Size( 80, 16 );

	    m_name = new TormeLinRichTextBox();
	    m_name.Name = "m_name";
	    m_name.Location = new System.Drawing.Point( 0, 0 );
	    m_name.Size = new System.Drawing.Size( 200, 20 );

	    descLabel = new System.Windows.Forms.Label();
	    ai = Res.getActionInfo( ResIDs.NAME_PROPS_DESCRIPTION_LABEL_ACTION );
	    descLabel.Text = ai.getText();
	    descLabel.TextAlign = ContentAlignment.MiddleLeft;
	    descLabel.Name = "descLabel";
	    descLabel.Location = new System.Drawing.Point( 0, 0 );
	    descLabel.Size = new System.Drawing.Size( 80, 16 );

	    m_description = new TormeLinRichTextBox();
	    m_description.Name = "m_description";
	    m_description.Location = new System.Drawing.Point( 0, 0 );
	    m_description.Size = new System.Drawing.Size( 200, 100 );
	    m_description.Multiline = true;
	    m_description.ScrollBars = RichTextBoxScrollBars.Vertical;
	    m_description.AcceptsTab = false;
	    m_description.WordWrap = true;

	    byLabel = new System.Windows.Forms.Label();
	    ai = Res.getActionInfo( ResIDs.NAME_PROPS_CREATED_BY_LABEL_ACTION );
	    byLabel.Text = ai.getText();
	    byLabel.TextAlign = ContentAlignment.MiddleLeft;
	    byLabel.Name = "byLabel";
	    byLabel.Location = new System.Drawing.Point( 0, 0 );
	    byLabel.Size = new System.Drawing.Size( 80, 16 );

	    by = new System.Windows.Forms.Label();
	    by.TextAlign = ContentAlignment.MiddleLeft;
	    by.Name = "by";
	    by.Location = new System.Drawing.Point( 0, 0 );
	    by.Size = new System.Drawing.Size( 200, 16 );

	    onLabel = new System.Windows.Forms.Label();
	    ai = Res.getActionInfo( ResIDs.NAME_PROPS_CREATED_ON_LABEL_ACTION );
	    onLabel.Text = ai.getText();
	    onLabel.TextAlign = ContentAlignment.MiddleLeft;
	    onLabel.Name = "onLabel";
	    onLabel.Location = new System.Drawing.Point( 0, 0 );
	    onLabel.Size = new System.Drawing.Size( 80, 16 );

	    on = new System.Windows.Forms.Label();
	    on.TextAlign = ContentAlignment.MiddleLeft;
	    on.Name = "on";
	    on.Location = new System.Drawing.Point( 0, 0 );
	    on.Size = new System.Drawing.Size( 200, 16 );

	    this.Controls.AddRange (
				    new System.Windows.Forms.Control[] {
					nameLabel,
					m_name,
					descLabel,
					m_description,
					byLabel,
					by,
					onLabel,
					on} );


	    this.Name = "NamePropertiesControl";

	    this.ResumeLayout( false );
	}

	public String getSTName() {
	    return m_name.Text;
	}

	public String getSTDescription() {
	    return m_description.Text;
	}

	public void setSTName( Property prop, string text ) {
	    // The property must be a TextProperty or the cast throws. Its maximum length is applied to
	    // the box before the text is set.
	    m_name.MaxLength = ( (TextProperty) prop ).getMaxLength();
	    m_name.Text = text;
	}

	public void setSTDescription( Property prop, string text ) {
	    m_description.MaxLength = ( (TextProperty) prop ).getMaxLength();
	    m_description.Text = text;
	}

	public void setCreated( String createdBy, String createdOn ) {
	    by.Text = createdBy;
	    on.Text = createdOn;
	}

	public bool verifySTName() {
	    // A null name fails the is-check and counts as valid. Only the exact empty string is
	    // rejected, so a name made only of spaces passes. An empty name shows the warning through
	    // a new error handler and returns false.
	    if( getSTName() is String ) {
		String nameString = getSTName();
		if( nameString.Equals( EMPTY ) ) {
		    ErrorHandlerImpl errorHandlerImpl = new ErrorHandlerImpl( this );
		    errorHandlerImpl.handleMessage( null, Res.getString( ResIDs.ENTER_PROJECT_NAME_WARNING_MSG ), null, 0, 0, 0 );
		    return false;
		}
	    }
	    return true;
	}

	public void setControlsEnabled( bool enabled ) {
	    this.m_name.Enabled = enabled;
	    this.m_description.Enabled = enabled;
	}
    }
}
