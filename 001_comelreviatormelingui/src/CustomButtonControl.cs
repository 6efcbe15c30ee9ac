/*
 * Binds a push button to one property of a view member. Depending on the type string given to the
 * constructor, the button runs the stored path as a process (RUN), lets the user pick a file
 * (FILE), or lets the user pick a folder (any other type). setControlValue with init set records
 * the starting value and attaches the click handler. button_Click and updateControlValue then
 * change m_currentValue, and doUpdateOfValue compares it with the starting value to decide whether
 * to write it back. RUN buttons never report a change.
 */
namespace com.elrevia.tormelin.gui
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using com.elrevia.tormelin.gui.model;
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    using com.tormelin;
    using System.IO;
    
    public class CustomButtonControl : com.elrevia.tormelin.gui.CustomControl
    {
        /// <summary>
        /// These type strings are compared with m_type by Equals. Anything other than RUN or FILE
        /// is handled as a folder choice.
        /// </summary>
        public static System.String FILE = "file";
        public static System.String FOLDER = "folder";
        public static System.String RUN = "run";
        
        private bool m_hasChanged;
        /// <summary>
        /// m_initialValue is the property value captured at the init call; m_currentValue is the
        /// value being edited and is compared against it in doUpdateOfValue.
        /// </summary>
        private System.Object m_initialValue;
        private System.Object m_currentValue;
        private com.tormelin.ViewMember m_currentItem;
        private System.String m_type;
        
        public CustomButtonControl(System.String type) : 
                base()
        {
            m_hasChanged = false;
            m_initialValue = null;
            m_currentValue = null;
            m_currentItem = null;
            m_type = com.elrevia.tormelin.gui.CustomButtonControl.FILE;
            m_type = type;
            setControl(new Button());
        }
        
        /// <summary>
        /// Only when isPropertyControl is true does the pushed value replace m_currentValue, which
        /// is then what doUpdateOfValue compares.
        /// </summary>
        public override void  updateControlValue(com.tormelin.ViewMember it, System.Object val)
        {
            if (isPropertyControl())
                m_currentValue = val;
        }
        
        [JavaFlags(4)]
        public override void  setControlValue(com.tormelin.ViewMember it, bool init)
        {
            // The item is stored even when isPropertyControl is false; button_Click returns at
            // once while it is null.
            m_currentItem = it;
            if (isPropertyControl())
            {
                com.tormelin.Property prop = getPropertyOrNull(it.getType(), this.m_propertyName);
                if (prop != null)
                {
                    System.Object theValue = it.getValue(prop);
                    // The Click handler is attached only on an init call, so each init call adds
                    // one more subscription. Later calls just refresh m_currentValue.
                    if (init)
                    {
                        m_initialValue = theValue;
                        m_currentValue = theValue;
                        ((Button) this.getControl()).Click += new System.EventHandler(button_Click);
                    }
                    else
                        m_currentValue = theValue;
                }
            }
        }
        
        /// <summary>
        /// Returns true when a non-RUN button's current value differs from the initial one, and
        /// writes it to the item only if doChange is set and the property is found. If
        /// m_currentValue is null, the Equals call throws and the catch turns that into false, as
        /// it does for any other exception.
        /// </summary>
        [JavaFlags(4)]
        public override bool doUpdateOfValue(com.tormelin.ViewMember it, bool doChange)
        {
            try
            {
                if (!m_type.Equals(RUN) && (!m_currentValue.Equals(m_initialValue)))
                {
                    if (doChange)
                    {
                        com.tormelin.Property prop = getPropertyOrNull(it.getType(), this.m_propertyName);
                        if (prop != null)
                            it.setValue(prop, m_currentValue);
                    }
                    return true;
                }
            }
            catch (System.Exception e)
            {
            }
            return false;
        }
        
        [JavaFlags(4)]
        public override void  setCaptionAtt(System.String val)
        {
            ((Button) this.getControl()).Text = val;
        }
        
        [JavaFlags(4)]
        public override void  setAccessKeyAtt(System.Object o)
        {
        }
        
        /// <summary>
        /// The path comes from m_currentValue when it passes the isInstanceOfString check,
        /// otherwise from the item's current property value. It stays null if neither qualifies.
        /// </summary>
        [JavaFlags(4)]
        public virtual void  button_Click(System.Object sender, System.EventArgs ea)
        {
            if (m_currentItem == null)
                return ;
            ErrorHandlerImpl handler = new ErrorHandlerImpl(getControl());
            try
            {
                com.tormelin.Property prop = getPropertyOrNull(m_currentItem.getType(), this.m_propertyName);
                System.String filePath = null;
                if (m_currentValue != null && (__n214b0f1c28eed475ce67c68b.isInstanceOfString(m_currentValue)))
                    filePath = __n214b0f1c28eed475ce67c68b.genCastToString(m_currentValue);
                else
                {
                    if (prop != null)
                    {
                        System.Object o = m_currentItem.getValue(prop);
                        if ((o != null) && (__n214b0f1c28eed475ce67c68b.isInstanceOfString(o)))
                            filePath = __n214b0f1c28eed475ce67c68b.genCastToString(o);
                    }
                }
                // A RUN button with no path does nothing, while FILE and folder buttons open their
                // dialog even without a starting path.
                if (filePath != null || !m_type.Equals(RUN))
                    if (m_type.Equals(RUN))
                    {
                        try
                        {
                            // The process is started without creating a window. A start failure
                            // shows the could-not-run warning through the handler instead of
                            // reaching the outer catch.
                            Process test_process = new Process();
                            test_process.StartInfo.FileName = filePath;
                            test_process.StartInfo.CreateNoWindow = true;
                            test_process.Start();
                        }
                        catch (System.Exception e)
                        {
                            handler.handleMessage(null, Res.getString(ResIDs.TEST_COMMAND_COULD_NOT_RUN_WARNING_MSG), null, 0, 0, 0);
                        }
                    }
                    else if (m_type.Equals(FILE))
                    {
                        OpenFileDialog chooser = new OpenFileDialog();
                        if (System.IO.File.Exists(filePath))
                            chooser.InitialDirectory = filePath;
                        chooser.Title = Res.getString(ResIDs.FILE_CHOOSER_SELECT_TEXT);
                        chooser.CheckPathExists = true;
                        chooser.Multiselect = false;
                        // Cancelling, or choosing the path already held, changes nothing.
                        // Otherwise the new path is stored and the workflow listener, if any, is
                        // told at once.
                        if (chooser.ShowDialog(getControl()).Equals(DialogResult.OK) && (!chooser.FileName.Equals(m_currentValue)))
                        {
                            m_currentValue = chooser.FileName;
                            m_hasChanged = true;
                            if (m_workflowListener != null)
                                m_workflowListener.propertyChanged(prop, m_currentValue);
                        }
                        chooser.Dispose();
                    }
                    else
                    {
                        // Every type other than RUN and FILE ends up here. It uses the folder
                        // browser with the same change rule as the file branch.
                        FolderBrowserDialog chooser = new FolderBrowserDialog();
                        if (chooser.ShowDialog(getControl()).Equals(DialogResult.OK) && (!chooser.SelectedPath.Equals(m_currentValue)))
                        {
                            m_currentValue = chooser.SelectedPath;
                            m_hasChanged = true;
                            if (m_workflowListener != null)
                                m_workflowListener.propertyChanged(prop, m_currentValue);
                        }
                        chooser.Dispose();
                    }
            }
            catch (System.Exception e)
            {
                // Any other failure in the click handling, such as from getPropertyOrNull,
                // getValue or the dialogs, is reported through the handler created for this
                // control.
                handler.handleError((System.String) null, (System.String) null, e, null, (ErrorHandlerOption[]) null, 0, 0, 1);
            }
        }
    }
}
