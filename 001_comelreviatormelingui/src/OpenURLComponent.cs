/*
 * A text box that holds a URL text, where getText mirrors Text and getOpenURLInNewWindow reads the
 * open-in-new-window option from ExtraPersonalOptions, passing true.
 */
using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui {
public class OpenURLComponent : TextBox {

	public OpenURLComponent(String text)
	{
		this.Text = text;
	}

	/**
	  * @return	java.lang.String
	  */
	 public virtual String getText() {
		 return this.Text;
	 }

	/**
	  * @return	boolean
	  */
	 public virtual bool getOpenURLInNewWindow()	 {
		 return ExtraPersonalOptions.getOpenURLinNewWindow(true);
	 }
}
}
