/*
 * Provides a combo-box control bound to an integer-valued property of a view member. The
 * constructor picks an editor model by the kind of property (enumerated, user object, label
 * object, or anything else) and hosts that editor's combo box. A setControlValue call with init
 * true resolves the property and subscribes to selection changes. Later calls with init false
 * refresh the selection from the item. doUpdateOfValue compares the editor's initial and selected
 * values, writes any change back and may then clear the view's current process item. The
 * nonUserUpdate flag keeps selection changes made by the code itself from reaching the workflow
 * listener.
 */
using System;
using java.lang;
using com.elrevia.tormelin.gui.model;
using com.tormelin;
using Property = com.tormelin.Property; 
using System.Windows.Forms;
namespace com.elrevia.tormelin.gui
{
  public class CustomComboBoxControl : CustomControl
  {
    private int m_heightEx=0;
    private String m_sort="No";
    private com.tormelin.Property m_currentProp=null;

    private ComboPropertyEditor editor=null;

    /// <summary>
    /// True only while the code itself is changing the selection, so comboBox_SelectionChanged
    /// ignores those changes.
    /// </summary>
    private bool nonUserUpdate = false;
    private com.tormelin.View view;

    public CustomComboBoxControl(com.tormelin.ViewMember it, com.tormelin.Property prop, String sort) : base()
    {
      view = it.getView();
      // Only the exact string "Yes" turns sorting on; "yes" or "No" leave the list unsorted.
      bool sortBoo = sort.Equals("Yes");
      // Enumerated properties are tested first and go through the virtual factory; the
      // object-property checks below only see non-enumerated properties.
      if ((prop) is EnumeratedProperty)
	editor = createEnumPropertyEditor(it, prop, sortBoo);
      else if (isUserProperty(prop))
      {
	// The item's current integer value and its server are handed to the user model.
	int propValue = ((TypedResource)it).getIntegerValue(prop);
	editor = new ComboPropertyEditor();
	editor.setModel(new UserPropertyEditorModel(((TypedResource)it).getServer()
						    , propValue, sortBoo));
      }
      else if (isLabelProperty(prop))
      {
	int propValue = ((TypedResource)it).getIntegerValue(prop);
	editor = new ComboPropertyEditor();
	// The label model also receives the view's sorted labels from SDKDisplayNames.
	editor.setModel(new LabelPropertyEditorModel(((TypedResource)it).getServer()
                   , SDKDisplayNames.getSortedViewLabels(view, 2)
						     , propValue, true, sortBoo));
      }
      else
      {
	// Any other property falls back to the basic model, which receives the view member and
	// property themselves.
	int propValue = ((TypedResource)it).getIntegerValue(prop);
	editor = new ComboPropertyEditor();
	editor.setModel(new BasicPropertyEditorModel(it, prop, propValue, sortBoo));
      }
      // The editor's combo box becomes the hosted control, so the base class's name, position and
      // size setters act on it; Dock None keeps those explicit bounds in effect.
      setControl(editor.getComboBox());
      getControl().Dock = System.Windows.Forms.DockStyle.None;
      
    }
    
    //makes it easier to override behavior for subclasses.
    public virtual ComboPropertyEditor createEnumPropertyEditor(com.tormelin.ViewMember it
							  ,com.tormelin.Property prop, bool sortBoo)
    {
      // Builds the editor for enumerated properties, seeded with the item's current integer value;
      // being virtual, a subclass can substitute its own editor.
      int propValue = ((TypedResource)it).getIntegerValue(prop);
      ComboPropertyEditor ed = new ComboPropertyEditor();
      ed.setModel(new EnumPropertyEditorModel(prop, propValue, sortBoo));
      return ed;
    }
    
    /// <summary>
    /// True only for an ObjectProperty whose value type is User.Type.
    /// </summary>
    private bool isUserProperty(com.tormelin.Property prop)
    {
      if (prop  is ObjectProperty)
      {
	ObjectProperty ob = (ObjectProperty) prop;
	if (ob.getTypeOfValue()  is User.Type)
	  return true;
      }
      return false;  
    }

    /// <summary>
    /// True only for an ObjectProperty whose value type is Label.Type.
    /// </summary>
    private bool isLabelProperty(com.tormelin.Property prop)
    {
      if (prop  is ObjectProperty)
      {
	ObjectProperty ob = (ObjectProperty) prop;
	if (ob.getTypeOfValue()  is com.tormelin.Label.Type)
	  return true;
      }
      return false;
    }
    
    public override void updateControlValue(com.tormelin.ViewMember it, object val)
    {
      if (isPropertyControl())
      {
	// A null value leaves the selection as it is; a set value is applied under nonUserUpdate so it
	// is not reported as a user edit.
	Integer v = (Integer) val;
	if (v != null)
	{
	  int x = v.intValue();
	  nonUserUpdate = true;
	  editor.setSelectedValue(x);
	  nonUserUpdate = false;
	}
      }
    }
    
