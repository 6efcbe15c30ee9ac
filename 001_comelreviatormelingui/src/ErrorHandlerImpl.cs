/*
 * Shows error and message dialogs through MessageComponent and, for reportable errors, offers a
 * bug-report window whose text can be saved to a file. Both handleError overloads funnel into
 * handleErrorImpl, which remembers the error in m_exception; the report button later reads it in
 * createBugReport, and saveClick writes the text cached in m_text. addOption arms a checkbox that
 * only the next handleMessage call shows, mirroring its state into a caller-supplied one-element
 * array. Every handled error or message increments a shared counter.
 */
namespace com.elrevia.tormelin.gui
{
    using System;
    
	public class ErrorHandlerImpl : com.elrevia.tormelin.gui.model.ErrorHandler
	{
		private const  System.String EMPTY_STRING = "";
		private const  System.String LF = "\n";
		private const  System.String SPACE = " ";
		private const  System.String LOG_TXT_FILE = "log.txt";
		
		/// <summary>
		/// Owner window for every dialog shown through MessageComponent.
		/// </summary>
		private System.Windows.Forms.IWin32Window m_control;
		private int m_errorCount = 0;
		/// <summary>
		/// Error from the most recent handleErrorImpl call; the bug report built when its button is
		/// pressed describes this object.
		/// </summary>
		private System.Object m_exception = null;
		/// <summary>
		/// Report text last shown by showBugReport; saveClick writes exactly this text.
		/// </summary>
		private System.String m_text = null;
		
		/// <summary>
		/// Set by addOption and cleared at the start of handleMessage, so an added checkbox appears
		/// in one message dialog only.
		/// </summary>
		private bool m_useOption = false;

		private System.Windows.Forms.CheckBox m_checkbox = null;
		/// <summary>
		/// One-element array shared with the caller; index 0 carries the checkbox state in and out.
		/// </summary>
		private bool[] m_optResult = null;
		
		
		public ErrorHandlerImpl(System.Windows.Forms.IWin32Window control)
		{
			m_control = control;
		}
		
		public virtual com.elrevia.tormelin.gui.model.ErrorHandlerOption handleError(System.String title, System.String extraMessage, System.Exception originalError, System.Object source, com.elrevia.tormelin.gui.model.ErrorHandlerOption[] options, int defaultSelectionIndex, int closeOperationIndex, int type)
		{
			return handleErrorImpl(title, extraMessage, originalError, source, options, defaultSelectionIndex, closeOperationIndex, type);
		}

		public virtual com.elrevia.tormelin.gui.model.ErrorHandlerOption handleError(System.String title, System.String extraMessage, java.lang.Throwable originalError, System.Object source, com.elrevia.tormelin.gui.model.ErrorHandlerOption[] options, int defaultSelectionIndex, int closeOperationIndex, int type)
		{
			return handleErrorImpl(title, extraMessage, originalError, source, options, defaultSelectionIndex, closeOperationIndex, type);
		}
		
		/// <summary>
		/// The initial checked state is read from optResult[0], and every later change is written
		/// back to it, so the caller reads the user's choice from the same array after the dialog
		/// closes.
		/// </summary>
		public virtual void  addOption(System.String optMsg, bool[] optResult)
		{
			m_useOption = true;
			m_checkbox=new System.Windows.Forms.CheckBox();
			m_checkbox.Text=optMsg;
			m_optResult=optResult;
			
			// The handler is attached before Checked is set, so an initial true value fires it
			// once and writes the same value back.
			m_checkbox.CheckedChanged+=new EventHandler(this.option_Clicked);
			m_checkbox.Checked=optResult[0];
		}
		
		public virtual void option_Clicked(System.Object obj, System.EventArgs args)
		{
			m_optResult[0]=m_checkbox.Checked;
		}

