namespace com.elrevia.tormelin.gui
{
   public abstract partial class AbstractItemEditor
   {
    /// <summary>
    /// The model of the item being edited; the bound controls register with it.
    /// </summary>
    public com.elrevia.tormelin.gui.model.ItemModel m_itemModel;
    /// <summary>
    /// The CustomControls of the current item's controls, in the order they were made.
    /// </summary>
    public java.util.Vector m_customList;
    private System.ComponentModel.Container components;
    public ErrorHandlerImpl m_handler;

    /// <summary>
    /// Creates the controls for the current item. Called on every setItem, after the model holds
    /// the item.
    /// </summary>
    public virtual void InitializeComponent()
      {
      }

    /// <summary>
    /// Sets the layout constraints and tab order of the controls InitializeComponent made.
    /// </summary>
    public virtual void layoutTabs()
      {
      }

    /// <summary>
    /// Puts the item into the model, then rebuilds the editor's controls for it. readOnly is
    /// passed to the model only when useReadOnly is set; otherwise the model decides from the item.
    /// </summary>
    private void _setItem(com.tormelin.ViewMember value, bool readOnly, bool useReadOnly)
      {
        m_itemModel.setItem(value, m_handler, useReadOnly ? new java.lang.Boolean(readOnly) : null);
        SuspendLayout();
        wipeOutControls();
        m_customList.removeAllElements();
        m_itemModel.removeAllItemBindings();
        if (value != null)
          {
            InitializeComponent();
            layoutTabs();
            setWorkflowListeners(new WorkAction(this));
            setInitialControlValues();
            // The workflow starts from the filled controls; a model that cannot edit the item
            // disables them here.
            m_itemModel.initializeProperties();
          }
        ResumeLayout(true);
      }
   }
}
