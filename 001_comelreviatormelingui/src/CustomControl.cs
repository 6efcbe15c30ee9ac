/*
 * Provides an abstract base for form controls that show and edit a view member, linking layout
 * metadata to a hosted Windows Forms control. loadElementInfo maps each ElementInfo attribute
 * through a lookup table to a string key and sends it to put, which passes it on to per-attribute
 * setters that subclasses override. Position and size values are converted to pixels before they
 * reach the control. same, updateItem and updateUI all lead into the two abstract methods,
 * doUpdateOfValue and setControlValue. setControl has to run before any setter that touches the
 * control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using java.lang;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.customlayout;
using Type = com.tormelin.Type;

namespace com.elrevia.tormelin.gui
{
     public abstract class CustomControl : ItemBinding
     {
      /// <summary>
      /// The empty string marks an unset name; isPropertyControl compares against it.
      /// </summary>
      private static String EMPTY="";
      private Control m_control=null;
      public String m_name=(CustomControl.EMPTY);		 
      /// <summary>
      /// Name of the bound property; while it is empty the control counts as not bound to a
      /// property, which subclasses check before reading or writing.
      /// </summary>
      public String	 m_propertyName=(CustomControl.EMPTY);
      public String	 m_autoMove="None";
      public String	 m_autoSize="None";
      /// <summary>
      /// Holds a single listener; addWorkflowListener replaces it rather than adding, and
      /// subclasses test it for null before notifying.
      /// </summary>
      public  ItemModelListener m_workflowListener = null;
          
      /// <summary>
      /// Filled lazily on the first loadElementInfo call; its 31 slots match the 31 entries written
      /// by populateElementToLayoutTable.
      /// </summary>
      private elementToLayout[] m_elementToLayoutTable = new elementToLayout[31];

      public abstract void setControlValue(com.tormelin.ViewMember it, bool init);
      public virtual void updateControlValue(com.tormelin.ViewMember it, object value)
      {
      }

      public virtual void addWorkflowListener(ItemModelListener action)
      {
	m_workflowListener = action;
      }

      public virtual bool verifyInput()
      {
	return true;
      }
      public abstract bool doUpdateOfValue(com.tormelin.ViewMember it, bool doChange);
	    
      public virtual Control getControl()
      {
	return m_control;
      }
      public virtual void setControl(Control value)
      {
	m_control = value;
      }
      public virtual bool isPropertyControl()
      {
	// True once a non-empty name has arrived through the "Property" key or setPropertyAtt.
	return (getPropertyAtt().Equals(EMPTY)==false);
      }
      public virtual String getPropertyAtt()
      {
	return m_propertyName;
      }
      public virtual void setPropertyAtt(String value)
      {
	m_propertyName=value;
      }

      public virtual com.tormelin.Property getPropertyOrNull(Type type, String value)
      {
	    
	// Only NoSuchPropertyException is turned into null, so callers test for null; any other
	// exception still propagates.
	try
	{
	  return type.getProperties().find(value);
	}
	catch (com.tormelin.exceptions.NoSuchPropertyException ex)
	{	
	}
	return null;
      }
	   	    
      public virtual void put(String key, String val)
      {
	// Keys are matched exactly and are case-sensitive, and unknown keys are ignored. Boolean
	// attributes are true only for the exact text "Yes", and numeric ones go through int.Parse.
	// Any exception, such as a FormatException from "abc" as a width, is caught, so that one
	// attribute is simply not applied.
	try
	{
	  if (key.Equals("Name")==true)
	    setNameAtt(val);
	  else if (key.Equals("Type")==true)
	    setTypeAtt(val);
	  else if (key.Equals("Label")==true)
	    setLabelAtt(val);
	  else if (key.Equals("Label Position")==true)
	    setLabelPositionAtt(val);
	  else if (key.Equals("Hidden")==true)
	    setHiddenAtt(val.Equals("Yes"));
	  else if (key.Equals("Disabled")==true)
	    setDisabledAtt(val.Equals("Yes"));
	  else if (key.Equals("Auto Move")==true)
	    setAutoMoveAtt(val);
	  else if (key.Equals("Auto Size")==true)
	    setAutoSizeAtt(val);
	  else if (key.Equals("X Position")==true)
	    setXPositionAtt(int.Parse(val));
	  else if (key.Equals("Y Position")==true)
	    setYPositionAtt(int.Parse(val));
	  else if (key.Equals("Width")==true)
	    setWidthAtt(int.Parse(val));
	  else if (key.Equals("Height")==true)
	    setHeightAtt(int.Parse(val));
	  else if (key.Equals("Info-Tip")==true)
	    setInfoTipAtt(val);
	  else if (key.Equals("Date/Time")==true)
	    setDateTimeAtt(val);
	  else if (key.Equals("Sizable")==true)
	    setSizableAtt(val.Equals("Yes"));
	  else if (key.Equals("Caption")==true)
	    setCaptionAtt(val);
	  else if (key.Equals("Property")==true)
	    setPropertyAtt(val);
	  else if (key.Equals("Button Type")==true)
	    setButtonTypeAtt(val);
	  else if (key.Equals("Tab Index")==true)
	    setTabIndexAtt(int.Parse(val));
	  else if (key.Equals("Multi-line")==true)
	    setMultiLineAtt(val.Equals("Yes"));
	  else if (key.Equals("Access Key")==true)
	    setAccessKeyAtt(val);
	  else if (key.Equals("Checked State")==true)
	    setCheckedAtt(val);
	  else if (key.Equals("Unchecked State")==true)
	    setUncheckedAtt(val);
	  else if (key.Equals("Text-align")==true)
	    setTextAlignAtt(val);
	  else if (key.Equals("Height Extended")==true)
	    setHeightExAtt(int.Parse(val));
	  else if (key.Equals("Sort")==true)
	    setSortAtt(val);
	  else if (key.Equals("Win32 Group")==true)
	    setWin32GroupAtt(val.Equals("Yes"));
	  else if (key.Equals("Horizontal Alignment")==true)
	    setHAlignAtt(val);
	  else if (key.Equals("Vertical Alignment")==true)
	    setVAlignAtt(val);
	  else if (key.Equals("Border")==true)
	    setBorderAtt(val);
	  else if (key.Equals("Rows")==true)
	    setRowsAtt(int.Parse(val));
	  else if (key.Equals("Columns")==true)
	    setColumnsAtt(int.Parse(val));
	  else if (key.Equals("Control")==true)
	    setControlAtt(val);
	  else if (key.Equals("Length Property")==true)
	    setLengthPropertyAtt(val);
	  else if (key.Equals("Value")==true)
	    setValueAtt(val);
	}
	catch (System.Exception ex)
	{

	}
      }	  
	    
      public virtual String getNameAtt()
      {
	    return m_name;
      }
      public virtual void setNameAtt(String value)
      {
	    m_name=value;
	    // The name is mirrored onto the hosted control, so it must already be set.
	    getControl().Name = m_name;
      }
	   
      public virtual void setTypeAtt(object o)
      {
      }

      public virtual void setDisabledAtt(bool value)
      {
	// Disabled is the inverse of Enabled: "Yes" disables the control.
	m_control.Enabled = (value == false);
      }


      public virtual void setAutoMoveAtt(String value)
      {
		m_autoMove = value;
      }

      public virtual void setAutoSizeAtt(String value)
      {
		m_autoSize = value;
      }

      public virtual void setXPositionAtt(int value)
      {
			// Horizontal quantities (X position, width) are converted to pixels with toXPixels and
			// vertical ones (Y position, height) with toYPixels, all through the shared
			// LayoutConversionUtility.
			int left = LayoutConversionUtility.getUtil().toXPixels(value);
			m_control.Left = left;
      }

      public virtual void setYPositionAtt(int value)
      {
			int top = LayoutConversionUtility.getUtil().toYPixels(value);
			m_control.Top = top;
      }

	   
      public virtual void setWidthAtt(int value)
      {
	        int width = LayoutConversionUtility.getUtil().toXPixels(value);
			m_control.Width = width;
      }

      public virtual void setHeightAtt(int value)
      {
        int height = LayoutConversionUtility.getUtil().toYPixels(value);
		m_control.Height = height;
      }

      public virtual  void setInfoTipAtt(String value)
      {
	// Each call creates a new ToolTip. It appears after 1000 ms, stays 5000 ms, waits 500 ms
	// between tips, and also shows when the form is inactive.
	ToolTip tt = new ToolTip();
	tt.AutoPopDelay = 5000;
	tt.InitialDelay = 1000;
	tt.ReshowDelay = 500;
	tt.ShowAlways = true;
	tt.SetToolTip(m_control, value);
      }

      public virtual int getTabIndexAtt()
      {
	return m_control.TabIndex;
      }
      public virtual void setTabIndexAtt(int value)
      {
	m_control.TabIndex = value;
      }	
      /// <summary>
      /// This and the empty setters below are hooks: put calls them for every matching key, and
      /// only subclass overrides give them an effect.
      /// </summary>
      public virtual void setLabelAtt(String value)
      {
      }
	   
      public virtual void setLabelPositionAtt(object o)
      {
      }
	 
      public virtual void setHiddenAtt(bool value)
      {
      }


      public virtual void setDateTimeAtt(object o)
      {
      }
	   

      public virtual void setSizableAtt(bool value)
      {
      }

      public virtual void setCaptionAtt(String value)
      {
      }
	   
      public virtual void setButtonTypeAtt(object value)
      {
      }
	 
      public virtual void setMultiLineAtt(bool value)
      {
      }

      public virtual void setAccessKeyAtt(object value)
      {
      }

      public virtual void setCheckedAtt(object value)
      {
      }
      public virtual void setUncheckedAtt(object o)
      {
      }
      public virtual void setTextAlignAtt(object value)
      {
      }

      public virtual void setHeightExAtt(int value)
      {
      }
      public virtual void setSortAtt(object value)
      {
      }
      public virtual void setWin32GroupAtt(bool value)
      {
      }
      public virtual void setHAlignAtt(String value)
      {
      }
      public virtual void setVAlignAtt(String value)
      {
      }
      public virtual void setBorderAtt(String value)
      {
      }

      public virtual void setRowsAtt(int value)
      {
      }
      public virtual void setColumnsAtt(int value)
      {
      }

      public virtual void setControlAtt(object o)
      {
      }      
      public virtual void setLengthPropertyAtt(String value)
      {
      }

      public virtual void setValueAtt(String value)
      {
      }
            	
      private void populateElementToLayoutTable()
      {
        // Maps each ElementInfo attribute to the put key that applies it, and slot 0 doubles as
        // the already-filled flag. PROPERTYLIST has a null key, so loadElementInfo skips it, and
        // "Image" is handled there instead of in put. VALUE shares the "Property" key with
        // PROPERTY and comes later, so when both are present VALUE is put last. put is virtual, so
        // a subclass can take keys such as "Content Type" that the base put ignores.
        m_elementToLayoutTable[0] = new elementToLayout(this, ElementInfo.ElementAttribute.AUTO_MOVE, "Auto Move");
        m_elementToLayoutTable[1] = new elementToLayout(this, ElementInfo.ElementAttribute.AUTO_SIZE, "Auto Size");    	
	    m_elementToLayoutTable[2] = new elementToLayout(this, ElementInfo.ElementAttribute.ACCESSKEY, "Access Key");
	    m_elementToLayoutTable[3] = new elementToLayout(this, ElementInfo.ElementAttribute.BORDER, "Border");
	    m_elementToLayoutTable[4] = new elementToLayout(this, ElementInfo.ElementAttribute.CAPTION, "Caption");
	    m_elementToLayoutTable[5] = new elementToLayout(this, ElementInfo.ElementAttribute.CHECKED, "Checked State");
	    m_elementToLayoutTable[6] = new elementToLayout(this, ElementInfo.ElementAttribute.COLUMNS, "Columns");	   
	    m_elementToLayoutTable[7] = new elementToLayout(this, ElementInfo.ElementAttribute.CONTROL, "Control");
	    m_elementToLayoutTable[8] = new elementToLayout(this, ElementInfo.ElementAttribute.H_ALIGN, "Horizontal Alignment");
	    m_elementToLayoutTable[9] = new elementToLayout(this, ElementInfo.ElementAttribute.HEIGHT, "Height");
	    m_elementToLayoutTable[10] = new elementToLayout(this, ElementInfo.ElementAttribute.HEIGHTEX, "Height Extended");
	    m_elementToLayoutTable[11] = new elementToLayout(this, ElementInfo.ElementAttribute.LEFT, "X Position");
	    m_elementToLayoutTable[12] = new elementToLayout(this, ElementInfo.ElementAttribute.LENGTHPROPERTY, "Length Property");
	    m_elementToLayoutTable[13] = new elementToLayout(this, ElementInfo.ElementAttribute.MULTI_LINE, "Multi-line");	    
	    m_elementToLayoutTable[14] = new elementToLayout(this, ElementInfo.ElementAttribute.NAME, "Name");
	    m_elementToLayoutTable[15] = new elementToLayout(this, ElementInfo.ElementAttribute.POSITION, "Label Position");
	    m_elementToLayoutTable[16] = new elementToLayout(this, ElementInfo.ElementAttribute.PROPERTY, "Property");
	    m_elementToLayoutTable[17] = new elementToLayout(this, ElementInfo.ElementAttribute.ROWS, "Rows");
	    m_elementToLayoutTable[18] = new elementToLayout(this, ElementInfo.ElementAttribute.SIZABLE, "Sizable");
	    m_elementToLayoutTable[19] = new elementToLayout(this, ElementInfo.ElementAttribute.SORT, "Sort");
	    m_elementToLayoutTable[20] = new elementToLayout(this, ElementInfo.ElementAttribute.TABINDEX, "Tab Index");
	    m_elementToLayoutTable[21] = new elementToLayout(this, ElementInfo.ElementAttribute.TEXT_ALIGN, "Text-align");
	    m_elementToLayoutTable[22] = new elementToLayout(this, ElementInfo.ElementAttribute.TOOLTIP, "Info-Tip");
	    m_elementToLayoutTable[23] = new elementToLayout(this, ElementInfo.ElementAttribute.TOP, "Y Position");	
	    m_elementToLayoutTable[24] = new elementToLayout(this, ElementInfo.ElementAttribute.UNCHECKED, "Unchecked State");
	    m_elementToLayoutTable[25] = new elementToLayout(this, ElementInfo.ElementAttribute.VALUE, "Property");	
	    m_elementToLayoutTable[26] = new elementToLayout(this, ElementInfo.ElementAttribute.V_ALIGN, "Vertical Alignment");
	    m_elementToLayoutTable[27] = new elementToLayout(this, ElementInfo.ElementAttribute.WIDTH, "Width");   
	    m_elementToLayoutTable[28] = new elementToLayout(this, ElementInfo.ElementAttribute.PROPERTYLIST, null);
        m_elementToLayoutTable[29] = new elementToLayout(this, ElementInfo.ElementAttribute.IMAGEDATA, "Image");
	    m_elementToLayoutTable[30] = new elementToLayout(this, ElementInfo.ElementAttribute.CONTENT_TYPE, "Content Type");


      }
    
      public virtual void loadElementInfo(ElementInfo elementInfo)
      {
    	if(m_elementToLayoutTable[0]==null)
    		populateElementToLayoutTable();    
		int arrayLen = m_elementToLayoutTable.Length;
	    object tempAttribute = null;

     	 // Attributes are applied in table order, not in the order ElementInfo holds them; for
     	 // example Height (slot 9) is set before X Position (11) and Width (27). Attributes that
     	 // ElementInfo returns as null are skipped, leaving the control's current setting.
     	 for (int i=0; i<arrayLen; i++)
		 {
     		elementToLayout tempElementToLayout = m_elementToLayoutTable[i];     
         
      		if (tempElementToLayout.m_layoutAttribute != null)
      		{
     	 		tempAttribute = elementInfo.getAttribute(tempElementToLayout.m_elementAttribute);
      
      			if (tempAttribute != null)
      			{	
		// Image data reaches CustomImageControl as a raw SByte[]; if the control or data is of
		// another type the cast throws and the exception is swallowed.
		if (tempElementToLayout.m_layoutAttribute.Equals("Image"))
		{
		  try
		  {
		    ((CustomImageControl)this).setImageDataBytes((SByte[])tempAttribute);
		  }
		  catch (System.Exception e1)
		  {
		  }
		}
		else
		{
	  // Attributes flagged by ElementInfoConverter are translated into layout text before put; the
	  // rest are passed as their ToString text.
	  if (ElementInfoConverter.getUtil().needConversion(tempElementToLayout.m_elementAttribute))
	    put(tempElementToLayout.m_layoutAttribute, 
		ElementInfoConverter.getUtil().toLayoutAttribute(tempAttribute.ToString()));
	  else
	    put(tempElementToLayout.m_layoutAttribute, tempAttribute.ToString());
		}
      			}
		}
       }
       
       //If this element is an image, then create the image with the new property values
       if (this is CustomImageControl) 
       {

			  // This runs after the loop, so the image size is built from the width and height
			  // just applied.
			  object tempAttribute1 = elementInfo.getAttribute(ElementInfo.ElementAttribute.WIDTH);
			  object tempAttribute2 = elementInfo.getAttribute(ElementInfo.ElementAttribute.HEIGHT);
	   
		      ((CustomImageControl)this).createImageWidth();
		      ((CustomImageControl)this).createImageHeight();
       }
     }
      
      public virtual void setLabelAttributes(ElementInfo labelInfo)
      {
          // Takes only caption, label position and text alignment from a separate label
          // ElementInfo and calls the setters directly rather than through put. Position and
          // alignment always go through ElementInfoConverter, while the caption is used as is.
          object tempAttribute = labelInfo.getAttribute(ElementInfo.ElementAttribute.CAPTION);
          if (tempAttribute != null)
            setCaptionAtt(tempAttribute.ToString());

          tempAttribute = labelInfo.getAttribute(ElementInfo.ElementAttribute.POSITION);
          if (tempAttribute != null)
             setLabelPositionAtt(ElementInfoConverter.getUtil().toLayoutAttribute(tempAttribute.ToString()));
         
          tempAttribute = labelInfo.getAttribute(ElementInfo.ElementAttribute.TEXT_ALIGN);
          if (tempAttribute != null)
             setTextAlignAtt(ElementInfoConverter.getUtil().toLayoutAttribute(tempAttribute.ToString()));
      }

      public virtual String getPropertyName()
      {
	    return m_propertyName;
      }

      public virtual bool same(com.tormelin.ViewMember item)
      {
	// same is the inverse of a dry-run doUpdateOfValue: true means the control would leave the
	// item unchanged. updateItem runs the same check with doChange true to write, and updateUI
	// refreshes the control with init false.
	return (doUpdateOfValue(item, false)==false);
      }
      public virtual bool updateItem(com.tormelin.ViewMember item)
      {
	return doUpdateOfValue(item, true);
      }
      public virtual void updateUI(com.tormelin.ViewMember item)
      {
	setControlValue(item, false);
      }
      public virtual void enableUI(bool enabled)
      {
	// Unlike the attribute setters this checks for null, so it can run before setControl.
	if (m_control != null)
	  m_control.Enabled = enabled;
      }
      

      #region Inner Types
      /// <summary>
      /// Pairs an ElementInfo attribute with the put key that applies it; a null key means
      /// loadElementInfo skips the attribute.
      /// </summary>
      private class elementToLayout
      {
        public ElementInfo.ElementAttribute m_elementAttribute;
        public String m_layoutAttribute;
    
        public elementToLayout(CustomControl owner, ElementInfo.ElementAttribute elementAttribute, String layoutAttribute)
        {
	  m_elementAttribute = elementAttribute;
          m_layoutAttribute = layoutAttribute;
        }
      } //~elementToLayout
      #endregion
    }
} // namespace end
