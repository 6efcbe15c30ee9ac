/*
 * Builds a delete confirmation panel that asks the user to type the name of the item being deleted
 * and checks that entry on request. The constructor fills a heading label and a note from resource
 * strings formatted with the item type. It lays out the three controls by named constraints and
 * keeps the expected name for isValidInput. On a mismatch, isValidInput reports a warning through
 * its error handler.
 */
namespace com.elrevia.tormelin.gui
{
	using System;
	
	/// <summary> Note that this class holds the basic user interface components layout. The functional
	/// implementations for each is held within subclasses in this package. By subclassing this class
	/// you can get DeleteFolderComponent, ViewDeleteComponent etc...
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/InputValidator;")]	
	public class DeleteConfirmComponent : System.Windows.Forms.UserControl, com.elrevia.tormelin.gui.model.InputValidator
	{
		private System.Windows.Forms.TextBox m_field;
		private System.String m_item;
		private System.String m_itemType;
		/// <summary>
		/// Error handler bound to this control; isValidInput sends its mismatch warning here.
		/// </summary>
		private ErrorHandlerImpl m_handler;
		
		public DeleteConfirmComponent(System.String item, System.String itemType, System.String itemTypeUCase)
		{
			DeleteConfirmComponent enclosingInstance = this;
			m_handler = new ErrorHandlerImpl(this);
			m_item = item;
			m_itemType = itemType;
			System.Windows.Forms.Label lbl = new System.Windows.Forms.Label();
			lbl.Name = "lbl";
			// The heading text takes the upper-case item type as its one format argument.
			System.String lStr = Res.getActionInfo(ResIDs.DELETE_ITEM_CONFIRM_LBL_ACTION).getText();
			int _len = 1;
			if (_len >= 0)
			{
				;
			}
			else
				throw new java.lang.NegativeArraySizeException();
			// length
			System.Object[] lArgs = new System.Object[_len];
			lArgs[0] = itemTypeUCase;
			lbl.Text = java.text.MessageFormat.format(lStr, lArgs);
			System.Windows.Forms.TextBox note = ButtonFactory.createTextBoxNote(this);
			note.Name = "msg";
			System.String mStr = ResIDs.DELETE_ITEM_CONFIRM_MSG;
			_len = 2;
			if (_len >= 0)
			{
				;
			}
			else
				throw new java.lang.NegativeArraySizeException();
			// length
			System.Object[] mArgs = new System.Object[_len];
			mArgs[0] = itemType;
			mArgs[1] = itemTypeUCase;
			// The note gets two arguments, the item type as given and its upper-case form.
			note.Text = Res.formatKey(mStr, mArgs);
			m_field = new System.Windows.Forms.TextBox();
			m_field.Name = "m_field";
			enclosingInstance.Controls.Add(lbl);
			enclosingInstance.Controls.Add(note);
			enclosingInstance.Controls.Add(m_field);
			enclosingInstance.Name = "DeleteConfirmComponent";
			enclosingInstance.Size = new System.Drawing.Size(250, 125);
			FormLayoutEngine fle = new FormLayoutEngine();
			// Constraints refer to controls by their Name values, which is why each control is
			// named above. The note spans the top, and the label and field share the bottom row,
			// with the field 3 pixels right of the label. The note ends 3 pixels above the field.
			fle.setConstraints("msg.left=form.left,msg.top=form.top,msg.right=form.right,lbl.left=form.left,m_field.left=lbl.right+3,m_field.bottom=form.bottom,m_field.right=form.right,lbl.bottom=m_field.bottom,lbl.top=m_field.top,msg.bottom=m_field.top-3");
			fle.SetEnabled(this, true);
		}
		
		public virtual bool isValidInput()
		{
			// The match is an exact, case-sensitive comparison of the typed text with the item
			// name, so any difference fails, extra spaces included.
			if (com.ms.vjsharp.lang.StringImpl.equals(m_field.Text, (System.Object) m_item))
			{
				return true;
			}
			else
			{
				ErrorHandlerImpl eh = m_handler;
				System.String theMessage = ResIDs.DELETE_ITEM_CONFRIM_BAD_NAME_WARNING_MSG;
				int _len = 2;
				if (_len >= 0)
				{
					;
				}
				else
					throw new java.lang.NegativeArraySizeException();
				// length
				System.Object[] theMessageParams = new System.Object[_len];
				theMessageParams[0] = m_field.Text;
				theMessageParams[1] = m_itemType;
				// The warning names the text that was typed and the item type. The method then
				// returns false and leaves the field as it is.
				eh.handleMessage(null, Res.formatKey(theMessage, theMessageParams), null, 0, 0, 0);
				return false;
			}
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(0x408005)]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
