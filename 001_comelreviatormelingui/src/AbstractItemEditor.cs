using System;
using System.Windows.Forms;
using com.quavavio.tormelin.gui.basic;
using com.tormelin;
using java.awt;
using java.beans;
using java.util;
namespace com.elrevia.tormelin.gui
{
   /// <summary>
   /// The AbstractItemEditor class is the base class for
   /// all property page editors.
   /// </summary>
   public abstract partial class AbstractItemEditor : FormLayoutPanel, com.elrevia.tormelin.gui.model.IItemEditor, com.elrevia.tormelin.gui.model.ItemModelListener
   {
    public AbstractItemEditor()
      : base()
      
    {
      m_customList = new java.util.Vector();
      components = null;
      m_handler = new ErrorHandlerImpl(this);
      m_itemModel = new com.elrevia.tormelin.gui.model.ItemModel();
      // This registration routes the model's propertyChanged, limitValues and enableProperty calls
      // to this editor.
      m_itemModel.addItemModelListener(this);
      // DoubleBuffer only takes effect together with AllPaintingInWmPaint and UserPaint, and the
      // three together reduce flicker while the panel is repainted.
      SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
      SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
    }

    /* (non-Javadoc)
     * @see com.elrevia.tormelin.gui.model.IItemEditor#getItemModel()
     */
    public virtual com.elrevia.tormelin.gui.model.ItemModel getItemModel()
    {
        return m_itemModel;
    }

    /* (non-Javadoc)
     * @see com.elrevia.tormelin.gui.model.IItemEditor#setItem(com.tormelin.ViewMember)
     */
    public virtual void setItem(com.tormelin.ViewMember value)
      {
        // This overload passes false as the third flag, while the read-only overload passes true,
        // so the two calls differ by more than the read-only value.
        _setItem(value, false, false);
      }

    /* (non-Javadoc)
     * @see com.elrevia.tormelin.gui.model.IItemEditor#setItem(com.tormelin.ViewMember, boolean)
     */
    public virtual void setItem(com.tormelin.ViewMember value, bool readOnly)
      {
        _setItem(value, readOnly, true);
      }

    /* (non-Javadoc)
     * @see com.elrevia.tormelin.gui.model.IItemEditor#getItem()
     */
    public virtual com.tormelin.ViewMember getItem()
    {
        return m_itemModel.getItem();
    }

    /* (non-Javadoc)
     * @see com.elrevia.tormelin.gui.model.IItemEditor#getComponent()
     */
    public virtual System.Object getComponent()
    {
        return this;
    }

    /* (non-Javadoc)
     * @see com.elrevia.tormelin.gui.model.IItemEditor#addPropertyChangeListener(java.beans.PropertyChangeListener)
     */
    public virtual void addPropertyChangeListener(java.beans.PropertyChangeListener listener)
    {
    }

    /* (non-Javadoc)
     * @see com.elrevia.tormelin.gui.model.IItemEditor#addPropertyChangeListener(java.lang.String, java.beans.PropertyChangeListener)
     */
    public virtual void addPropertyChangeListener(System.String propertyName, java.beans.PropertyChangeListener listener)
    {
    }

    /* (non-Javadoc)
     * @see com.elrevia.tormelin.gui.model.IItemEditor#removePropertyChangeListener(java.beans.PropertyChangeListener)
     */
    public virtual void removePropertyChangeListener(java.beans.PropertyChangeListener listener)
    {
    }

    /* (non-Javadoc)
     * @see com.elrevia.tormelin.gui.model.IItemEditor#removePropertyChangeListener(java.lang.String, java.beans.PropertyChangeListener)
     */
    public virtual void removePropertyChangeListener(System.String propertyName, java.beans.PropertyChangeListener listener)
    {
    }