    public override void setControlValue(com.tormelin.ViewMember it,  bool init)
    {
      // With init false the selection is re-read from the item when the property still resolves.
      // With init true the property is cached in m_currentProp and the handler is attached; each
      // such call attaches another handler.
      if (init == false)
      {
	if (isPropertyControl())
	{
	  com.tormelin.Property prop = getPropertyOrNull(((TypedResource)it).getType()
						    , this.m_propertyName);
	  if (prop != null)
	  {
	    nonUserUpdate = true;
	    editor.setSelectedValue(((TypedResource)it).getIntegerValue(prop));
	    nonUserUpdate = false;
	  }
	}
      }
      else
      {
	if (isPropertyControl())
	{
	  m_currentProp = getPropertyOrNull(((TypedResource)it).getType(), m_propertyName);
          ((ComboBox)getControl()).SelectedIndexChanged += new EventHandler(comboBox_SelectionChanged);
	}
      }
    }

    private void processItemCheck(com.tormelin.Item it, com.tormelin.Property prop, int sel)
    {
      // Clears the view's current process item when that item is moved to one of three states: a
      // change request's Status to FIXED, a task's StTaskStatus to FINISHED, or a requirement's
      // Status to COMPLETE. Other properties and values do nothing.
      if (prop.getName().Equals("Status") &&
	  prop.getType()  is com.tormelin.ChangeRequest.Type)
      {
	if (sel == com.tormelin.ChangeRequest.Status.FIXED.getID())
	  if (com.elrevia.tormelin.gui.model.ProcessItem.isCurrentProcessItem(it, view))
	    com.elrevia.tormelin.gui.model.ProcessItem.clearProcessItem(view);
      }
      else if (prop.getName().Equals("StTaskStatus") &&
	  prop.getType()  is com.tormelin.Task.Type)
      {
	if (sel == com.tormelin.Task.Status.FINISHED.getID())
	  if (com.elrevia.tormelin.gui.model.ProcessItem.isCurrentProcessItem(it, view))
	    com.elrevia.tormelin.gui.model.ProcessItem.clearProcessItem(view);
      }
      else if (prop.getName().Equals("Status") &&
           prop.getType()  is com.tormelin.Requirement.Type)
      {
        if (sel == com.tormelin.Requirement.Status.COMPLETE.getID())
    if (com.elrevia.tormelin.gui.model.ProcessItem.isCurrentProcessItem(it, view))
      com.elrevia.tormelin.gui.model.ProcessItem.clearProcessItem(view);
      }
    }

    public override bool doUpdateOfValue(com.tormelin.ViewMember vm,  bool doChange)
    {
      // Returns true when the selection differs from the initial value and vm is an Item, whether
      // or not anything is written; doChange false makes it a pure comparison. Example: initial 3,
      // selected 5, doChange true writes 5, runs processItemCheck and returns true.
      int oldSel = editor.getInitialValue();
      int sel = editor.getSelectedValue();
      if (oldSel != sel)
      {
	if (vm  is com.tormelin.Item)
	{
	  com.tormelin.Item it = (com.tormelin.Item)vm;
	  if (doChange)
	  {
	    if (isPropertyControl())
	    {
	      com.tormelin.Property prop = getPropertyOrNull(((TypedResource)it).getType()
						      , m_propertyName);
	      if (prop != null)
	      {
		((TypedResource)it).setIntegerValue(prop, sel);
		processItemCheck(it, prop, sel);
	      }
	    }
	  }
	  return true;
	}	
      }
      return false;
    }

    public virtual void limitValues(object[] values)
    {
      // Converts each Integer to int and maps null entries to -1 before restricting the editor;
      // {2, null, 7} becomes {2, -1, 7}.
      int[] limitVals=new int[values.Length];
      for (int i=0; i<values.Length; i++)
      {
	object o = values[i];
	Integer ival = (Integer)o;
	if (ival != null)
	  limitVals[i]=ival.intValue();
	else
	  limitVals[i]=-1;
      }
      // Restricting the values can change the selection, so it is guarded from the listener.
      nonUserUpdate=true;
      editor.restrictValues(limitVals);
      nonUserUpdate=false;

    }
        
    public override void setHeightExAtt(int value)
    {
      m_heightEx = value;
    }
    public override void setSortAtt(object value)
    {
      if (value  is String) 
	m_sort=(String)value;
    }

    public virtual void	 comboBox_SelectionChanged(object sender, System.EventArgs ea)
    {
      // The new selection is forwarded as an Integer only when a listener was added and the
      // property resolved during init.
      if (nonUserUpdate == false)
      {
	if (m_workflowListener != null)
	  if (m_currentProp != null)
	  {
	    int sel = editor.getSelectedValue();
	    m_workflowListener.propertyChanged(m_currentProp, new Integer(sel));
	  }
      }
    }
  }
} // namespace end
