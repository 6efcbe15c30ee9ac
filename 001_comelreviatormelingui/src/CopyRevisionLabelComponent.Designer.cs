using System;
using com.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
    public partial class CopyRevisionLabelComponent
    {
        /// <summary>
        /// A project chosen in the box shows its views, with its default view selected.
        /// </summary>
        private void projectChanged(Object sender, EventArgs e)
        {
            Project project = getSelectedProject();
            if (project == null) return;
            m_currentProject = project;
            View view = (View) SDKTypedResourceUtils.getRefreshedDefaultView(m_currentProject);
            m_viewTree.updateViewList(view);
            m_viewTree.expandAll();
            m_viewTree.selectView(view);
        }

        /// <summary>
        /// A view chosen in the tree shows its labels; the OK state follows the new selection.
        /// </summary>
        private void viewChanged(Object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            View view = m_viewTree.getSelectedView();
            if (view == null) return;
            m_currentView = view;
            m_labelTable.setLabels(SDKDisplayNames.getSortedViewLabels(view, 2));
            fireLabelChanged(getSelectedLabel());
        }
    }
}
