/*
 * Builds a wizard page with three note text boxes stacked above a view configuration panel, and
 * passes a view and its configuration to and from that panel's model. The constructor first
 * creates the controls, then positions them with constraint strings that refer to the names given
 * during creation. Callers call setView to fill the model and getViewConfiguration to read back
 * the result.
 */
using System.Drawing;
using System.Windows.Forms;
using com.tormelin;
using View = com.tormelin.View;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
  public class ViewBaseConfigControl : WizardControl
  {
    public ViewBaseConfigControl()
    {
      InitializeComponent();
      engine.SetEnabled( this,true );
      // Constraints find controls by Name, so "top", "mid", "bot" and "m_viewPanel" must match
      // InitializeComponent; the panel's right edge sits at 75% of the form width.
      engine.setConstraints("top.left=form.left+6, top.top=form.top+6, top.right=form.right-6, mid.left=form.left+6, mid.top=top.bottom+6, mid.right=form.right-6, bot.left=form.left+6, bot.top=mid.bottom+6, bot.right=form.right-6, m_viewPanel.left=form.left+6, m_viewPanel.top=bot.bottom+6, m_viewPanel.right=form.75%");
      TabOrder.setTabOrder("top, mid, bot, m_viewPanel", this);

    }

    virtual public void setView(View view)
    {
      m_view = view;
      ViewConfigModel cfgModel = m_viewPanel.getModel();
      cfgModel.setView(m_view);
      // The view must be non-null, since its configuration is read here.
      cfgModel.setViewConfiguration(m_view.getConfiguration());
    }

    public virtual void InitializeComponent()
    {
      ViewBaseConfigControl thisPanel = this;
      thisPanel.SuspendLayout();
      
      System.Windows.Forms.TextBox topTextBox = ButtonFactory.createTextBoxNote(this);
      topTextBox.Text = Res.getString(ResIDs.NEW_VIEW_CAN_FLOAT_NOTE);

      topTextBox.Name = "top";
      topTextBox.BackColor = background;
      topTextBox.Size = new Size(100,40);

      System.Windows.Forms.TextBox midTextBox = ButtonFactory.createTextBoxNote(this);
      midTextBox.Text = Res.getString(ResIDs.CONFIGURATION_ISOLATE_VIEW_NOTE);

      midTextBox.Name = "mid";
      midTextBox.BackColor = background;
      midTextBox.Size = new Size(100,40);

      System.Windows.Forms.TextBox botTextBox = ButtonFactory.createTextBoxNote(this);
      botTextBox.Text = Res.getString(ResIDs.FLOATING_CONFIGURATION_NOTE);

      botTextBox.Name = "bot";
      botTextBox.BackColor = background;
      botTextBox.Size = new Size(100,40);

			m_viewPanel = new ViewConfigComponent();
      m_viewPanel.setCurrentText(Res.getString(ResIDs.FLOATING_CONFIGURATION));
      ViewConfigModel cfgModel = m_viewPanel.getModel();
      cfgModel.setIncludeRevisions(false);

      m_viewPanel.Text = Res.getString(ResIDs.SPECIFY_CONFIGURATION);
      m_viewPanel.Name = "m_viewPanel";
      m_viewPanel.BackColor = background;
      thisPanel.Controls.AddRange(new Control[] { topTextBox, midTextBox, botTextBox,
                                    (Control)m_viewPanel});
      thisPanel.Size = new Size(500, 350);
      thisPanel.ResumeLayout(false);
    }


    public virtual ViewConfiguration getViewConfiguration()
    {
      return m_viewPanel.getModel().getViewConfiguration();
    }


    //Function for setting whether the Config submission is available for server or not
    public virtual void setConfigEnabled(bool enabled)
    {
       m_viewPanel.set_Enabled(enabled);
    }
  
    public virtual void setTipConfigEnabled(bool enabled)
    {
      m_viewPanel.setTipConfigEnabled(enabled);
    }

    public virtual bool isTipConfigEnabled()
    {
      return m_viewPanel.isTipConfigEnabled();
    }

    /** WizardPage implementation */
    public override void initialize()
    {
      m_viewPanel.Focus();
    }
    
    /** WizardPage implementation */
    public override bool isSelectionEnabled()
    {
      return true;
    }
    
    /** WizardPage implementation */
    public override bool canProceed()
    {
      // No check is made on the configuration entered, so the page never blocks moving on.
      return true;
    }

    private View m_view;   
    private ViewConfigComponent m_viewPanel;
    private const string VIEW_BASE_CONFIG = "View Base Config";
  }
}
