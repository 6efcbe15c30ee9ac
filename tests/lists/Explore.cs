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
				ClientSession.AnswerDialogs(f => { LabelTable t = ClientSession.Find<LabelTable>(f); o.WriteLine("labels " + t.getRowCount()); t.selectRow(0); return true; });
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