    /* (non-Javadoc)
     * @see com.elrevia.tormelin.gui.model.IItemEditor#getSupportsUpdateOfValues()
     */
    public virtual bool getSupportsUpdateOfValues()
    {
        // The base editor does not support updating values, and doUpdateOfValues returns false to
        // match. A subclass that supports it should override both members.
        return false;
    }

    /* (non-Javadoc)
     * @see com.elrevia.tormelin.gui.model.IItemEditor#doUpdateOfValues(com.tormelin.ViewMember)
     */
    public virtual bool doUpdateOfValues(com.tormelin.ViewMember item)
    {
        return false;
    }

    /* (non-Javadoc)
     * @see com.elrevia.tormelin.gui.model.IItemEditor#setInitialControlValues()
     */
    public virtual void setInitialControlValues()
      {
        // Every registered custom control is filled from the current item, in the order the
        // controls were added. With an empty list, nothing happens.
        for (int i = 0; i < m_customList.size(); i++)
          {
            CustomControl control = (CustomControl)m_customList.elementAt(i);
            control.setControlValue(m_itemModel.getItem(), true);
          }
      }

    /// <summary>
    /// Hook into the workflow of any custom controls
    /// </summary>
    public virtual void setWorkflowListeners(AbstractItemEditor.WorkAction action)
      {
        for (int i = 0; i < m_customList.size(); i++)
          {
            CustomControl control = (CustomControl)m_customList.elementAt(i);
            control.addWorkflowListener(action);
          }
      }

    private void refreshUsers(com.tormelin.ViewMember item)
      {
        ((TypedResource)item).getServer().refreshUsers();
      }

    /// <summary>
    /// Returns true if this object has been explicity modified.
    /// </summary>
    /// <returns>
    /// Returns true if a value has changed.
    /// </returns>
    public virtual bool isDirty()
    {
        return m_itemModel.isItemDirty();
    }

    /// <summary>
    /// Set this editor to be read only.
    /// </summary>
    /// <param name="value">If <b>true</b> no editing of the underlying item will be allowed.</param>
    public virtual void setReadOnly(bool value)
    {
        m_itemModel.setReadOnly(value);
    }

    /// <summary>
    /// Returns true if the underlying item cannot be edited.
    /// </summary>
    /// <returns>True if the underlying item cannot be edited.</returns>
    public virtual bool isReadOnly()
    {
        return m_itemModel.isReadOnly();
    }

    /// <summary>
    /// Attempts to update the items property cache from the Controls bound to the properties. Calling this method
    /// will attempt to update the underlying item.
    /// </summary>
    /// <returns>
    /// <b>True</b> if the update of the local items properties was successful.
    /// </returns>
    public virtual bool apply()
    {
        // The error handler built in the constructor receives any failures from writing the
        // control values back to the item, and the result tells the caller whether that write
        // succeeded.
        bool result = m_itemModel.updateItem(m_handler);
        if (result)
          {
            com.tormelin.ViewMember item = m_itemModel.getItem();
            // New items and read-only items skip the cache refresh. Only an existing item that can
            // be written is reloaded, so the controls show the stored values.
            if (!((TypedResource)item).isNew() && !item.isReadOnly())
                item.getCache().refresh();

            // Rebinding with the one-argument setItem passes false for both flags. If the item
            // cannot be edited afterwards, the exception is swallowed so apply still returns the
            // result of the write.
            try
              {
                setItem(m_itemModel.getItem());
              }
            catch (CannotEditItemException)
              {
              }
          }
        return result;
      }

    /// <summary>
    /// This method will reset the values stored in the object's property cache to the items values.
    /// </summary>
    public virtual void reset()
    {
        m_itemModel.resetItem();
    }

