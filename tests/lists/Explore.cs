using System;
using System.IO;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using Xunit;

namespace tests.lists
{
	[Collection("tormelin-server-home")]
	public class Explore
	{
		class O { public void WriteLine(string s) { System.IO.File.AppendAllText("/tmp/jobs-lists/out.txt", s + "\n"); } }
		O o = new O();

		static Item Cr(ViewComponent vc, string synopsis)
		{
			Item.Type type = (Item.Type) vc.getView().getServer().getTypes().find("ChangeRequest");
			Item cr = type.createItem(vc.getCurrentFolder());
			cr.setValue(type.getProperties().find("Synopsis"), synopsis);
			cr.update();
			return cr;
		}

		static void Run(Operation op, object source)
		{
			op.performAction(source, new FailingErrorHandler(), new DefaultOperationLoggingContext());
		}


		static ItemsPane CrPane(ViewComponent vc, int n)
		{
			for (int i = 0; i < n; i++) Cr(vc, "cr" + i);
			com.tormelin.Type crType = vc.getView().getServer().getTypes().find("ChangeRequest");
			vc.selectComponentTab(crType);
			ItemsPane pane = vc.getSelectedTypeViewer();
			pane.refresh(false, false);
			return pane;
		}

		static string Ids(IViewMembers l) { string s = ""; for (int i = 0; i < l.size(); i++) s += l.getAt(i).getID() + ","; return s; }

		static void Select(ItemsPane pane, params int[] rows)
		{
			ViewMemberList l = new ViewMemberList();
			foreach (int r in rows) l.add(pane.getAllItems().getAt(r));
			pane.setSelectedItems(l);
		}


		class Answering : ErrorHandler
		{
			public int Messages;
			public ErrorHandlerOption handleError(string title, string message, java.lang.Throwable error, object source, ErrorHandlerOption[] options, int defaultIndex, int closeIndex, int type)
			{ throw new Exception("client error: " + message + " " + error); }
			public ErrorHandlerOption handleMessage(string title, object message, ErrorHandlerOption[] options, int defaultIndex, int closeIndex, int type)
			{ Messages++; return options[defaultIndex]; }
			public int getAccumulatedErrorCount() { return 0; }
			public void addOption(string message, bool[] result) { }
			public void markFramesDisconnected(Server server, bool refresh) { }
			public bool checkServerNeedsRefresh(java.lang.Throwable error) { return false; }
		}

		static void Run(Operation op, object source, ErrorHandler h)
		{
			op.performAction(source, h, new DefaultOperationLoggingContext());
		}