		public virtual com.elrevia.tormelin.gui.model.ErrorHandlerOption handleMessage(System.String title, System.Object message, com.elrevia.tormelin.gui.model.ErrorHandlerOption[] options, int defaultSelectionIndex, int closeOperationIndex, int type)
		{
			// The flag is copied and then reset, so the option is consumed even if showing this
			// message fails.
			bool useOption=m_useOption;
			
			m_useOption=false;
			if (title == null)
			{
				title = com.elrevia.tormelin.gui.view.ApplicationName.getName();
			}
			// Plain messages count toward getAccumulatedErrorCount as well as errors.
			m_errorCount++;
			
			System.Windows.Forms.Control ctrl;
			// A ready-made control is shown as is; any other object is wrapped in a wrapping
			// TextArea using its string form.
			if (message is System.Windows.Forms.Control)
				ctrl = (System.Windows.Forms.Control) message;
			else
			{
				TextArea messageLbl = new TextArea();
				messageLbl.Name = "message";
				messageLbl.setAlwaysWrap(true);
				if (message is System.String)
					messageLbl.Text = (System.String) message;
				else
					messageLbl.Text = message.ToString();
				ctrl=messageLbl;
			}

			if (useOption)
			{
				FormLayoutPanel layout=new FormLayoutPanel();
				System.String controlName = ctrl.Name;
				// The layout constraints refer to controls by name, so an unnamed control is
				// renamed to "message" before the constraint string is built.
				if (controlName.Equals(EMPTY_STRING))
				{
					controlName = "message";
					ctrl.Name = controlName;
				}
				m_checkbox.Name = "checkbox";
				layout.Controls.Add(ctrl);
				layout.Controls.Add(m_checkbox);
				// The message fills the form from the top down to the checkbox, and the checkbox
				// spans the full width along the bottom edge.
				layout.setConstraints(
					new System.Text.StringBuilder().Append(controlName).Append(".left=form.left,").Append(controlName).Append(".top=form.top,")
						.Append(controlName).Append(".right=form.right,").Append(controlName).Append(".bottom=checkbox.top,")
						.Append("checkbox.left=form.left,checkbox.bottom=form.bottom,checkbox.right=form.right").ToString());
				ctrl = layout;
			}

			MessageComponent comp = new MessageComponent();
			com.elrevia.tormelin.gui.model.ErrorHandlerOption result = comp.show(m_control, type, title, ctrl, options, defaultSelectionIndex, closeOperationIndex);
			comp.Dispose();

			return result;
		}
		
 		/// <summary>
 		/// Counts calls to handleMessage and handleErrorImpl, including errors that were then not
 		/// displayed.
 		/// </summary>
 		public virtual int getAccumulatedErrorCount()
		{
			return m_errorCount;
		}
		
