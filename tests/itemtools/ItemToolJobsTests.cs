/*
 * Runs the item tool jobs end to end against a server session: each test builds a fresh project,
 * puts items in a pane, tab or tree, and queues the answers for the job's dialogs before running
 * the job. The effect is then read back from the server objects, the clipboard, the mail folder or
 * files on disk, not from the dialogs themselves. Tools.Answer registers what to do with a form
 * when it opens; a lambda may queue further answers for the dialogs that form opens in turn.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using Xunit;
using File = com.tormelin.File;
using Label = com.tormelin.Label;
using ProcessItem = com.elrevia.tormelin.gui.model.ProcessItem;
using View = com.tormelin.View;

namespace tests.itemtools
{
	/// <summary>The item tool jobs as their menus run them: the Operation with the list, tab or
	/// tree it is offered in, its dialog answered as a person would.</summary>
	[Collection("tormelin-server-home")]
	public class ItemToolJobsTests
	{
		[Fact]
		public void NewLabelGoesOnTheItemThenOnTheLinkedFileAndComesOffAgain()
		{
			// Each test owns its session, so projects, labels and mail from one test never reach
			// another.
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				Item cr = Tools.Cr(vc, "labelled");
				File file = Tools.AddFile(vc, "a.txt", "one");
				// The manual trace makes the file show up as row 0 of the Link tab, which the
				// second half of the test depends on.
				LinkSupport.createTrace(cr, file, Trace.TraceType.MANUAL);
				ItemsPane pane = Tools.Pane(vc, cr);
				// The answer is queued before Run, so the label dialog finds the name R1 already
				// typed when it opens.
				Tools.Answer(f => { Tools.Named<Control>(f, "m_nameTxt").Text = "R1"; return true; });
				Tools.Run(new ItemLabelNewOp(), pane, client.Errors);
				Label label = cr.getAttachedLabels()[0];
				Assert.Equal("R1", label.getName());

				vc.setSelectedDetailsPane("Link");
				Table links = Tools.Named<Table>(vc, "linkTable");
				links.selectRow(0);
				// The label made above is picked by its ID, so attaching it to the file attaches
				// that same label and not a new one.
				Tools.Answer(f => { ClientSession.Find<LabelTable>(f).selectLabel(label.getID()); return true; });
				Tools.Run(new LinkFileAttachLabelOp(), links, client.Errors);
				Assert.Equal("R1", file.getAttachedLabels()[0].getName());

				Tools.Answer(f => { ClientSession.Find<LabelTable>(f).selectLabel(label.getID()); return true; });
				// A fresh pane is taken for the item, so the detach job runs with the item's pane
				// as its source, as its menu would.
				Tools.Run(new ItemLabelDetachOp(), Tools.Pane(vc, cr), client.Errors);
				Assert.Empty(cr.getAttachedLabels());
			}
		}

		[Fact]
		public void RevisionCommentIsEditedInTheHistoryTab()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				Item cr = Tools.Cr(vc, "commented");
				Tools.Pane(vc, cr);
				vc.setSelectedDetailsPane("History");
				HistoryComponent history = ClientSession.Find<HistoryComponent>(vc);
				// Row 0 is the item's only revision; the comment written there must come back from
				// the item's own getComment.
				history.selectRow(0);
				Tools.Answer(f => { Tools.Named<Control>(f, "m_text").Text = "why it changed"; return true; });
				Tools.Run(new HistoryEditCommentOp(), history, client.Errors);
				Assert.Equal("why it changed", cr.getComment());
			}
		}

		[Fact]
		public void ProcessItemOfAFileRevisionIsSelectedInItsList()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				Item cr = Tools.Cr(vc, "fix it");
				File file = Tools.AddFile(vc, "a.txt", "one");
				// The file is changed on disk so that the check-in has a new revision to make.
				System.IO.File.WriteAllText(file.getFullName(), "two");
				CheckinManager manager = vc.getView().createCheckinManager();
				CheckinOptions options = new CheckinOptions(vc.getView());
				// The check-in is tied to the change request, so the file's newest revision names
				// it as its process item.
				options.setProcessItem(cr);
				manager.setOptions(options);
				manager.checkin(file);
				manager.commit();
				Tools.Pane(vc, file);
				vc.setSelectedDetailsPane("History");
				HistoryComponent history = ClientSession.Find<HistoryComponent>(vc);
				// Row 0 is the revision just checked in, the one that carries the process item.
				history.selectRow(0);
				Tools.Run(new HistoryProcessItemRevisionOp(), history, client.Errors);
				// The job switches the window to the ChangeRequest type, and the viewer's first
				// selected item must be the request itself.
				Assert.Equal("ChangeRequest", vc.getSelectedType().getName());
				Assert.Equal(cr.getID(), vc.getSelectedTypeViewer().getSelectedItems().getAt(0).getID());
			}
		}

		[Fact]
		public void ReferenceInAnotherFolderIsJumpedTo()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				Item cr = Tools.Cr(vc, "shared");
				Folder sub = FolderModel.createNewFolder(vc.getView().getRootFolder(), "sub", "", "", null);
				CheckinManager manager = vc.getView().createCheckinManager();
				// Sharing the request into sub gives it a second reference that lives in another
				// folder.
				manager.shareTo(cr, sub);
				manager.commit();
				// The refresh makes the window see the folder and the share made through the
				// check-in manager.
				vc.fullRefresh();
				Tools.Pane(vc, cr);
				vc.setSelectedDetailsPane("Reference");
				ItemReferenceTree tree = ClientSession.Find<ItemReferenceTree>(vc);
				// The node whose share holds a different item ID is the reference in sub; if there
				// were several, the last one found would stay selected.
				foreach (TreeNode node in tree.Nodes)
					if (((Share) node.Tag).getValue(((Share) node.Tag).getProperties().ITEM_ID).ToString() != cr.getID().ToString())
						tree.SelectedNode = node;
				Tools.Run(new NavigateToItemReferenceOp(), tree, client.Errors);
				Assert.Equal("sub", vc.getCurrentFolder().getName());
				// The jump counts only if the current folder becomes sub and the selected item is
				// the one whose parent folder is sub.
				Assert.Equal(sub.getID(), ((Item) vc.getSelectedTypeViewer().getSelectedItems().getAt(0)).getParentFolder().getID());
			}
		}

		[Fact]
		public void ActiveProcessItemIsSetAndCleared()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				Item cr = Tools.Cr(vc, "current work");
				ItemsPane pane = Tools.Pane(vc, cr);
				// The job gets the view in its constructor, and the process item it sets is read
				// back through that same view.
				Tools.Run(new ProcessItemSet(vc.getView()), pane, client.Errors);
				Assert.Equal(cr.getID(), ProcessItem.getProcessItem(vc.getView()).getID());
				Tools.Run(new ProcessItemClear(), pane, client.Errors);
				// Once cleared, the view has no process item, so the lookup gives null.
				Assert.Null(ProcessItem.getProcessItem(vc.getView()));
			}
		}

		/// <summary>OK waits for a recipient picked with the To button; the mail goes to the
		/// server's mail folder.</summary>
		[Fact]
		public void ItemIsMailedToTheChosenRecipient()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				User me = vc.getView().getServer().getSession().getUser();
				// The user needs an address, because the mail's To line is built from the user's
				// name and address.
				me.setEmailAddress("admin@example.org");
				me.update();
				ItemsPane pane = Tools.Pane(vc, Tools.Cr(vc, "mail me"));
				bool okAtFirst = true;
				Tools.Answer(f =>
				{
					// This reads the state of OK as the dialog first shows, before any recipient
					// is chosen; the test expects it to be disabled.
					okAtFirst = ((Button) f.AcceptButton).Enabled;
					// The picker's answer is queued before the To button is clicked, because the
					// click opens the picker.
					Tools.Answer(picker =>
					{
						ListBox all = Tools.Named<ListBox>(picker, "m_allList");
						// The last entry of the full list is chosen; in this new project that is
						// expected to be the Administrator user that the assertion names.
						all.SetSelected(all.Items.Count - 1, true);
						Tools.Named<Button>(picker, "m_addBtn").PerformClick();
						return true;
					});
					Tools.Named<Button>(f, "toBtn").PerformClick();
					return true;
				});
				Tools.Run(new ItemEmailOp(), pane, client.Errors);
				Assert.False(okAtFirst);
				// Exactly one mail file must exist in the server's mail folder, which rules out a
				// duplicate send.
				string[] mails = System.IO.Directory.GetFiles(System.IO.Path.Combine(client.Root, "server", "mail"));
				Assert.Contains("To: Administrator <admin@example.org>", System.IO.File.ReadAllText(Assert.Single(mails)));
			}
		}

		[Fact]
		public void CopiedUrlsOnTheClipboardResolveToTheItems()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				Item a = Tools.Cr(vc, "a"), b = Tools.Cr(vc, "b");
				// One pane holds both items, so a single run copies two URLs, one per line.
				Tools.Run(new CopyItemURLOp(), Tools.Pane(vc, a, b), client.Errors);
				// Lines are split on either line ending and empty entries are dropped, so a
				// trailing newline does not add a third URL.
				string[] urls = Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
				Assert.Equal(2, urls.Length);
				com.tormelin.Application app = ServerConnectionsModel.getDefault().getApplication();
				// Each URL must resolve back to its item in the order the items were copied: a
				// first, then b.
				Assert.Equal(a.getID(), ((ViewMember) app.resolve(urls[0])).getID());
				Assert.Equal(b.getID(), ((ViewMember) app.resolve(urls[1])).getID());
			}
		}

		[Fact]
		public void TracePasteMakesACopyTracedToTheOriginal()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				Item cr = Tools.Cr(vc, "copy me");
				ItemsPane pane = Tools.Pane(vc, cr);
				// An error handler built for the pane is used, in place of the session's, for the
				// copy, the enablement check and the paste.
				ErrorHandler handler = DialogUtils.createErrorHandler(pane);
				Tools.Run(new TraceCopyOp(), pane, handler);
				// After the copy, paste is disabled in a Task pane, because what was copied is a
				// change request.
				Assert.False(new TracePasteOp().isEnabled(Tools.Pane(vc, vc.getView().getServer().getTypes().find("Task")), handler));
				pane = Tools.Pane(vc, cr);
				// Paste first asks a question, then opens an editor; both are answered with OK,
				// the editor's answer being queued from inside the question's.
				Tools.Answer(question => { Tools.Answer(editor => true); return true; });
				Tools.Run(new TracePasteOp(), pane, handler);
				Trace trace = (Trace) Assert.Single(vc.getView().getTraces().toArray(new Trace[0]));
				Assert.Equal(Trace.TraceType.COPY.getCode(), trace.getTraceType().getCode());
				Assert.Equal(cr.getID(), trace.getSource().getVMID());
				// The pane now holds two items: the original and its copy.
				Assert.Equal(2, Tools.Pane(vc, cr).getAllItems().size());
			}
		}

		[Fact]
		public void SelectedItemIsExportedWithFieldNamesQuotedAndLineBreaksAsSpaces()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				Item first = Tools.Cr(vc, "say \"hi\"\r\nagain");
				Tools.Cr(vc, "second");
				ItemsPane pane = Tools.Pane(vc, first);
				// The filter is cut to Number and Synopsis, so the export has exactly these two
				// columns.
				Tools.Filter(pane, null, "ChangeNumber", "Synopsis");
				pane.selectItems(new ViewMemberList(first));
				string output = System.IO.Path.Combine(client.Root, "export.txt");
				Tools.Answer(f =>
				{
					Tools.Named<Control>(f, "m_outputField").Text = output;
					Tools.Named<CheckBox>(f, "m_exportFieldNames").Checked = true;
					Tools.Named<CheckBox>(f, "m_replaceCarriage").Checked = true;
					return true;
				});
				Tools.Run(new ItemExportOp(), pane, client.Errors);
				// Worked example: the synopsis is say "hi", a line break and again; its quotes
				// double and the CR LF becomes one space, giving "say ""hi"" again" after the
				// header line.
				Assert.Equal(new[] { "\"Number\",\"Synopsis\"", "\"1\",\"say \"\"hi\"\" again\"" }, System.IO.File.ReadAllLines(output));
			}
		}

		/// <summary>A delimiter typed into the delimiter box, while a list entry is still selected
		/// there, is the one that separates the fields.</summary>
		[Fact]
		public void TypedDelimiterSeparatesTheExportedFields()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				Item item = Tools.Cr(vc, "one");
				ItemsPane pane = Tools.Pane(vc, item);
				Tools.Filter(pane, null, "ChangeNumber", "Synopsis");
				pane.selectItems(new ViewMemberList(item));
				string output = System.IO.Path.Combine(client.Root, "export.txt");
				Tools.Answer(f =>
				{
					Tools.Named<Control>(f, "m_outputField").Text = output;
					// Typing | into the box overrides the entry the box has selected.
					Tools.Named<ComboBox>(f, "m_delimBox").Text = "|";
					return true;
				});
				Tools.Run(new ItemExportOp(), pane, client.Errors);
				// No field names box is checked, so the file holds only the data line, joined by
				// |.
				Assert.Equal(new[] { "\"1\"|\"one\"" }, System.IO.File.ReadAllLines(output));
			}
		}

		/// <summary>Each kind of chart (ItemChartOp: simple, distribution of the grouping,
		/// correlation, time series) opens a window whose chart draws the list's items.</summary>
		[Theory]
		[InlineData(0, "ChangeRequest", null, new[] { "ChangeNumber" })]
		[InlineData(1, "ChangeRequest", "Status", new[] { "ChangeNumber" })]
		[InlineData(2, "Task", null, new[] { "StTaskNumber", "StTaskPercentComplete" })]
		[InlineData(3, "ChangeRequest", null, new[] { "EnteredOn" })]
		public void ChartWindowDrawsTheItems(int kind, string type, string group, string[] columns)
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				// Tasks are named by StTaskName and change requests by Synopsis, so each item gets
				// its name in the right field.
				string descriptor = type == "Task" ? "StTaskName" : "Synopsis";
				Item a = Tools.Item(vc, type, descriptor, "a"), b = Tools.Item(vc, type, descriptor, "b");
				ItemsPane pane = Tools.Pane(vc, a, b);
				Tools.Filter(pane, group, columns);
				Tools.Answer(f =>
				{
					// Not every chart kind has every list, so the names not found are skipped. The
					// x list takes its first entry and the others their last.
					foreach (ListBox list in new[] { "m_seriesList", "m_xlist", "m_ylist" }.Select(n => Tools.Named<ListBox>(f, n)).Where(l => l != null))
						list.SetSelected(list.Name == "m_xlist" ? 0 : list.Items.Count - 1, true);
					return true;
				});
				Tools.Run(new ItemChartOp(kind), pane, client.Errors);
				// The chart window is the one open form that holds a ChartComponent; Single fails
				// if there are none or several.
				Form window = System.Windows.Forms.Application.OpenForms.Cast<Form>().Single(f => ClientSession.Find<ChartComponent>(f) != null);
				string image = System.IO.Path.Combine(client.Root, "chart.png");
				ClientSession.Find<Infragistics.Win.UltraWinChart.UltraChart>(window).SaveTo(image, System.Drawing.Imaging.ImageFormat.Png);
				// The window is closed once the image is saved, so the next case finds only its
				// own chart window.
				window.Close();
				using (System.Drawing.Bitmap drawn = new System.Drawing.Bitmap(image))
				{
					int marks = 0;
					// The pixel at the top left counts as background, and any pixel that differs
					// counts as drawn. A blank chart of any size gives 0 and fails the test.
					for (int x = 0; x < drawn.Width; x++)
						for (int y = 0; y < drawn.Height; y++)
							if (drawn.GetPixel(x, y) != drawn.GetPixel(0, 0))
								marks++;
					Assert.True(marks > 2000, "chart drew " + marks + " pixels");
				}
			}
		}

		[Fact]
		public void ItemAccessRightsDenyAUser()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				Item cr = Tools.Cr(vc, "secret");
				// Three dialogs take part: the rights dialog, the add dialog its Add button opens,
				// and a confirmation at the end.
				Tools.Answer(f =>
				{
					Tools.Answer(add =>
					{
						// The user list is a ListBox found inside the m_userList control; its last
						// user is picked.
						ListBox users = ClientSession.Find<ListBox>(Tools.Named<Control>(add, "m_userList"));
						users.SelectedIndex = users.Items.Count - 1;
						Tools.Named<RadioButton>(add, "deny").Checked = true;
						return true;
					});
					Tools.Named<Button>(f, "m_add").PerformClick();
					// Select all marks the new entry before OK, and the confirmation that follows
					// is answered yes.
					Tools.Named<Button>(f, "m_selectAll").PerformClick();
					Tools.Answer(confirm => true);
					return true;
				});
				Tools.Run(new ItemAccessRightsOp(), Tools.Pane(vc, cr), client.Errors);
				// The item is looked up again in the view, so its rights are read as stored, and
				// there must be exactly one entry.
				ACE entry = Assert.Single(((ViewMember) vc.getView().findItem((Item.Type) cr.getType(), cr.getID())).getRights());
				Assert.False(entry.isGranted());
				Assert.Equal("Administrator", ((User) entry.getPrincipal()).getName());
				// The deny entry must cover modifying the object, not only reading it.
				Assert.True(entry.hasPermission(Permission.GENERIC_MODIFY_OBJECT));
			}
		}
	}
}
