/*
 * Tests the item list's jobs through a ListsWindow, whose statically imported Run, Select and
 * Answering drive a job, select rows and count the messages a job shows. Each test makes change
 * requests named by their synopsis, answers the dialogs via ClientSession.AnswerDialogs, and
 * checks the result through Syn, which joins the synopses of a list with commas. The helpers at
 * the end fill the Show Fields and Sort dialogs, click a grid header through its protected
 * handler, and build the process item chooser's linked-item grid in a window hosted by the client.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using Xunit;
using static tests.lists.ListsWindow;

namespace tests.lists
{
	/// <summary>The item list: finding and selecting items, its fields, sorting,
	/// filters and queries, and how it is shown.</summary>
	[Collection("tormelin-server-home")]
	public class ListJobsTests
	{
		/// <summary>Find searches the list's columns (here the number) from the top, Next and
		/// Previous from the selection.</summary>
		[Fact]
		public void FindNextAndPreviousSelectTheMatchingItems()
		{
			using (ListsWindow w = new ListsWindow())
			{
				// Twelve items are made. The text 1 is in a's number and next in j's, so Find
				// gives a, Next moves on to j and Previous goes back to a.
				ItemsPane crs = w.Crs("a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l");
				ClientSession.AnswerDialogs(f => { ClientSession.Find<FindComponent>(f).setFindText("1"); return true; });
				Run(new ItemFindOp(), crs);
				Assert.Equal("a,", w.Syn(crs.getSelectedItems()));
				Run(new ItemFindOp(true), crs);
				Assert.Equal("j,", w.Syn(crs.getSelectedItems()));
				Run(new ItemFindOp(false), crs);
				Assert.Equal("a,", w.Syn(crs.getSelectedItems()));
			}
		}

		/// <summary>Text that is not a number never matches a number column; a number that is in
		/// no value is not found either: both are told and the selection stays.</summary>
		[Theory]
		[InlineData("a")]
		[InlineData("7")]
		public void FindTellsWhenNothingMatches(string text)
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b");
				// Row 1 (b) is selected first, so it can be seen that a failed find leaves the
				// selection as it was.
				Select(crs, 1);
				Answering answers = new Answering();
				ClientSession.AnswerDialogs(f => { ClientSession.Find<FindComponent>(f).setFindText(text); return true; });
				Run(new ItemFindOp(), crs, answers);
				// A failed find shows exactly one message.
				Assert.Equal(1, answers.Messages);
				Assert.Equal("b,", w.Syn(crs.getSelectedItems()));
			}
		}

		[Fact]
		public void ItemsAreSelectedAllByQueryByLabelAndInTheirParentFolder()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b", "c");
				Run(new ItemSelectAllOp(), crs);
				Assert.Equal(3, crs.getSelectedItems().size());

				// This query keeps the item whose synopsis is b; the dialog picks it as row 0.
				w.SynopsisQuery("b");
				ClientSession.AnswerDialogs(f => { ClientSession.Find<List>(f).selectRow(0); return true; });
				Run(new ItemSelectByQueryOp(), crs);
				Assert.Equal("b,", w.Syn(crs.getSelectedItems()));

				// The label goes on the third item, c, so selecting by label must give c alone.
				w.Window.getView().createRevisionLabel("L", "", false).attachTo(crs.getAllItems().getAt(2));
				ClientSession.AnswerDialogs(f =>
				{
					LabelTable labels = ClientSession.Find<LabelTable>(f);
					labels.selectRow(0);
					// OnClick is protected, so it is called through reflection to act as a click
					// on the chosen label row.
					typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(labels, new object[] { EventArgs.Empty });
					return true;
				});
				Run(new ItemSelectByLabelOp(), crs);
				Assert.Equal("c,", w.Syn(crs.getSelectedItems()));

				Folder sub = new Folder(w.Window.getView().getRootFolder(), "sub", null);
				// The folder must be stored with update before an item can be made in it.
				sub.update();
				w.Cr("in sub", sub);
				w.Window.fullRefresh();
				// The scope job turns on showing subfolders' items, so the item in sub joins the
				// list as its fourth row.
				Run(new ChangeScopeOp(), crs);
				Assert.True(new ChangeScopeOp().isToggleOn(crs, null));
				// Row 3 is the item in sub, the only row whose parent folder is not the current
				// one.
				Select(crs, 3);
				Assert.True(new SelectParentFolderOp().isEnabled(crs, null));
				Run(new SelectParentFolderOp(), crs);
				Assert.Equal("sub", w.Window.getCurrentFolder().getName());
				Assert.Equal("in sub,", w.Syn(crs.getSelectedItems()));
				// With sub now current, the item's parent is the current folder, so the job is
				// offered no more.
				Assert.False(new SelectParentFolderOp().isEnabled(crs, null));
			}
		}

		[Fact]
		public void ChosenFieldsBecomeTheColumnsOfTheListAndTheHistory()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a");
				ClientSession.AnswerDialogs(f => Fields(f, w.Synopsis, true));
				Run(new ShowFieldsOp(), crs);
				// The filter's first column plus the Synopsis column make 2, and the grid shows
				// the same 2.
				Assert.Equal(2, crs.getFilter().getColumns().Length);
				Assert.Equal(2, ClientSession.Find<DataGridView>(crs).Columns.Count);

				Select(crs, 0);
				w.Window.setSelectedDetailsPane("History");
				HistoryComponent history = ClientSession.Find<HistoryComponent>(w.Window);
				int shown = history.getShowingColumns().Length;
				// The first column shown in history is taken out of the picker's selection.
				ClientSession.AnswerDialogs(f => { ListPickerComponent c = ClientSession.Find<ListPickerComponent>(f); c.getModel().removeFromSelection(c.getModel().getSelectedElementAt(0)); return true; });
				Run(new ShowHistoryFieldsOp(), history);
				// A new history component, not the one the dialog changed, shows one column fewer,
				// so the choice outlives the component that made it.
				HistoryComponent later = new HistoryComponent();
				later.setItem(crs.getAllItems().getAt(0));
				Assert.Equal(shown - 1, later.getShowingColumns().Length);
			}
		}

		/// <summary>Fields chosen for the list while another details tab is shown are the fields
		/// the Details tab shows once it is chosen again.</summary>
		[Fact]
		public void FieldsChosenBehindAnotherTabShowInTheDetailsTab()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a");
				Select(crs, 0);
				w.Window.setSelectedDetailsPane("History");
				// The fields are chosen while History is the shown tab, and only then is Detail
				// chosen.
				ClientSession.AnswerDialogs(f => Fields(f, w.Synopsis, true));
				Run(new ShowFieldsOp(), crs);
				w.Window.setSelectedDetailsPane("Detail");
				Assert.Contains(w.Synopsis, ClientSession.Find<DetailsComponent>(w.Window).getProperties());
			}
		}

		/// <summary>The order chosen in Sort and Group, or by clicking a column header twice, is
		/// the list's order; a grouping lets the list expand and collapse. The linked-item list
		/// (process item chooser) takes its fields and order the same way.</summary>
		[Fact]
		public void ListIsSortedDescendingByTheDialogOrAHeaderClickedTwice()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b", "c");
				ClientSession.AnswerDialogs(f => Fields(f, w.Synopsis, true));
				Run(new ShowFieldsOp(), crs);
				ClientSession.AnswerDialogs(f => SortDescending(f, w.Synopsis));
				Run(new SortAndGroupOp(), crs);
				Assert.Equal("c,b,a,", w.Syn(crs.getAllItems()));

				DataGridView grid = ClientSession.Find<DataGridView>(crs);
				// Column 1 is the Synopsis column added above: the first click sorts ascending,
				// the second descending again.
				HeaderClick(grid, 1);
				Assert.Equal("a,b,c,", w.Syn(crs.getAllItems()));
				HeaderClick(grid, 1);
				Assert.Equal("c,b,a,", w.Syn(crs.getAllItems()));

				// Expand all is offered only once the list is grouped.
				Assert.False(new ExpandAllOp().isEnabled(crs, null));
				ClientSession.AnswerDialogs(f => { ClientSession.Find<SortAndGroupComponent>(f).m_groupBy[0].Checked = true; return true; });
				Run(new SortAndGroupOp(), crs);
				Assert.True(new ExpandAllOp().isEnabled(crs, null));
				// Grouping by the first sort level gives one group per synopsis: 3 for a, b and c.
				Assert.Equal(3, crs.getCurrentGrouping().Length);

				// The linked-item grid then takes the same field and sort dialogs, and must end up
				// in the same order.
				LinkedItemGrid linked = LinkedItems(w);
				ClientSession.AnswerDialogs(f => Fields(f, w.Synopsis, true));
				Run(new ShowLinkedItemFieldsOp(), linked);
				Assert.Equal(2, ClientSession.Find<DataGridView>(linked).Columns.Count);
				ClientSession.AnswerDialogs(f => SortDescending(f, w.Synopsis));
				Run(new LinkedItemSortAndGroupOp(), linked);
				Assert.Equal("c,b,a,", Rows(w, linked));
			}
		}

		/// <summary>Showing the advanced fields in the sort dialog keeps the order chosen on each
		/// level.</summary>
		[Fact]
		public void SortDialogKeepsEachLevelsOrderWhenAdvancedFieldsAreShown()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b", "c");
				Property status = w.Type("ChangeRequest").getProperties().find("Status");
				ClientSession.AnswerDialogs(f =>
				{
					SortAndGroupComponent sort = ClientSession.Find<SortAndGroupComponent>(f);
					// Each sort box holds one entry before the properties of m_props, so property
					// i is entry i + 1.
					sort.m_sortBy[0].SelectedIndex = sort.m_props.IndexOf(status) + 1;
					sort.m_sortBy[1].SelectedIndex = sort.m_props.IndexOf(w.Synopsis) + 1;
					sort.m_desc[1].Checked = true;
					// Advanced is checked last, after both levels are set, which is the change
					// whose effect on the chosen orders is checked.
					sort.m_advanced.Checked = true;
					return true;
				});
				Run(new SortAndGroupOp(), crs);
				// The new items share a status, so the second level, synopsis descending, decides
				// the order c, b, a.
				Assert.Equal("c,b,a,", w.Syn(crs.getAllItems()));
			}
		}

		/// <summary>Selecting an item inside collapsed groups two levels deep opens both groups, so
		/// the item's row shows.</summary>
		[Fact]
		public void SelectingAnItemOpensItsCollapsedGroupsAboveIt()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b");
				Property number = w.Type("ChangeRequest").getPrimaryDescriptor();
				ClientSession.AnswerDialogs(f =>
				{
					SortAndGroupComponent sort = ClientSession.Find<SortAndGroupComponent>(f);
					sort.m_sortBy[0].SelectedIndex = sort.m_props.IndexOf(w.Synopsis) + 1;
					sort.m_sortBy[1].SelectedIndex = sort.m_props.IndexOf(number) + 1;
					// The second level is grouped as well as the first, so there are groups two
					// levels deep.
					sort.m_groupBy[1].Checked = true;
					return true;
				});
				Run(new SortAndGroupOp(), crs);
				Assert.Equal(2, crs.getCurrentGrouping().Length);
				Run(new CollapseAllOp(), crs);
				DataGridView grid = ClientSession.Find<DataGridView>(crs);
				// With all groups collapsed, only the 2 top-level groups, a and b, show as rows.
				Assert.Equal(2, grid.Rows.Count);
				Select(crs, 1);
				// Selecting b opens its top group (one row) and the group inside it (one row),
				// with b's row as well: 2 + 1 + 1 = 4.
				Assert.Equal(4, grid.Rows.Count);
			}
		}

		[Fact]
		public void FiltersAndQueriesArePickedSavedAndReset()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b");
				Item.Type type = w.Type("ChangeRequest");
				// A filter stored on the server with two columns, made apart from the list so the
				// list does not use it yet.
				Filter mine = new Filter(type, "Mine", Filter.Context.SERVER, false);
				mine.appendColumn(type.getPrimaryDescriptor(), 80);
				mine.appendColumn(w.Synopsis, 200);
				mine.update();
				w.SynopsisQuery("b");
				// The refresh lets the pane see the new filter and query.
				crs.refresh(false, false);
				Assert.NotEqual("Mine", crs.getFilter().getName());

				// The filter is picked through the pane's manager by ID, so the dialog selects the
				// instance the pane knows.
				ClientSession.AnswerDialogs(f => { ClientSession.Find<List>(f).selectObject(crs.getFilterAndQueryManager().getFilter(mine.getID())); return true; });
				Run(new EditFiltersOp(), crs);
				Assert.Equal("Mine", crs.getFilter().getName());
				Assert.Equal(2, crs.getFilter().getColumns().Length);
				ClientSession.AnswerDialogs(f => { ClientSession.Find<List>(f).selectRow(0); return true; });
				// Row 0 is the synopsis query made above, which keeps only b.
				Run(new EditQueriesOp(), crs);
				Assert.Equal("b,", w.Syn(crs.getAllItems()));

				ClientSession.AnswerDialogs(f => { ClientSession.Find<FilterNameComponent>(f).setName("Saved"); return true; });
				Run(new SaveSettingsOp(), crs);
				// The type's filters are reloaded, so the saved one is read from the server and
				// must carry the current query.
				type.refreshFiltersAndQueries();
				Assert.Contains(type.getFilters(), f => f.getName() == "Saved" && f.getQuery() != null);

				ClientSession.AnswerDialogs(f => Fields(f, w.Synopsis, false));
				Run(new ShowFieldsOp(), crs);
				Assert.Equal(1, crs.getFilter().getColumns().Length);
				Answering answers = new Answering();
				// Reset tells the user once and goes back to the saved columns: from 1 back to 2.
				Run(new ResetSettingsOp(), crs, answers);
				Assert.Equal(1, answers.Messages);
				Assert.Equal(2, crs.getFilter().getColumns().Length);
			}
		}

		/// <summary>A tree type shows as a tree or a list, and expands and collapses. (All
		/// Descendants: ItemsAreSelected...InTheirParentFolder.)</summary>
		[Fact]
		public void ListIsShownAsTreeOrList()
		{
			using (ListsWindow w = new ListsWindow())
			{
				Item.Type type = w.Type("Topic");
				Property name = type.getSecondaryDescriptor();
				// The item is made and stored at the root first; the child is then built from it
				// as its parent.
				Item top = type.createItem(w.Window.getView().getRootFolder());
				top.setValue(name, "top");
				top.update();
				Item child = new Topic((Topic) top);
				child.setValue(name, "child");
				child.update();
				ItemsPane topics = w.Pane("Topic");
				// A tree type opens as a tree.
				Assert.True(new ChangeTreeViewOp().isToggleOn(topics, null));
				ItemTree tree = ClientSession.Find<ItemTree>(topics);
				Run(new ExpandAllOp(), topics);
				Assert.True(tree.Nodes[0].IsExpanded);
				Run(new CollapseAllOp(), topics);
				Assert.False(tree.Nodes[0].IsExpanded);
				Run(new ChangeListViewOp(), topics);
				Assert.True(new ChangeListViewOp().isToggleOn(topics, null));
				// In list view both the top item and its child show as flat rows.
				Assert.Equal(2, topics.getAllItems().size());
				Run(new ChangeTreeViewOp(), topics);
				Assert.True(tree.Visible);
			}
		}

		/// <summary>Shows (or hides) the property's field in the Show Fields dialog.</summary>
		private static bool Fields(Form dialog, Property property, bool show)
		{
			// The dialog's chooser model is changed in place; returning true answers the dialog
			// with OK.
			PropertyChooserModel fields = ClientSession.Find<PropertyChooserComponent>(dialog).getPropertyChooserModel();
			if (show)
				fields.addToSelection(property);
			else
				fields.removeFromSelection(property);
			return true;
		}

		private static bool SortDescending(Form dialog, Property property)
		{
			SortAndGroupComponent sort = ClientSession.Find<SortAndGroupComponent>(dialog);
			// The first sort level takes the property, descending; the +1 skips the box's first
			// entry.
			sort.m_sortBy[0].SelectedIndex = sort.m_props.IndexOf(property) + 1;
			sort.m_desc[0].Checked = true;
			return true;
		}

		private static void HeaderClick(DataGridView grid, int column)
		{
			// The handler is protected, so it is called through reflection; row -1 means the
			// header, with a single left click at 5, 5.
			typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(column, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
		}

		/// <summary>The linked-item list of the process item chooser (as the check-in dialog
		/// opens it), in a window of the client, showing the change requests assigned to the user.</summary>
		private static LinkedItemGrid LinkedItems(ListsWindow w)
		{
			// All change requests are assigned to the logged-in user, because the chooser lists
			// those assigned to the user.
			IViewMembers crs = w.Pane("ChangeRequest").getAllItems();
			for (int i = 0; i < crs.size(); i++)
			{
				crs.getAt(i).setValue(w.Type("ChangeRequest").getAssignableProperty(), w.Window.getView().getServer().getLoggedInUser());
				crs.getAt(i).update();
			}
			ProcessItemComponent chooser = new ProcessItemComponent();
			// Setup runs in this order, project, items, view and folder, before the chooser goes
			// into a form.
			chooser.setAllowLinkItems(false);
			chooser.setProject(w.Window.getView().getProject());
			chooser.setItems(new ViewMemberList());
			chooser.setView(w.Window.getView());
			chooser.setFolder(w.Window.getView().getRootFolder());
			Form host = new Form();
			// The host is owned by the client's main window, so it is open as one of the client's
			// windows.
			host.Owner = w.Client.Main;
			host.Controls.Add(chooser);
			host.Show();
			return ClientSession.Find<LinkedItemGrid>(chooser);
		}

		/// <summary>The synopses of the grid's rows in their order.</summary>
		private static string Rows(ListsWindow w, LinkedItemGrid grid)
		{
			ViewMemberList rows = new ViewMemberList();
			// The rows are read in the grid's own order from its DataSource, taken as a plain
			// IList.
			foreach (ViewMember row in (System.Collections.IList) ClientSession.Find<DevExpress.XtraGrid.GridControl>(grid).DataSource)
				rows.add(row);
			return w.Syn(rows);
		}
	}
}