		private com.elrevia.tormelin.gui.model.ErrorHandlerOption handleErrorImpl(System.String title, System.String extraMessage, System.Object originalError, System.Object source, com.elrevia.tormelin.gui.model.ErrorHandlerOption[] options, int defaultSelectionIndex, int closeOperationIndex, int type)
		{
			// The error is stored and the old report text cleared, so a later bug report describes
			// this error only.
			m_exception = originalError;
			m_text = null;
			if (title == null)
			{
				title = com.elrevia.tormelin.gui.view.ApplicationName.getName();
			}
			
			m_errorCount++;
			
			System.String message = EMPTY_STRING;
			bool showReport = false;
			// Java throwables go through ErrorHandlerInfo, which decides whether to display the
			// error, which message to show, and whether to offer a report.
			if (originalError is java.lang.Throwable)
			{
				com.elrevia.tormelin.gui.model.ErrorHandlerInfo exceptionInfo = new com.elrevia.tormelin.gui.model.ErrorHandlerInfo((java.lang.Throwable) originalError);
				
				java.lang.Throwable underlyingError = exceptionInfo.getUnderlyingError();
				if (Debug.isDebugEnabled())
				{
					// Debug output failures are swallowed so that tracing cannot stop the dialog
					// from appearing.
					try
					{
						java.lang.System.@out.println("Original Error:");
						((java.lang.Throwable) originalError).printStackTrace();
						if (underlyingError != null && (System.Object) underlyingError != originalError)
						{
							java.lang.System.@out.println("Underlying Error:");
							underlyingError.printStackTrace();
						}
					}
					catch (Exception)
					{
					}
				}
				
				// The counter was already incremented, so a suppressed error still counts even
				// though no dialog is shown and null is returned.
				if (!exceptionInfo.displayError())
					return null;
				
				message = exceptionInfo.getErrorMessage();
				showReport = exceptionInfo.showBugReport();
			}
			else if (originalError is System.Exception)
			{
				// .NET exceptions show the message of the innermost exception and always offer a
				// report.
				System.Exception err = getUnderlyingError((System.Exception)originalError);
				message = err.Message;
				showReport = true;
			}

			// Any other object, including null, leaves the message empty, so the internal-error
			// resource formatted with an empty argument is shown and a report is offered.
			if (message == null || message.Equals(EMPTY_STRING))
			{
				System.String resource = ResIDs.ERROR_HANDLER_INTERNAL_ERROR;
				
				System.Object[] formatArgs = new System.Object[1];
				formatArgs[0] = EMPTY_STRING;
				message = Res.formatKey(resource, formatArgs);
				showReport = true;
			}
			
			if (showReport)
			{
				try
				{
					// Logging failures are ignored so that the dialog is still shown.
					com.elrevia.tormelin.gui.model.TormeLinLogger logger = com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger();
					logger.logError(message);
				}
				catch (Exception)
				{
				}
			}
			
			TextArea messageLabel = new TextArea();
			messageLabel.setAlwaysWrap(true);
			messageLabel.Text = message;
			messageLabel.Name = "box";
			
			System.Windows.Forms.Control ctrl = messageLabel;
			
			if (showReport)
			{
				// create layout panel
				System.Windows.Forms.UserControl usr = new System.Windows.Forms.UserControl();
				System.Windows.Forms.Button okBtn = new System.Windows.Forms.Button();
				okBtn.Name = "button";
				okBtn.Text = Res.getActionInfo(ResIDs.ERROR_HANDLER_REPORT_BUG_BUTTON_ACTION).getText();
				okBtn.Click+=new EventHandler(this.reportClick);
				
				usr.Controls.Add(messageLabel);
				usr.Controls.Add(okBtn);
				
				usr.Name = "control";
				FormLayoutEngine layout = new FormLayoutEngine();
				// The message box fills the panel above the report button with a 12-pixel gap, and
				// the button sits at the bottom-right corner.
				layout.setConstraints("button.right=form.right,button.bottom=form.bottom,box.left=form.left,box.right=form.right,box.top=form.top,box.bottom=button.top-12");

				layout.SetEnabled(usr, true);
				ctrl = usr;
			}
			
			MessageComponent comp = new MessageComponent();
			com.elrevia.tormelin.gui.model.ErrorHandlerOption result = comp.show(m_control, type, title, ctrl, options, defaultSelectionIndex, closeOperationIndex);
			
			return result;
		}
		
		public virtual void  markFramesDisconnected(com.tormelin.Server currentError, bool skipRefresh)
		{
		}
		
		/// <summary>
		/// Always reports that no refresh is needed.
		/// </summary>
		public virtual bool checkServerNeedsRefresh(java.lang.Throwable exception)
		{
			return false;
		}
		
		private void  reportClick(System.Object sender, System.EventArgs e)
		{
			showBugReport(sender);
		}
		
		/// <summary>
		/// Captures the stack trace that printStackTrace would print as a string, by printing it
		/// into an in-memory writer.
		/// </summary>
		private System.String getStackTrace(java.lang.Throwable err)
		{
			java.io.StringWriter writer = new java.io.StringWriter();
			java.io.PrintWriter pWriter = new java.io.PrintWriter(writer);
			err.printStackTrace(pWriter);
			
			pWriter.close();
			return writer.ToString();
		}
		
		/// <summary>
		/// GetBaseException walks the InnerException chain, so A wrapping B wrapping C yields C; a
		/// null argument is returned unchanged.
		/// </summary>
		private System.Exception getUnderlyingError(System.Exception err)
		{
			if (err != null)
			{
				System.Exception under = err.GetBaseException();
				if (under != null)
					return under;
			}
			return err;
		}

