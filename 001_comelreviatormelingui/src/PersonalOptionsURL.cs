/*
 * Builds a titled group with a URL display template text box and an ID-based URLs checkbox, whose
 * option keys come from ExtraPersonalOptions given the caller's prefix and the current server. The
 * constructor stores the prefix, creates the controls and then lays them out. setManager registers
 * both stored controls with the manager.
 */
using System;
using java.lang;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using ErrorHandler = com.elrevia.tormelin.gui.model.ErrorHandler;


namespace com.elrevia.tormelin.gui
{
	
	public class PersonalOptionsURL : FormLayoutGroup
	{
		private com.elrevia.tormelin.gui.model.PersonalOptionsManager m_manager = null;
		private ErrorHandler m_handler;
		private PersonalOptionCheckBox useIDs;
		private System.Windows.Forms.Label templateLBL;
		private PersonalOptionTextBox template;
		private System.String m_prefix = null;
		private System.ComponentModel.Container components = null;
		
		public PersonalOptionsURL(System.String optionKeyPrefix)
		{
			m_handler = new ErrorHandlerImpl(this);
			// Must be set before initComponent, which builds both keys from it.
			m_prefix = optionKeyPrefix;
			initComponent();
			// template stretches from 6 past the label to 6 inside the group's right edge, so it
			// widens with the group; useIDs sits 6 below the label.
			setConstraints(
				"templateLBL.top=form.top+20," + 
				"templateLBL.left=form.left+12," + 
				"template.left=templateLBL.right+6," + 
				"template.right=form.right-6," + 
				"template.top=templateLBL.center," + 
				"useIDs.left=templateLBL.left," + 
				"useIDs.top=templateLBL.bottom+6");
			TabOrder.setTabOrder("templateLBL, template, useIDs", this);
		}

        /// <summary> Clean up all resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void initComponent()
        {
            templateLBL = new System.Windows.Forms.Label();
            SuspendLayout();
            Text = Res.getString(ResIDs.URL_OPTIONS_TITLE);
            // getCurrentServer is read once here, and the resulting key string is fixed for this
            // control's lifetime, so a later server change does not alter it.
            useIDs = new PersonalOptionCheckBox("useIDs", Res.getActionInfo(ResIDs.ID_BASED_URLS_ACTION), com.elrevia.tormelin.gui.model.ExtraPersonalOptions.getUseIdBasedURLsKey(m_prefix, com.elrevia.tormelin.gui.model.ExtraPersonalOptions.getCurrentServer()), false);
            useIDs.TabIndex = 1;
            ButtonFactory.configureLabel(templateLBL, Res.getActionInfo(ResIDs.URL_DISPLAY_TEMPLATE_LABEL));
            templateLBL.Name = "templateLBL";
            templateLBL.TabIndex = 0;
            template = new PersonalOptionTextBox("template", com.elrevia.tormelin.gui.model.ExtraPersonalOptions.getUrlDisplayTemplateKey(m_prefix, com.elrevia.tormelin.gui.model.ExtraPersonalOptions.getCurrentServer()), "");
            template.TabIndex = 2;
            Controls.Add(template);
            Controls.Add(templateLBL);
            Controls.Add(useIDs);
            Name = "PersonalOptionsURL";
            ResumeLayout(false);
        }

        /// <summary>
        /// A null manager is kept but registers nothing; template and useIDs are the only controls
        /// handed over.
        /// </summary>
        public virtual void setManager(com.elrevia.tormelin.gui.model.PersonalOptionsManager manager)
        {
            m_manager = manager;

            if (m_manager != null)
            {
                m_manager.addControl(template);
                m_manager.addControl(useIDs);
            }
        }
    }
}
