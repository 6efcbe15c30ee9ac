using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using com.elrevia.gantry.gui;
using com.elrevia.gantry.gui.model;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using tests.items;
using tests.lists;
using tests.plugin;
using Xunit;
using static tests.lists.ListsWindow;

namespace tests.itemjobs
{
	/// <summary>Item jobs carried to their end: the linked items selected, a revision's change
	/// package looked up, a label refused without a name, a cancelled work record, the story and
	/// sprint editors, and the search window's Help.</summary>
	[Collection("tormelin-server-home")]
	public class ItemJobEndsTests
	{
		/// <summary>Select Item leaves just the linked item selected.</summary>
		[Fact]
		public void SelectItemReplacesTheSelectionWithTheLinkedItem()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b");
				Link(crs, 0, crs, 1);
				LinksComponent.LinkComponent links = w.Links(crs, 0);
				links.selectRow(0);
				Run(new LinkSelectItemOp(), links);
				Assert.Equal("b,", w.Syn(crs.getSelectedItems()));
			}
		}

		/// <summary>Select All leaves just the linked files selected; Add Selection adds them to
		/// those selected.</summary>
		[Fact]
		public void SelectAllReplacesTheSelectionWithTheLinkedFilesAndAddSelectionAddsThem()
		{
			using (Items s = new Items())
			{
				s.New("ChangeRequest", "Synopsis", "a");
				s.AddFile("a.txt");
				s.AddFile("b.txt");
				ItemsPane crs = s.Select("ChangeRequest"), filePane = s.Select("File");
				Link(crs, 0, filePane, 0);
				Select(filePane, 1);
				Select(crs, 0);
				Run(new ItemFileLinkSelectAllOp(), crs);
				Assert.Equal(1, filePane.getSelectedItems().size());
				Select(filePane, 1);
				Select(crs, 0);
				Run(new ItemFileLinkAddSelectionOp(), crs);
				Assert.Equal(2, filePane.getSelectedItems().size());
			}
		}

		/// <summary>The change package of a revision is found, and as no window lists change
		/// packages the user is told so.</summary>
		[Fact]
		public void ChangePackageOfARevisionIsToldWhenNoWindowListsIt()
		{
			using (Items s = new Items())
			{
				com.tormelin.File file = s.AddFile("a.txt");
				System.IO.File.WriteAllText(file.getFullName(), "two");
				CheckinManager manager = s.View.createCheckinManager();
				manager.checkin(file);
				manager.commit();
				s.Select("File", file);
				s.Window.setSelectedDetailsPane("History");
				HistoryComponent history = ClientSession.Find<HistoryComponent>(s.Window);
				ViewMember revision = history.getAllItems().getAt(0);
				history.setSelectedItems(new ViewMemberList(revision));
				Assert.NotNull(((Change) Change.findTarget(revision).get(0)).getChangePackage());
				Answering answers = new Answering();
				Run(new HistoryChangePackageRevisionOp(), history, answers);
				Assert.Equal(1, answers.Messages);
				Assert.Equal("File", s.Window.getSelectedType().getName());
			}
		}

		/// <summary>The server refuses a new label with no name: its error is shown and the
		/// dialog stays open for a name.</summary>
		[Fact]
		public void NewLabelWithoutANameIsRefusedAndTheDialogStaysOpen()
		{
			using (Items s = new Items())
			{
				Item cr = s.New("ChangeRequest", "Synopsis", "a");
				bool stayedOpen = false;
				s.Answer(form =>
				{
					((Button) Items.Find(form, "okBtn")).PerformClick();
					stayedOpen = form.Visible;
					((Button) Items.Find(form, "cancelBtn")).PerformClick();
					return true;
				}, error => { error.Close(); return true; });
				s.Run(new ItemLabelNewOp(), s.Select("ChangeRequest", cr));
				Assert.True(stayedOpen);
				Assert.Equal(0, s.Pending);
				Assert.Empty(s.View.getLabels());
			}
		}

		/// <summary>Renaming a label to no name (View > Labels > Properties) is refused: the error
		/// is shown, the dialog stays open and the label keeps its name.</summary>
		[Fact]
		public void LabelRenamedToNoNameIsRefusedAndTheDialogStaysOpen()
		{
			using (Items s = new Items())
			{
				com.tormelin.Label label = s.View.createViewLabel("L", "", null, false, false);
				bool stayedOpen = false;
				s.Answer(labels =>
				{
					((LabelTable) Items.Find(labels, "m_viewTable")).selectLabel(label.getID());
					((Button) Items.Find(labels, "m_viewProperties")).PerformClick();
					labels.Close();
					return true;
				}, edit =>
				{
					Items.Find(edit, "m_nameTxt").Text = "";
					((Button) Items.Find(edit, "okBtn")).PerformClick();
					stayedOpen = edit.Visible;
					((Button) Items.Find(edit, "cancelBtn")).PerformClick();
					return true;
				}, error => { error.Close(); return true; });
				s.Run(new ViewLabelsOp(), s.Client.Main);
				Assert.True(stayedOpen);
				Assert.Equal(0, s.Pending);
				Assert.Equal("L", Assert.Single(s.View.getLabels()).getName());
			}
		}

		/// <summary>Add Work cancelled, from the list or in the editor's work tab, leaves the task
		/// as it was: no work record, New Sub-task still offered, and nothing stored with the
		/// task's next save.</summary>
		[Fact]
		public void CancelledAddWorkLeavesTheTaskAsItWas()
		{
			using (Items s = new Items())
			{
				Item task = s.New("Task", "StTaskName", "not started");
				ItemsPane pane = s.Select("Task", task);
				s.Answer(Items.Press("cancelBtn"), editor =>
				{
					Button add = (Button) Items.Find(editor, "m_addButton");
					Control page = add;
					while (!(page is TabPage))
						page = page.Parent;
					((TabControl) page.Parent).SelectedTab = (TabPage) page;
					add.PerformClick();
					((Button) Items.Find(editor, "okBtn")).PerformClick();
					return true;
				}, Items.Press("cancelBtn"));
				s.Run(new TaskAddWorkOp(), pane);
				s.Run(new ItemEditOp(), pane);
				Assert.Equal(0, s.Pending);
				Task shown = (Task) pane.getSelectedItems().getAt(0);
				Assert.Equal(0, shown.getWorkRecordCount());
				Assert.True(new ItemNewChildOp().isEnabled(pane, s.Client.Errors));
				shown.update();
				Assert.Empty(((Task) s.Fresh(task)).getWorkRecords());
			}
		}

		/// <summary>New makes a story or sprint in its editor, and Properties changes it.</summary>
		[Theory]
		[InlineData("Story")]
		[InlineData("Sprint")]
		public void StoriesAndSprintsAreMadeAndChangedInTheirEditors(string type)
		{
			using (Items s = new Items())
			{
				ItemsPane pane = s.Select(type);
				s.Answer(Items.Press("okBtn", "nameTextBox", "first", "descriptionTextBox", "to do"));
				s.Run(new ItemNewOp(), pane);
				Item item = (Item) pane.getSelectedItems().getAt(0);
				s.Answer(Items.Press("okBtn", "nameTextBox", "renamed"));
				s.Run(new ItemEditOp(), s.Select(type, item));
				Assert.Empty(s.Unanswered);
				Assert.Equal("renamed", Items.Value(s.Fresh(item), "Name"));
				Assert.Equal("to do", Items.Value(s.Fresh(item), "Description"));
			}
		}

		/// <summary>The search window's Help opens the plug-in's help address, which the full-text
		/// service stand-in answers with a page. Mono opens an address by running the program
		/// found at its path along PATH: a script there stands in for the browser.</summary>
		[Fact]
		public void SearchWindowHelpOpensTheHelpAddress()
		{
			using (ClientSession client = new ClientSession())
			{
				string browser = Path.Combine(client.Root, "browser"), opened = Path.Combine(client.Root, "opened");
				string path = Environment.GetEnvironmentVariable("PATH");
				int port;
				using (Process service = FullTextSearchTests.StartService(Path.Combine(client.Root, "server"), out port))
				{
					try
					{
						Assert.StartsWith("Listening", service.StandardOutput.ReadLine() ?? "exited");
						string page = Path.Combine(browser, "http:", "127.0.0.1:" + port, "gantry", "help", "index.html");
						Directory.CreateDirectory(Path.GetDirectoryName(page));
						System.IO.File.WriteAllText(page, "#!/bin/sh\necho opened > " + opened + "\n");
						Process.Start("chmod", "+x " + page).WaitForExit();
						Environment.SetEnvironmentVariable("PATH", browser + ":" + path);
						new GantryPlugin().performAction(client.Main, client.Errors);
						GantryForm form = null;
						foreach (Form f in System.Windows.Forms.Application.OpenForms)
							form = f as GantryForm ?? form;
						SearchPane pane = ClientSession.Find<SearchPane>(form);
						pane.getModel().setURL("127.0.0.1:" + port);
						((Button) Items.Find(pane, "m_helpBtn")).PerformClick();
						form.Close();
						for (int i = 0; i < 100 && !System.IO.File.Exists(opened); i++)
							System.Threading.Thread.Sleep(50);
						Assert.True(System.IO.File.Exists(opened));
						WebClient web = new WebClient();
						web.Credentials = new NetworkCredential("Administrator", "Administrator");
						Assert.Contains("<html>", web.DownloadString(pane.getModel().getHelpURL()));
					}
					finally
					{
						Environment.SetEnvironmentVariable("PATH", path);
						service.Kill();
						service.WaitForExit();
					}
				}
			}
		}
	}
}