		private void showBugReport(System.Object sender)
		{
			System.Windows.Forms.UserControl bugReporting = new System.Windows.Forms.UserControl();
			TormeLinRichTextBox text = new TormeLinRichTextBox();
			text.Name = "text";
			
			text.set_Multiline(true);
			// The report is built only when the button is pressed and cached in m_text, so
			// saveClick saves the same text the user saw.
			m_text = createBugReport();
			text.Text = m_text;
			text.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
			text.set_ReadOnly(true, bugReporting);
			System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			label.Name = "label";
			label.Text = Res.getString(ResIDs.BUG_REPORT_WHERE_TO_SEND);
			System.Windows.Forms.Button saveBtn = new System.Windows.Forms.Button();
			saveBtn.Name = "saveBtn";
			saveBtn.Text = Res.getActionInfo(ResIDs.SAVE_BUG_TO_FILE_ACTION).getText();
			saveBtn.Click+=new EventHandler(this.saveClick);
			

			bugReporting.Controls.Add(text);
			bugReporting.Controls.Add(label);
			bugReporting.Controls.Add(saveBtn);
			
			FormLayoutEngine layout = new FormLayoutEngine();
			// The label runs along the top, the save button sits bottom-right, and the read-only
			// text fills the space between with a 6-pixel gap above the button.
			layout.setConstraints("label.left=form.left,label.top=form.top,saveBtn.right=form.right,saveBtn.bottom=form.bottom,text.left=form.left,text.top=label.bottom,text.right=form.right,text.bottom=saveBtn.top-6");
			layout.SetEnabled(bugReporting, true);
			bugReporting.Name = "control";
			bugReporting.Size = new System.Drawing.Size(350, 400);
		
			OkCancelDialog dlg = new OkCancelDialog(Res.getString(ResIDs.SUBMIT_BUG_REPORT_TITLE));
			dlg.addCenterControl(bugReporting);
			dlg.setOkInvisible(Res.getActionInfo(ResIDs.OK_BUTTON_ACTION));
			// The dialog's owner window is looked up from the clicked button rather than taken
			// from m_control.
			System.Windows.Forms.IWin32Window window = UIUtils.findControlWindow(sender);
			dlg.ShowDialog(window);
			dlg.Dispose();
		}
		
		private void saveClick(System.Object sender, EventArgs e)
		{
			System.Windows.Forms.SaveFileDialog saveDlg = new System.Windows.Forms.SaveFileDialog();
			// Suggests log.txt and filters the listing to .txt files; nothing is written unless
			// the user confirms with OK.
			saveDlg.FileName = LOG_TXT_FILE;
			saveDlg.Filter = "*.txt|*.txt";
			System.Windows.Forms.IWin32Window window = UIUtils.findControlWindow(sender);
			System.Windows.Forms.DialogResult saveDlgResult = saveDlg.ShowDialog(window);
			if (saveDlgResult.Equals(System.Windows.Forms.DialogResult.OK))
				saveToFile(new java.io.File(saveDlg.FileName), m_text);
			saveDlg.Dispose();
		}
		
