/*
 * Extends RichTextBox with read-only colouring, a text getter that normalises line breaks to
 * CR,LF, and Enter-key handling for multiline use. The first call to set_Multiline(true) attaches
 * focus handlers. On gaining focus they remove the enclosing form's AcceptButton and keep it in
 * m_formAcceptButton, and on losing focus they put it back. The constructor records the default
 * colours, and set_ReadOnly(false) restores the saved background.
 */
namespace com.elrevia.tormelin.gui
{
	using SDKDisplayNames = com.elrevia.tormelin.gui.model.SDKDisplayNames;
	using System.Drawing;
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	
	/// <summary>
	/// Provides a rich text box that can be made read-only and that is
	/// coloured consistently with its parent while read-only.
	/// </summary>
	public class TormeLinRichTextBox:RichTextBox
	{
		
		private System.Drawing.Color m_defaultBack;
		private System.Drawing.Color m_defaultFore;
		private System.Windows.Forms.IButtonControl m_formAcceptButton = null;
		/// <summary>
		/// Ensures the focus handlers are attached only once, however often multiline is switched
		/// on.
		/// </summary>
		private bool m_firstMultiline = true;
		
		public TormeLinRichTextBox()
		{
			set_Multiline(false);
			this.Size = new System.Drawing.Size(80, 20);
			// Captured at construction so that set_ReadOnly(false) can return to the starting
			// background.
			m_defaultBack = this.BackColor;
			m_defaultFore = this.ForeColor;
		}
		
		public virtual void set_Multiline(bool val)
		{
			base.Multiline = val;
			if (val && m_firstMultiline)
			{
				m_firstMultiline = false;
				this.GotFocus += new System.EventHandler(gotFocus);
				this.LostFocus += new System.EventHandler(lostFocus);
			}
		}
		
		public virtual void set_ReadOnly(bool val)
		{
			bool wantFocus = true;
			TormeLinRichTextBox thisObj = this;
			System.Windows.Forms.Control parent = thisObj.Parent;
			this.ReadOnly = val;
			if (val && parent != null)
				this.BackColor = parent.BackColor;
			else if (!val)
				this.BackColor = m_defaultBack;
			// TabStop is the opposite of val: read-only true gives TabStop false, so Tab skips
			// read-only boxes.
			thisObj.TabStop = val ^ wantFocus;
		}
		
		/// <summary>
		/// Works like the one-argument form but takes the colour from the given control. This works
		/// before the box has a parent, as TormeLinReasonContext relies on in its
		/// InitializeComponent.
		/// </summary>
		public virtual void set_ReadOnly(bool val, System.Windows.Forms.Control parent)
		{
			bool wantFocus = true;
			TormeLinRichTextBox thisObj = this;
			this.ReadOnly = val;
			if (val && parent != null)
				this.BackColor = parent.BackColor;
			else if (!val)
				this.BackColor = m_defaultBack;
			thisObj.TabStop = val ^ wantFocus;
		}
		
		/// <summary>Text field i/o helper.  This method returns the view of the wrapped text
		/// field where CR=CR,LF.
		/// </summary>
		public virtual System.String get_Text()
		{
			System.String txt = base.Text;
			System.String csvtxt = com.elrevia.tormelin.gui.model.SDKDisplayNames.getCRLFString(txt);
			int maxLen = MaxLength;
			// A MaxLength of 0 or less counts as no limit, and the converted text is returned.
			if (maxLen <= 0)
			//no max
				return csvtxt;
			if (maxLen >= csvtxt.Length)
			//within max
				return csvtxt;
			// When the converted text is longer than MaxLength, the raw text is returned
			// unconverted. For example, with MaxLength 10, a converted string of 12 characters
			// returns the original text.
			return txt;
		}
		
		public virtual bool isEqual(System.String text)
		{
			return com.elrevia.tormelin.gui.model.SDKDisplayNames.isCRLFEqual(text, get_Text());
		}
		
		/// <summary>finds the right parent form where this.AcceptButton
		/// is to be used
		/// </summary>
		private System.Windows.Forms.Form getParentForm(System.Object obj)
		{
			// Walks up the chain of parents and returns the first Form found, or null if there is
			// none.
			for (System.Object parent = com.elrevia.tormelin.gui.DialogUtils.getComponentParent(obj); parent != null; parent = com.elrevia.tormelin.gui.DialogUtils.getComponentParent(parent))
				if (parent is System.Windows.Forms.Form)
					return (System.Windows.Forms.Form) parent;
			return null;
		}
		
		public  virtual void  gotFocus(System.Object obj, System.EventArgs args)
		{
			TormeLinRichTextBox thisObj = this;
			System.Windows.Forms.Form f = getParentForm(this);
			if (f != null)
			{
				System.Windows.Forms.Form theForm = f;
				m_formAcceptButton = theForm.AcceptButton;
				// With AcceptButton cleared, Enter typed in this box does not press the form's
				// default button.
				if (m_formAcceptButton != null)
					theForm.AcceptButton = null;
			}
			else
				m_formAcceptButton = null;
		}
		
		public  virtual void  lostFocus(System.Object obj, System.EventArgs args)
		{
			TormeLinRichTextBox thisObj = this;
			// Restores only when gotFocus saved a button, so a form that had no AcceptButton is
			// left without one.
			if (m_formAcceptButton != null)
			{
				System.Windows.Forms.Form f = getParentForm(this);
				if (f != null)
					f.AcceptButton = m_formAcceptButton;
			}
		}
		
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
