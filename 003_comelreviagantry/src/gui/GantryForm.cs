/*
 * Main search window: a search pane at the top and a results pane filling the rest, placed by
 * named layout constraints. The search pane delivers results to the results pane through the
 * listener it is given, and the search button acts as the form's Enter action. Double-clicking a
 * result either opens the items it resolves to in the item editor or shows its properties in a
 * modal dialog. The properties dialog is used when the result is not a TormeLin item or resolves
 * to nothing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.tormelin;
using com.elrevia.tormelin.gui.model.action;
using com.ms.vjsharp.cor;

using com.ms.vjsharp.lang;

namespace com.elrevia.gantry.gui
{
	public class GantryForm : Form
	{
		
		/// <summary>
		/// The fields are created in InitializeComponent. The constraints refer to them by Name, so
		/// they must be applied after that call.
		/// </summary>
		public GantryForm() : base()
		{
			m_searchPane = null;
			m_resultsPane = null;
			m_viewer = null;
			InitializeComponent();
			FormLayoutEngine layoutEngine = new FormLayoutEngine();
			// The search pane is pinned to the top with 6 px margins and has no bottom constraint.
			// The results pane runs from 9 px below it to 6 px above the form's bottom, so
			// resizing changes only the results pane's height.
			layoutEngine.setConstraints("" + "m_searchPane.left=form.left+6," + "m_searchPane.top=form.top+6," + "m_searchPane.right=form.right-6," + "m_resultsPane.left=form.left+6," + "m_resultsPane.bottom=form.bottom-6," + "m_resultsPane.right=form.right-6," + "m_resultsPane.top=m_searchPane.bottom+9");
			layoutEngine.SetEnabled(this, true);
		}
		/// <summary>
		/// Wires the panes together: results go to the results pane's listener, help requests go to
		/// HelpListener, and double-clicks go to resultsDblClick. The one PropertyViewer created
		/// here is reused by every details dialog.
		/// </summary>
		private void  InitializeComponent()
		{
			m_searchPane = new SearchPane();
			m_resultsPane = new ResultsPane();
			m_viewer = new PropertyViewer();
			this.SuspendLayout();
			
			m_searchPane.Name = "m_searchPane";
			m_searchPane.addResultListener(m_resultsPane.getResultListener());
			m_searchPane.addHelpListener(new HelpListener());
			m_searchPane.Size = new Size(400, 225);
			
			m_resultsPane.Name = "m_resultsPane";
			m_resultsPane.addDoubleClickHandler(new System.EventHandler(this.resultsDblClick));
			
			this.Controls.Add(m_searchPane);
			this.Controls.Add(m_resultsPane);
			
			this.Name = "GantryForm";
			this.Size = new Size(400, 400);
			this.Text = "Search";
			
			this.AcceptButton = m_searchPane.getSearchButton();
			this.ResumeLayout(false);
		}
		private void  resultsDblClick(System.Object sender, System.EventArgs e)
		{
			SearchResult result = m_resultsPane.getSelectedResult();
			// Nothing happens when no row is selected.
			if (result != null)
			{
				// Only TormeLin items are resolved to editable items. Any other hit goes straight
				// to the property view.
				if (m_resultsPane.getModel().isTormeLinItem(result))
				{
					// The context lets resolution log on to the item's server on demand. A null
					// container, or one with no selected items, falls back to the property view.
					ShortcutContainer vRes = m_resultsPane.getModel().resolveShortcut(result, new AnonymousClassShortcutContext(this));
					if (vRes == null || vRes.getSelectedItems() == null || vRes.getSelectedItems().size() <= 0)
					{
						m_viewer.setSearchResult(result);
                        com.elrevia.tormelin.gui.OkCancelDialog oc = new com.elrevia.tormelin.gui.OkCancelDialog(result.getDisplayName());
                        // OK is hidden and a Close action is shown instead. The dialog is modal
                        // and centred on this form.
                        oc.setOkInvisible(new com.elrevia.tormelin.gui.model.action.ActionInfo("&Close", (string)null));
						oc.addCenterControl(m_viewer);
						oc.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
						oc.ShowDialog(this);
					}
					else
						ItemEditorManager.editItems(this, vRes.getSelectedItems(), 0, false);
				}
				else
				{
					m_viewer.setSearchResult(result);
                    com.elrevia.tormelin.gui.OkCancelDialog oc = new com.elrevia.tormelin.gui.OkCancelDialog(result.getDisplayName());
                    oc.setOkInvisible(new com.elrevia.tormelin.gui.model.action.ActionInfo("&Close", (string)null));
                    oc.addCenterControl(m_viewer);
					oc.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
					oc.ShowDialog(this);
				}
			}
		}
		
		/// <summary>
		/// Supplies what shortcut resolution needs: a logon to a server using this form as the
		/// parent for its dialogs, no multiple-open manager, and a false workspace flag.
		/// </summary>
		private sealed class AnonymousClassShortcutContext : com.elrevia.tormelin.gui.model.ShortcutContext
		{
			private readonly GantryForm enclosingInst;
			public com.tormelin.Server getServer(com.tormelin.ServerInfo info)
			{
				ServerConnectionsModel scModel = ServerConnectionsModel.getDefault();
				com.elrevia.tormelin.gui.model.LogOnContext ct = new com.elrevia.tormelin.gui.model.LogOnContext();
				ct.setServerInfo(info);
				ct.setAuthenticator(new com.elrevia.tormelin.gui.TormeLinAuthenticator((System.Object) this.enclosingInst));
				ct.setPasswordChooser(new com.elrevia.tormelin.gui.TormeLinPasswordChooser((System.Object) this.enclosingInst));
				ct.setErrorHandler(new com.elrevia.tormelin.gui.ErrorHandlerImpl(this.enclosingInst));
				// The logon uses the user name held by the search pane's model, not the Windows
				// account.
				ct.setUserName(this.enclosingInst.m_searchPane.getModel().getUsername());
				return scModel.logOn(ct);
			}
			public com.elrevia.tormelin.gui.model.MultipleOpenMgr getMultipleOpenMgr()
			{
				return null;
			}
			public bool isWorkspaceShortcut()
			{
				return false;
			}
			public AnonymousClassShortcutContext(GantryForm enclosingInstance)
			{
				enclosingInst = enclosingInstance;
			}
		}
		/// <summary>
		/// Opens the help address in the system's web browser.
		/// </summary>
		private sealed class HelpListener : com.elrevia.gantry.gui.model.GantryHelpListener
		{
			public void showHelp(string url)
			{
				// The address goes to the shell, which opens it with the default handler for its
				// scheme.
				System.Diagnostics.Process.Start(url);
			}
		}
		private SearchPane m_searchPane;
		private ResultsPane m_resultsPane;
		private PropertyViewer m_viewer;
	}
}