    /// <summary>
    /// This method enables the implementing class to handle special property changes.
    /// </summary>
    /// <param name="prop">The property that has been changed.</param>
    /// <param name="value">The new value that the given property has been changed to.</param>
    public virtual void propertyChanged(com.tormelin.Property prop, System.Object value)
    {
      for (int i = 0; i < m_customList.size(); i++)
        {
          CustomControl control = (CustomControl)m_customList.elementAt(i);
          if (control.isPropertyControl() && control.getPropertyAtt().Equals(prop.getName()))
            {
              // A static control is not written back by the model, so its new value is stored on
              // the item directly before the display is updated. Other controls only have their
              // displayed value changed.
              if (control is CustomStaticControl)
                {
                  m_itemModel.getItem().setValue(prop, value);
                }
              control.updateControlValue(m_itemModel.getItem(), value);
            }
        }
    }

    //---- ItemModelListeners ---------------------------------------------------------------------

    /// <summary>
    /// Gets called by the workflow if the limit of the values for a property has been changed.
    /// </summary>
    /// <param name="prop">The property that should get new limits.</param>
    /// <param name="values">The new list of values for the List.</param>
    public virtual void limitValues(com.tormelin.Property prop, System.Object[] values)
      {
        for(int i = 0; i < m_customList.size(); ++i)
          {
          CustomControl control = (CustomControl)m_customList.elementAt(i);
          // Only combo box and list controls accept value limits. A matching control of any other
          // type ignores the workflow limit.
          if (control.isPropertyControl() && control.getPropertyAtt().Equals(prop.getName()))
            if (control is CustomComboBoxControl)
              ((CustomComboBoxControl) control).limitValues(values);
            else if (control is CustomListControl)
              ((CustomListControl) control).limitValues(values);
          }
      }

    /// <summary>
    /// Gets called by the workflow if an enabled-status has been changed for a property.
    /// </summary>
    /// <param name="prop">The property to change.</param>
    /// <param name="enable">The new status of this property.</param>
    public virtual void enableProperty(com.tormelin.Property prop, bool enable)
      {
        // Controls hold a disabled flag, the inverse of the workflow's enable flag, so XOR with
        // true turns enable into disabled.
        bool TRUE = true;
        for(int i = 0; i < m_customList.size(); ++i)
          {
          CustomControl control = (CustomControl)m_customList.elementAt(i);
          // Every property control whose attribute matches the property name is updated, not only
          // the first one.
          if (control.isPropertyControl() && control.getPropertyAtt().Equals(prop.getName()))
            control.setDisabledAtt(enable ^ TRUE);
          }
      }

    /// <summary>
    /// Set the error handling callback. This editor ignores it.
    /// </summary>
    public virtual void setErrorHandler(com.elrevia.tormelin.gui.model.ErrorHandler handle)
      {
      }

    protected override void Dispose(bool disposing)
      {
        // The components field starts out null and may stay null, so it is checked before it is
        // disposed.
        if (disposing && components != null)
          {
            components.Dispose();
          }
        base.Dispose(disposing);
      }

    private void  wipeOutControls()
      {
        // Get the collection of items contained in the panel
        int len = Controls.Count;
        // Disposing a control removes it from Controls, so the loop runs from the last one down.
        for (int i = len - 1; i >= 0; i--)
          {
            System.Windows.Forms.Control c = Controls[i];
            c.Dispose();
          }
        Controls.Clear();
      }

    public class WorkAction : com.elrevia.tormelin.gui.model.ItemModelListener
    {
        private AbstractItemEditor m_editor;

        public WorkAction(AbstractItemEditor editor)
          {
            m_editor = editor;
          }
        public virtual void propertyChanged(com.tormelin.Property prop, System.Object value)
          {
            // Workflow changes reported to the action are written through the model, so they are
            // tracked like user edits. Limits and enable changes reach the editor through the
            // listener it registers on the model instead.
            m_editor.m_itemModel.setPropertyValue(prop, value);
          }
        public virtual void limitValues(com.tormelin.Property prop, System.Object[] values)
          {
          }
        public virtual void enableProperty(com.tormelin.Property prop, bool enable)
          {
          }
        public new virtual System.Object MemberwiseClone()
          {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
          }
        public override System.String ToString()
          {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
          }
        }
    }
}
