using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin;

namespace com.elrevia.tormelin.gui
{
 /**
 * The TextArea class exists to provide a modified textbox control
 * that looks like a static text control on a dialog.
 *
 * Note: If you need to set alwaysWrap to true then do it before you set
 * the text!
 */
public class TextArea : System.Windows.Forms.TextBox, SizableComponent
{
/// <summary>
/// Public constructor to call automatically generated Windows Forms Designer support
/// method InitializeComponent.
/// </summary>
public TextArea() : base()
{
	//
	// Required for Windows Forms Designer support
	//
	InitializeComponent();

	//
	// We want to appear totally static as a control on a dialog, so change
	// some properties to make us look static.
	//
	Multiline   = true;
	this.WordWrap    = false;
 	//
 	// NOTE If the border style is anything but None, it will not appear
 	// static when it is created as Enabled = false or ReadOnly = true.
 	//
 	this.BorderStyle = System.Windows.Forms.BorderStyle.None;
	this.ReadOnly    = true;
	this.AutoSize    = false;
	this.TabStop   = false;
}

/**
 * Set the alwaysWrap flag. Do this before you set the text of the TextArea.
 */
public virtual  void setAlwaysWrap(bool val)
{
	// The flag is read only by the Text setter, so text already set stays as it was until Text is
	// set again.
	m_ourWrap = val;
}

/**
 * Text setter that ignores the tab characters.
 * It is up the client to deal with different language strings (not tabbed).
 */
public override String Text
{
	set
	{
		String message = computeDisplayString(value);

		// Decide if we are single-line string - wordWrap on.
		bool bWordWrap = (message.IndexOf('\n') == -1);

		// if we wrap the text ourselves, the control must not wrap it
		if (m_ourWrap)
			bWordWrap = false;

		//
		// We want to appear totally static as a control on a dialog, so change
		// some properties to make us look static.
	 	//
	 	Multiline = true;
		// Text with no line breaks lets the control soft-wrap it. Text that has its own breaks, or
		// that was hard-wrapped here, must not be re-wrapped by the control.
		this.WordWrap = bWordWrap;
		//
		// NOTE If the border style is anything but None, it will not appear
		// static when it is created as Enabled = false or ReadOnly = true.
		//
		this.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.ReadOnly = true;
		this.AutoSize = false;
		base.Text = message;
	}
}

/*
 * Computing a display string fairly independent of language - parse return as
 * messages don't wrap. Enforce a 72 character limit and add cr/lf as needed
 * Note: we only have to worry about the tab character
 *
 * @param message original message string.
 * @return String with hard carriage returns forced in to wrap appropriately.
 */
private String computeDisplayString(String message)
{
	try
	{
		// ReadLine splits on \r, \n or \r\n, so every line ending comes out as \r\n. A trailing
		// break adds no empty last line, and empty text gives an empty result. Null text throws
		// here, because only IOException is caught.
		StringReader reader = new StringReader(message);
		StringBuilder result  = new StringBuilder(message.Length);
		String line  = reader.ReadLine();

		bool first = true;
		while (line != null)
		{
			if (!first)
				result.Append("\r\n");

			if (m_ourWrap)
				result.Append(wrap(line));
			else
				result.Append(line);

			first = false;
			line = reader.ReadLine();
		}

		return result.ToString();
	}
	catch (IOException)
	{
		// If reading fails, the text is shown as given, with no wrapping.
		return message;
	}
}

/**
 * Actual wrapping algorithm.
 *
 * Build lines of text from the words of the string.
 * SC19084 and SCSU1456 - word breaks at space, tab, carriage return, line feed, & form feed.
 */
private String wrap(String message)
{
	// Lines of 72 characters or fewer pass through unchanged.
	if (message.Length > 72)
	{
		char[] delimeters = {' ', '\t', '\n', '\r', '\f'};
		StringBuilder buf = new StringBuilder(message.Length);

		int charsSoFar  = 0;
		// Split keeps empty entries. Leading delimiters are dropped, because an empty word leaves
		// buf empty. Each inner delimiter, including a tab, becomes one space, so runs of
		// delimiters keep their width.
		String[] words = message.Split(delimeters);
		String word;

		for (int i = 0; i < words.Length; i++)
		{
			word = words[i];
			if (buf.Length == 0)
			{	// new first line
				buf.Append(word);
				charsSoFar += word.Length;
			}
			else if ((charsSoFar + word.Length) >= 72)
			{	// add word on new line
				buf.Append("\r\n");
				buf.Append(word);
				charsSoFar = word.Length;
			}
			else
			{	// just add word
				buf.Append(" ");
				buf.Append(word);
				charsSoFar += word.Length + 1;
			}
		}

		return buf.ToString();
	}

	return message;
}

/**
 * Returns the TextArea's preferred size.
 */
public virtual System.Drawing.Size getPreferredSize()
{
	return GetPreferredSize(System.Drawing.Size.Empty);
}

#region Windows Form Designer generated code
/// <summary>
/// Clean up any resources being used.
/// </summary>
protected override void Dispose( bool disposing )
{
	if( disposing )
	{
		if(components != null)
			components.Dispose();
	}
	base.Dispose( disposing );
}

/// <summary>
/// Required method for Designer support - do not modify
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent()
{
	components = new System.ComponentModel.Container();
}
#endregion

private System.ComponentModel.Container components = null;
private bool  m_ourWrap = false;
}
}