		[Fact]
		public void ManageLinks()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				ItemsPane pane = CrPane(vc, 3);
				Select(pane, 0);
				Run(new LinkCreateOp(), pane);
				Select(pane, 1, 2);
				Run(new LinkCompleteOp(), pane);
				vc.setSelectedDetailsPane("Link");
				Select(pane, 0);
				o.WriteLine("details tab " + vc.getSelectedDetailsPane());
				LinksComponent.LinkComponent table = ClientSession.Find<LinksComponent.LinkComponent>(vc);
				o.WriteLine("item " + table.getItem() + " rows " + table.getModel().getRowCount());
				table.selectRow(0);
				o.WriteLine("selected links " + table.getSelectedWrappedLinks().Length);
				foreach (Operation op in new Operation[] { new LinkPropertiesOp(), new LinkDeleteOp(), new LinkPinOp(true, true), new LinkFloatOp(true, true), new LinkSelectItemOp(), new LinkViewSelectedLinksOp() })
					o.WriteLine(op.GetType().Name + " enabled " + op.isEnabled(table, client.Errors));
				Run(new LinkPinOp(false, true), table);
				table.selectRow(0);
				LinkWrapper w = table.getSelectedWrappedLinks()[0];
				Trace t = (Trace) w.getLinkObject();
				o.WriteLine("after pin: target floating " + t.getTarget().isFloating() + " source floating " + t.getSource().isFloating());
				Run(new LinkFloatOp(false, true), table);
				table.selectRow(0);
				t = (Trace) table.getSelectedWrappedLinks()[0].getLinkObject();
				o.WriteLine("after float: target floating " + t.getTarget().isFloating());
				Run(new LinkViewSelectedLinksOp(), table);
				o.WriteLine("after view selected: item " + table.getItem().getID());
				table.refresh();
				o.WriteLine("rows " + table.getModel().getRowCount());
				table.selectRow(0);
				{ Trace tt = (Trace) table.getSelectedWrappedLinks()[0].getLinkObject(); o.WriteLine("trace src " + tt.getSource().getVMID() + " internal " + tt.getSource().isInternalLink() + " ext " + tt.getSource().getExternalID() + " tgt " + tt.getTarget().getVMID() + " internal " + tt.getTarget().isInternalLink() + " item vmid " + table.getItem().getVMID()); }
				o.WriteLine("resolved " + Ids(new LinkSelectItemOp().getResolvedLinkChildItems(table.getSelectedWrappedLinks())) + " src? " + table.getSelectedWrappedLinks()[0].isItemSourceOfLink() + " table item " + table.getItem().getID());
				o.WriteLine("before select item: pane sel " + Ids(pane.getSelectedItems()) + " all " + Ids(pane.getAllItems()));
				Run(new LinkSelectItemOp(), table);
				o.WriteLine("after select item: pane sel " + Ids(pane.getSelectedItems()));
				Select(pane, 0);
				table.selectRow(0);
				ClientSession.AnswerDialogs(f => { o.WriteLine("dialog " + f.GetType().Name); return true; });
				Run(new LinkPropertiesOp(), table);
				table.selectRow(0);
				Answering a = new Answering();
				Run(new LinkDeleteOp(), table, a);
				o.WriteLine("after delete rows " + table.getModel().getRowCount() + " messages " + a.Messages);
			}
		}


		static com.tormelin.File NewFile(ViewComponent vc, string name, string text)
		{
			Folder root = vc.getCurrentFolder();
			System.IO.Directory.CreateDirectory(root.getPath());
			System.IO.File.WriteAllText(System.IO.Path.Combine(root.getPath(), name), text);
			com.tormelin.File f = (com.tormelin.File) ((Item.Type) vc.getView().getServer().getTypes().find("File")).createItem(root);
			f.setName(name);
			vc.getView().createCheckinManager().checkin(f);
			return f;
		}

		[Fact]
		public void LinkedFiles()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				com.tormelin.File file = NewFile(vc, "a.txt", "one");
				ItemsPane crs = CrPane(vc, 1);
				Select(crs, 0);
				Run(new LinkCreateOp(), crs);
				vc.selectComponentTab(file.getType());
				ItemsPane files = vc.getSelectedTypeViewer();
				files.refresh(false, false);
				o.WriteLine("files " + files.getAllItems().size());
				Select(files, 0);
				Run(new LinkCompleteOp(), files);
				vc.selectComponentTab(crs.getType());
				o.WriteLine("selected tab " + vc.getSelectedType().getName() + " crs sel " + crs.getSelectedItems().size());
				string path = System.IO.Path.Combine(vc.getCurrentFolder().getPath(), "a.txt");
				System.IO.File.WriteAllText(path, "changed");
				ClientSession.AnswerDialogs(f => { o.WriteLine("dialog " + f.GetType().Name); return true; }, f => { o.WriteLine("dialog2 " + f.GetType().Name); return true; });
				Run(new ItemFileLinkCheckoutAllOp(), crs, new Answering());
				o.WriteLine("after checkout: " + System.IO.File.ReadAllText(path));
				System.IO.File.WriteAllText(path, "two");
				ClientSession.AnswerDialogs(f => { o.WriteLine("dialog " + f.GetType().Name); return true; });
				Run(new ItemFileLinkCheckinAllOp(), crs, new Answering());
				files.refresh(false, false);
				o.WriteLine("after checkin: rev " + files.getAllItems().getAt(0).getRevisionNumber());
				Run(new ItemFileLinkSelectAllOp(), crs);
				o.WriteLine("after select all: tab " + vc.getSelectedType().getName() + " sel " + files.getSelectedItems().size());
				vc.selectComponentTab(crs.getType());
				vc.setSelectedDetailsPane("Link");
				Select(crs, 0);
				LinksComponent.LinkComponent table = ClientSession.Find<LinksComponent.LinkComponent>(vc);
				table.selectRow(0);
				o.WriteLine("links " + table.getModel().getRowCount() + " sel " + table.getSelectedWrappedLinks().Length + " checkout enabled " + new LinkFileCheckoutOp().isEnabled(table, client.Errors));
				System.IO.File.WriteAllText(path, "changed");
				ClientSession.AnswerDialogs(f => { o.WriteLine("dialog " + f.GetType().Name); return true; }, f => { o.WriteLine("dialog2 " + f.GetType().Name); return true; });
				Run(new LinkFileCheckoutOp(), table, new Answering());
				o.WriteLine("after link checkout: " + System.IO.File.ReadAllText(path));
				System.IO.File.WriteAllText(path, "three");
				table.selectRow(0);
				ClientSession.AnswerDialogs(f => { o.WriteLine("dialog " + f.GetType().Name); return true; });
				Run(new LinkFileCheckinOp(), table, new Answering());
				vc.selectComponentTab(file.getType());
				files.refresh(false, false);
				o.WriteLine("after link checkin: rev " + files.getAllItems().getAt(0).getRevisionNumber());
			}
		}


		[Fact]
		public void Selecting()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				ItemsPane pane = CrPane(vc, 3);
				o.WriteLine("selectall enabled " + new ItemSelectAllOp().isEnabled(pane, client.Errors));
				Run(new ItemSelectAllOp(), pane);
				o.WriteLine("after select all " + Ids(pane.getSelectedItems()));
				Item.Type crType = (Item.Type) pane.getType();
				Property syn = crType.getProperties().find("Synopsis");
				QueryNode node = new QueryNode(QueryNode.Operator.AND);
				node.setQueryParts(new QueryPart[] { new QueryPart(syn, QueryPart.Relation.STRING_CONTAINS_TEXT, "cr1") });
				Query q = new Query(crType, false, "has cr1", node);
				q.update();
				ClientSession.AnswerDialogs(f => { ClientSession.Find<com.elrevia.tormelin.gui.List>(f).selectRow(0); return true; });
				Run(new ItemSelectByQueryOp(), pane);
				o.WriteLine("after by query " + Ids(pane.getSelectedItems()) + " all " + Ids(pane.getAllItems()));
				com.tormelin.Label label = vc.getView().createRevisionLabel("L1", "", false);
				label.attachTo(pane.getAllItems().getAt(2));
				ClientSession.AnswerDialogs(f => { LabelTable t = ClientSession.Find<LabelTable>(f); o.WriteLine("labels " + t.getRowCount()); t.selectRow(0); typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(t, new object[] { EventArgs.Empty }); return true; });
				Run(new ItemSelectByLabelOp(), pane);
				o.WriteLine("after by label " + Ids(pane.getSelectedItems()));
				// parent folder
				Folder sub = new Folder(vc.getCurrentFolder(), "sub", null);
				sub.update();
				Item.Type t2 = crType;
				Item cr = t2.createItem(sub);
				cr.setValue(syn, "in sub");
				cr.update();
				vc.fullRefresh();
				Run(new ChangeScopeOp(), pane);
				o.WriteLine("full scope " + pane.isFullScope() + " all " + Ids(pane.getAllItems()));
				Select(pane, pane.getAllItems().size() - 1);
				o.WriteLine("parent enabled " + new SelectParentFolderOp().isEnabled(pane, client.Errors) + " sel " + Ids(pane.getSelectedItems()));
				Run(new SelectParentFolderOp(), pane);
				o.WriteLine("after parent: folder " + vc.getCurrentFolder().getName() + " sel " + Ids(pane.getSelectedItems()) + " all " + Ids(pane.getAllItems()) + " scope " + pane.isFullScope());
			}
		}


		static string Cols(ItemsPane pane) { string s = ""; foreach (Filter.Column c in pane.getFilter().getColumns()) s += c.getProperty().getName() + ","; return s; }
		static string Syn(ItemsPane pane) { string s = ""; Property p = pane.getType().getProperties().find("Synopsis"); IViewMembers l = pane.getAllItems(); for (int i = 0; i < l.size(); i++) s += l.getAt(i).getValue(p) + ","; return s; }

		[Fact]
		public void Fields()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				ItemsPane pane = CrPane(vc, 3);
				Property syn = pane.getType().getProperties().find("Synopsis");
				o.WriteLine("filter " + pane.getFilter().getName() + " cols " + Cols(pane));
				ClientSession.AnswerDialogs(f => { ClientSession.Find<PropertyChooserComponent>(f).getPropertyChooserModel().addToSelection(syn); return true; });
				Run(new ShowFieldsOp(), pane);
				o.WriteLine("after show fields cols " + Cols(pane) + " items " + Syn(pane));
				DataGridView grid = ClientSession.Find<DataGridView>(pane);
				System.Reflection.MethodInfo click = typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				click.Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(1, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
				o.WriteLine("after header click: " + Syn(pane) + " asc " + pane.getFilter().getGroupings()[0].isAscending() + " prop " + pane.getFilter().getGroupings()[0].getProperty().getName() + " cols " + grid.Columns.Count + " " + grid.Columns[0].HeaderText + "/" + grid.Columns[1].HeaderText);
				click.Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(1, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
				o.WriteLine("after 2nd header click: " + Syn(pane) + " asc " + pane.getFilter().getGroupings()[0].isAscending());
				ClientSession.AnswerDialogs(f => { SortAndGroupComponent c = ClientSession.Find<SortAndGroupComponent>(f); c.m_sortBy[0].SelectedIndex = c.m_props.IndexOf(syn) + 1; c.m_desc[0].Checked = true; return true; });
				Run(new SortAndGroupOp(), pane);
				o.WriteLine("after sort groupings " + pane.getFilter().getGroupings().Length + " asc " + pane.getFilter().getGroupings()[0].isAscending() + " items " + Syn(pane));
				ClientSession.AnswerDialogs(f => { SortAndGroupComponent c = ClientSession.Find<SortAndGroupComponent>(f); c.m_groupBy[0].Checked = true; return true; });
				Run(new SortAndGroupOp(), pane);
				o.WriteLine("after group: group " + pane.getFilter().getGroupings()[0].isGroup() + " canExpand " + new ExpandAllOp().isEnabled(pane, client.Errors) + " grouping " + (pane.getCurrentGrouping() == null ? -1 : pane.getCurrentGrouping().Length));
				Run(new ExpandAllOp(), pane);
				Run(new CollapseAllOp(), pane);
				o.WriteLine("scope toggle on " + new ChangeScopeOp().isToggleOn(pane, client.Errors));
			}
		}

		[Fact]
		public void Filters()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				ItemsPane pane = CrPane(vc, 3);
				Item.Type crType = (Item.Type) pane.getType();
				Property syn = crType.getProperties().find("Synopsis");
				Filter mine = new Filter(crType, "Mine", Filter.Context.SERVER, false);
				mine.appendColumn(crType.getPrimaryDescriptor(), 80);
				mine.appendColumn(syn, 200);
				mine.update();
				QueryNode node = new QueryNode(QueryNode.Operator.AND);
				node.setQueryParts(new QueryPart[] { new QueryPart(syn, QueryPart.Relation.STRING_CONTAINS_TEXT, "cr1") });
				new Query(crType, false, "has cr1", node).update();
				pane.refresh(false, false);
				o.WriteLine("filter " + pane.getFilter().getName() + " filters " + pane.getFilterAndQueryManager().getFilters().Length + " chooser items " + pane.getFilterChooser().Items.Count);
				ClientSession.AnswerDialogs(f => { com.elrevia.tormelin.gui.List l = ClientSession.Find<com.elrevia.tormelin.gui.List>(f); o.WriteLine("filters listed " + l.getModel().getRowCount()); for (int i = 0; i < l.getModel().getRowCount(); i++) if (((Filter) l.getModel().getRowObject(i)).getName() == "Mine") l.selectRow(i); return true; });
				Run(new EditFiltersOp(), pane);
				o.WriteLine("after edit filters: " + pane.getFilter().getName() + " cols " + Cols(pane));
				ClientSession.AnswerDialogs(f => { com.elrevia.tormelin.gui.List l = ClientSession.Find<com.elrevia.tormelin.gui.List>(f); o.WriteLine("queries listed " + l.getModel().getRowCount()); l.selectRow(0); return true; });
				Run(new EditQueriesOp(), pane);
				o.WriteLine("after edit queries: " + pane.getFilter().getName() + " query " + pane.getFilter().getQuery() + " items " + Syn(pane));
				ClientSession.AnswerDialogs(f => { ClientSession.Find<FilterNameComponent>(f).setName("Saved"); return true; });
				Run(new SaveSettingsOp(), pane);
				pane.getFilterAndQueryManager().refresh();
				string names = ""; foreach (Filter fl in pane.getFilterAndQueryManager().getFilters()) names += fl.getName() + ",";
				o.WriteLine("after save: filters " + names + " current " + pane.getFilter().getName());
				ClientSession.AnswerDialogs(f => { ClientSession.Find<PropertyChooserComponent>(f).getPropertyChooserModel().removeFromSelection(syn); return true; });
				Run(new ShowFieldsOp(), pane);
				o.WriteLine("before reset cols " + Cols(pane) + " dirty " + pane.getFilter().isDirty());
				Answering a = new Answering();
				Run(new ResetSettingsOp(), pane, a);
				o.WriteLine("after reset cols " + Cols(pane) + " msgs " + a.Messages);
			}
		}

		[Fact]
		public void Display()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				ItemsPane pane = CrPane(vc, 2);
				com.tormelin.Type taskType = vc.getView().getServer().getTypes().find("Topic");
				o.WriteLine("topic tree type " + SDKTypeUtils.isTreeType(taskType));
				Item.Type tt = (Item.Type) taskType;
				Item top = tt.createItem(vc.getCurrentFolder()); top.setValue(tt.getProperties().find(tt.getSecondaryDescriptor().getName()), "top"); top.update();
				Item child = new Topic((Topic) top); child.setValue(tt.getProperties().find(tt.getSecondaryDescriptor().getName()), "child"); child.update();
				vc.selectComponentTab(taskType);
				ItemsPane tp = vc.getSelectedTypeViewer();
				tp.refresh(false, false);
				o.WriteLine("topic view type " + tp.getViewType() + " items " + tp.getAllItems().size() + " list on " + new ChangeListViewOp().isToggleOn(tp, client.Errors) + " tree on " + new ChangeTreeViewOp().isToggleOn(tp, client.Errors));
				Run(new ChangeListViewOp(), tp);
				o.WriteLine("after list: " + tp.getViewType() + " list on " + new ChangeListViewOp().isToggleOn(tp, client.Errors) + " items " + tp.getAllItems().size());
				Run(new ChangeTreeViewOp(), tp);
				o.WriteLine("after tree: " + tp.getViewType() + " tree on " + new ChangeTreeViewOp().isToggleOn(tp, client.Errors));
				ItemTree tree = ClientSession.Find<ItemTree>(tp);
				Run(new ExpandAllOp(), tp);
				o.WriteLine("after expand: nodes " + tree.Nodes.Count + " first expanded " + (tree.Nodes.Count > 0 && tree.Nodes[0].IsExpanded));
				Run(new CollapseAllOp(), tp);
				o.WriteLine("after collapse: first expanded " + (tree.Nodes.Count > 0 && tree.Nodes[0].IsExpanded));
				o.WriteLine("details enabled " + new ChangeDetailsViewOp().isEnabled(tp, client.Errors) + " embedded " + new ChangeEmbeddedEditorsViewOp().isEnabled(tp, client.Errors) + " use " + new UseDialogOrEmbeddedEditorOp().isEnabled(tp, client.Errors));
			}
		}


		[Fact]
		public void LinkedGrid()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				ItemsPane pane = CrPane(vc, 3);
				Property syn = pane.getType().getProperties().find("Synopsis");
				for (int i = 0; i < 3; i++) { Item cr = (Item) pane.getAllItems().getAt(i); cr.setValue(pane.getType().getProperties().find("Responsibility"), vc.getView().getServer().getLoggedInUser()); cr.update(); }
				ProcessItemComponent pic = new ProcessItemComponent();
				pic.setAllowLinkItems(false);
				pic.setProject(vc.getView().getProject());
				pic.setItems(new ViewMemberList());
				pic.setView(vc.getView());
				pic.setFolder(vc.getCurrentFolder());
				Form host = new Form();
				pic.Dock = DockStyle.Fill;
				host.Controls.Add(pic);
				host.Show();
				LinkedItemGrid grid = ClientSession.Find<LinkedItemGrid>(pic);
				o.WriteLine("grid filter " + grid.getFilter() + " items " + grid.getItems().size() + " type " + grid.getFilter().getType().getName());
				string cols = ""; foreach (Filter.Column c in grid.getFilter().getColumns()) cols += c.getProperty().getName() + ","; o.WriteLine("cols " + cols);
				ClientSession.AnswerDialogs(f => { PropertyChooserModel m = ClientSession.Find<PropertyChooserComponent>(f).getPropertyChooserModel(); m.addToSelection(syn); return true; });
				Run(new ShowLinkedItemFieldsOp(), grid);
				cols = ""; foreach (Filter.Column c in grid.getFilter().getColumns()) cols += c.getProperty().getName() + ","; o.WriteLine("after fields cols " + cols + " grid columns " + ClientSession.Find<DataGridView>(grid).Columns.Count);
				ClientSession.AnswerDialogs(f => { SortAndGroupComponent c = ClientSession.Find<SortAndGroupComponent>(f); c.m_sortBy[0].SelectedIndex = c.m_props.IndexOf(syn) + 1; c.m_desc[0].Checked = true; return true; });
				Run(new LinkedItemSortAndGroupOp(), grid);
				string order = ""; System.Collections.IList rows = (System.Collections.IList) ClientSession.Find<DevExpress.XtraGrid.GridControl>(grid).DataSource; for (int i = 0; i < rows.Count; i++) order += (rows[i] is ViewMember ? ((ViewMember) rows[i]).getValue(syn) : rows[i]) + ","; o.WriteLine("after sort rows " + order + " info " + ((com.elrevia.tormelin.gui.model.LinkedGroupSortInfo[]) typeof(LinkedItemGrid).GetField("m_gridItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(grid).GetType().GetMethod("getGroupSortInfo").Invoke(typeof(LinkedItemGrid).GetField("m_gridItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(grid), null)).Length);
				host.Dispose();
			}
		}


		[Fact]
		public void HistoryFields()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				ItemsPane pane = CrPane(vc, 1);
				Select(pane, 0);
				vc.setSelectedDetailsPane("History");
				HistoryComponent h = ClientSession.Find<HistoryComponent>(vc);
				o.WriteLine("h " + h + " tab " + vc.getSelectedDetailsPane());
				o.WriteLine("item " + h.getItem());
				o.WriteLine("showing " + (h.getShowingColumns() == null ? "null" : "" + h.getShowingColumns().Length));
				o.WriteLine("all " + (h.getAllPossibleColumns() == null ? "null" : "" + h.getAllPossibleColumns().Length));
				o.WriteLine("history item " + h.getItem() + " showing " + h.getShowingColumns().Length + " all " + h.getAllPossibleColumns().Length + " enabled " + new ShowHistoryFieldsOp().isEnabled(h, client.Errors) + " grid cols " + ClientSession.Find<DataGridView>(h).Columns.Count);
				ClientSession.AnswerDialogs(f => { ListPickerComponent c = ClientSession.Find<ListPickerComponent>(f); c.getModel().removeFromSelection(c.getModel().getSelectedElementAt(0)); return true; });
				Run(new ShowHistoryFieldsOp(), h);
				o.WriteLine("after: showing " + h.getShowingColumns().Length + " grid cols " + ClientSession.Find<DataGridView>(h).Columns.Count);
				HistoryComponent h2 = new HistoryComponent();
				h2.setItem(pane.getAllItems().getAt(0));
				o.WriteLine("new component showing " + h2.getShowingColumns().Length);
			}
		}


		[Fact]
		public void Refresh()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				ItemsPane pane = CrPane(vc, 1);
				Cr(vc, "behind");
				o.WriteLine("before " + pane.getAllItems().size());
				Run(new WindowComponentCollapseOp(false), client.Main);
				o.WriteLine("after component refresh " + pane.getAllItems().size());
				Cr(vc, "behind2");
				Run(new WindowComponentCollapseOp(true), client.Main);
				o.WriteLine("after collapse refresh " + pane.getAllItems().size());
				new Folder(vc.getCurrentFolder(), "sub", null).update();
				Cr(vc, "behind3");
				Run(new WindowFullRefreshOp(), client.Main);
				o.WriteLine("after full refresh " + pane.getAllItems().size() + " tree children " + vc.getFolderTree().Nodes[0].Nodes.Count + " title " + client.Main.ActiveMdiChild.Text);
				Cr(vc, "behind4");
				TormeLinAutoRefresh auto = new TormeLinAutoRefresh(client.Main);
				auto.executeRefresh(true);
				o.WriteLine("after auto component refresh " + pane.getAllItems().size());
				com.tormelin.Server server = vc.getView().getServer();
				o.WriteLine("mpx enabled " + server.isMPXEnabled() + " responding " + server.isMPXResponding());
				Cr(vc, "behind5");
				DateTime end = DateTime.Now.AddSeconds(13);
				while (DateTime.Now < end) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(50); }
				o.WriteLine("after waiting for push refresh " + pane.getAllItems().size());
				o.WriteLine("status bar refresh type field: " + typeof(TestMain).GetField("m_autoRefresh", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(client.Main).GetType().GetField("m_mpxEnabled").GetValue(typeof(TestMain).GetField("m_autoRefresh", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(client.Main)));
			}
		}

		[Fact]
		public void Links()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				ItemsPane pane = CrPane(vc, 3);
				Select(pane, 0);
				o.WriteLine("sel " + pane.getSelectedItems().size() + " create enabled " + new LinkCreateOp().isEnabled(pane, client.Errors));
				Run(new LinkCreateOp(), pane);
				o.WriteLine("started " + pane.getLinkSupport().isLinkStarted());
				Select(pane, 1, 2);
				o.WriteLine("complete enabled " + new LinkCompleteOp().isEnabled(pane, client.Errors));
				Run(new LinkCompleteOp(), pane);
				o.WriteLine("started " + pane.getLinkSupport().isLinkStarted());
				ViewMember a = pane.getAllItems().getAt(0);
				o.WriteLine("links on 0: " + LinkSupport.getLinks(a).Length + " traces " + a.getTraces(true).size());
				Select(pane, 2);
				Run(new LinkCreateOp(), pane);
				Run(new LinkCancelOp(), pane);
				o.WriteLine("after cancel started " + pane.getLinkSupport().isLinkStarted());
			}
		}

		[Fact]
		public void Find()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				for (int i = 0; i < 12; i++) Cr(vc, "cr" + i);
				com.tormelin.Type crType = vc.getView().getServer().getTypes().find("ChangeRequest");
				vc.selectComponentTab(crType);
				ItemsPane pane = vc.getSelectedTypeViewer();
				pane.refresh(false, false);
				o.WriteLine("items " + pane.getAllItems().size() + " viewtype " + pane.getViewType());
				foreach (Filter.Column c in pane.getFilter().getColumns()) o.WriteLine("col " + c.getProperty().getName());
				ClientSession.AnswerDialogs(f => { ClientSession.Find<FindComponent>(f).setFindText("1"); return true; });
				Run(new ItemFindOp(), pane);
				o.WriteLine("sel " + pane.getSelectedItems().size() + " " + (pane.getSelectedItems().size() > 0 ? pane.getSelectedItems().getAt(0).getValue(crType.getProperties().find("ChangeNumber")) : ""));
				Run(new ItemFindOp(true), pane);
				o.WriteLine("sel " + pane.getSelectedItems().size() + " " + (pane.getSelectedItems().size() > 0 ? pane.getSelectedItems().getAt(0).getValue(crType.getProperties().find("ChangeNumber")) : ""));
				Run(new ItemFindOp(false), pane);
				o.WriteLine("sel " + pane.getSelectedItems().size() + " " + (pane.getSelectedItems().size() > 0 ? pane.getSelectedItems().getAt(0).getValue(crType.getProperties().find("ChangeNumber")) : ""));
			}
		}
	}
}