		private System.String createBugReport()
		{
			java.io.StringWriter writer = new java.io.StringWriter();
			java.io.PrintWriter pWriter = new java.io.PrintWriter(writer);
			java.util.TimeZone gmtZone = new java.util.SimpleTimeZone(0, "GMT");
			// Quoted literals keep the separators fixed, and the GMT zone makes the timestamp
			// independent of the local clock.
			java.text.SimpleDateFormat dateFormat = new java.text.SimpleDateFormat("yyyy'-'MM'-'dd' 'HH':'mm':'ss'Z'");
			dateFormat.setTimeZone(gmtZone);
			pWriter.println("Time of report generation: " + dateFormat.format(new java.util.Date()));
			
			pWriter.println("GUI Build: " + this.GetType().Assembly.FullName);
			
			pWriter.println("SDK Build: " + com.elrevia.tormelin.gui.model.SDKDisplayNames.getSDKBuildString());
			
			// A Java throwable and a .NET exception are handled by separate blocks; an object that
			// is neither adds no exception section.
			if (m_exception is java.lang.Throwable)
			{
				java.lang.Throwable throwable = (java.lang.Throwable) m_exception;
				if (m_exception is com.tormelin.exceptions.ServerException)
				{
					com.tormelin.exceptions.ServerException serverEx = (com.tormelin.exceptions.ServerException) m_exception;
					pWriter.println("Server Exception Message:");
					pWriter.println("=========================");
					pWriter.println(serverEx.getMessage());
					// Class, source, code and auxiliary key/value pairs are added only for server
					// exceptions not marked as already logged.
					if (!serverEx.isLogged())
					{
						pWriter.println("ClassName: " + serverEx.getClassName());
						pWriter.println("ErrorSource: " + serverEx.getErrorSource());
						pWriter.println("Error Code: " + serverEx.getErrorCode());
						System.String[] auxKeys = serverEx.getAuxKeys();
						for (int i = 0; i < auxKeys.Length; i++)
							pWriter.println("Aux key: " + auxKeys[i] + " value: " + serverEx.getAuxData(auxKeys[i]));
					}
				}
				else
				{
					pWriter.println("Exception Class: " + com.ms.vjsharp.lang.ObjectImpl.getClass(throwable).getName());
					pWriter.println("================");
					pWriter.println(EMPTY_STRING);
					pWriter.println("Exception Message:");
					pWriter.println("==================");
					pWriter.println(throwable.getMessage());
					pWriter.println("Localized Exception Message:");
					pWriter.println("==================");
					pWriter.println(throwable.getLocalizedMessage());
				}
				pWriter.println(EMPTY_STRING);
				pWriter.println("Stack Trace:");
				pWriter.println("============");
				java.lang.Throwable current = (java.lang.Throwable) m_exception;
				// Nested SDKRuntimeException causes are followed through getException, printing
				// each stack trace in turn until a link is not an SDKRuntimeException or has no
				// inner exception.
				while (current != null)
				{
					current.printStackTrace(pWriter);
					if (current is com.tormelin.exceptions.SDKRuntimeException)
						current = ((com.tormelin.exceptions.SDKRuntimeException) current).getException();
					else
						current = null;
				}
			}
			
			if (m_exception is System.Exception)
			{
				System.Exception ex = (System.Exception) m_exception;
				pWriter.println("Exception Class: " + ex.GetType().FullName);
				pWriter.println("================");
				pWriter.println(EMPTY_STRING);
				pWriter.println("Exception Message:");
				pWriter.println("==================");
				pWriter.println(ex.Message);

				pWriter.println(EMPTY_STRING);
				pWriter.println("Stack Trace:");
				pWriter.println("============");
				pWriter.println(ex.StackTrace);
			}
		
			pWriter.println(EMPTY_STRING);
			pWriter.println("System Properties:");
			pWriter.println("==================");
			// Every Java system property is appended as a "key: value" line.
			java.util.Properties props = java.lang.System.getProperties();
			java.util.Enumeration propertyNames = props.propertyNames();
			while (propertyNames.hasMoreElements())
			{
				System.String key = (System.String) propertyNames.nextElement();
				System.String currentProp = props.getProperty(key);
				pWriter.print(key);
				pWriter.print(": ");
				// The line separator is written in hex so its invisible characters stay readable;
				// for example, "\r\n" prints as [0xd,0xa].
				if (key.Equals("line.separator"))
					pWriter.println(asHex(currentProp));
				else
					pWriter.println(currentProp);
			}
			
			pWriter.close();
			return writer.ToString();
		}
		
		private void saveToFile(java.io.File file, System.String text)
		{
			java.io.BufferedWriter fileWriter = null;
			try
			{
				fileWriter = new java.io.BufferedWriter(new java.io.FileWriter(file));
				
				// The text is copied line by line so each line ends with the writer's newLine
				// separator, whatever separators the text used.
				java.io.BufferedReader tmpReader = new java.io.BufferedReader(new java.io.StringReader(text));
				System.String line = tmpReader.readLine();
				while (line != null)
				{
					fileWriter.write(line);
					fileWriter.newLine();
					line = tmpReader.readLine();
				}
			}
			catch (java.io.IOException ex)
			{
				// Write errors are reported through a new handler with no owner window.
				new com.elrevia.tormelin.gui.ErrorHandlerImpl(null).handleError(null, null, ex, null, null, 0, 0, 1);
			}
			finally
			{
				// The writer is closed in finally even after a failed write, and errors from close
				// are ignored.
				if (fileWriter != null)
				{
					try
					{
						fileWriter.close();
					}
					catch (java.io.IOException)
					{
					}
				}
			}
		}
		
		/// <summary>
		/// Lists each character's code as unpadded lowercase hex, separated by commas in brackets;
		/// an empty string gives "[]".
		/// </summary>
		private System.String asHex(System.String arg)
		{
			System.Text.StringBuilder hexSb = new System.Text.StringBuilder();
			hexSb.Append("[");
			for (int i = 0; i < arg.Length; i++)
			{
				if (i != 0)
					hexSb.Append(",");
				hexSb.Append("0x");
				hexSb.Append(System.Convert.ToString((int) arg[i], 16));
			}
			hexSb.Append("]");
			return hexSb.ToString();
		}
	}
}
