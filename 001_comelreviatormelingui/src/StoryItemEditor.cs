using System;
using System.Windows.Forms;
using com.elrevia.tormelin;
using com.ms.vjsharp.cor;
using com.elrevia.tormelin.gui;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// Handles update work items which are Stories.
    /// </summary>
    public class StoryItemEditor : AbstractItemEditor
    {
        /// <summary>
        /// Names the editor and gives it its size, as the editor dialog lays it out by name.
        /// </summary>
        public StoryItemEditor()
        {
            this.Name = "StoryItemEditor";
            this.Size = new System.Drawing.Size(600, 500);
        }

        [JavaFlags(4)]
        public override void layoutTabs()
        {
            this.m_tabs.layout();
        }

        [JavaFlags(4)]
        public override void InitializeComponent()
        {
            this.m_tabs = new WorkItemTabs(this, ResIDs.STORY_TAB_NAME, ResIDs.STORY_NAME_LABEL_ACTION, ResIDs.STORY_DESCRIPTION_LABEL_ACTION);
        }

        /// <summary>
        /// Matches the EventHandler signature, so it can be subscribed to a control's TextChanged
        /// event.
        /// </summary>
        [JavaFlags(4)]
        public virtual void test_TextChanged(object sender, EventArgs ea)
        {
        }

        private WorkItemTabs m_tabs;
    }
}
