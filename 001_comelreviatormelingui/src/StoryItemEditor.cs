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
        /// Sets no Name or Size, unlike SessionEditor.
        /// </summary>
        public StoryItemEditor()
        {
        }

        [JavaFlags(4)]
        public override void layoutTabs()
        {
        }

        [JavaFlags(4)]
        public override void InitializeComponent()
        {
        }

        /// <summary>
        /// Matches the EventHandler signature, so it can be subscribed to a control's TextChanged
        /// event.
        /// </summary>
        [JavaFlags(4)]
        public virtual void test_TextChanged(object sender, EventArgs ea)
        {
        }
    }
}
