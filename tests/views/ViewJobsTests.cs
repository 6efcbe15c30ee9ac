/*
 * Drives the View menu's operations end to end: each test opens a fresh ClientSession, builds the
 * server state it needs (project, labels, promotion states, check-ins), then runs one operation
 * through Answers.Run, whose queued actions answer the operation's modal dialogs in the order they
 * open. Results are checked on the active view, the MDI windows, or views read back after a fresh
 * log-on. The xUnit collection keeps these tests from running in parallel with other tests of the
 * same collection.
 */
using System;
using System.IO;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using Xunit;
using View = com.tormelin.View;
using File = com.tormelin.File;

namespace tests.views
{
	/// <summary>The View menu's jobs, run as the menu runs them (desktop as source) with their
	/// dialogs answered.</summary>
	[Collection("tormelin-server-home")]
	public class ViewJobsTests
	{
		/// <summary>
		/// False should switch the current window to the chosen view, leaving one MDI child; true
		/// should open it in a second window, giving two.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void SelectViewShowsTheChosenViewHereOrInANewWindow(bool newWindow)
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				// The returned view is not kept; creating it only gives the view tree a child node
				// to pick.
				Answers.Child(client);
				Answers.Run(new ViewSelectViewOp(), client.Main, client.Errors, f =>
				{
					ViewTree tree = ClientSession.Find<ViewTree>(f);
					// Picks the first child of the first root node, which the assertion below
					// expects to be "Child".
					tree.SelectedNode = tree.Nodes[0].Nodes[0];
					ClientSession.Find<CheckBox>(f).Checked = newWindow;
					Answers.Ok(f);
				});
				Assert.Equal("Child", client.Main.getActiveView().getName());
				Assert.Equal(newWindow ? 2 : 1, client.Main.MdiChildren.Length);
				// Closing the window of a switched view must not select the earlier view's folders.
				client.Main.closeActiveView();
			}
		}

		/// <summary>
		/// Each case names the radio button to check and the name the resulting configuration
		/// should report; the time case expects null, since a time-based configuration has neither
		/// a label nor a promotion state.
		/// </summary>
		[Theory]
		[InlineData("labeledConfig", "L1")]
		[InlineData("promotionConfig", "QA")]
		[InlineData("timeConfig", null)]
		public void SelectConfigurationShowsTheViewAsOfTheChoice(string choice, string name)
		{
			using (ClientSession client = new ClientSession())
			{
				// The single state "QA" sits on label L1, which is also the only label, so the
				// label choice is expected to yield "L1".
				WithPromotionStates(client, "QA");
				Answers.Run(new ViewSelectCfgOp(), client.Main, client.Errors, f =>
				{
					((RadioButton) Answers.Named(f, choice)).Checked = true;
					Answers.Ok(f);
				});
				ViewConfiguration config = client.Main.getActiveView().getConfiguration();
				// Reads the label name for a label-based configuration, else the state name for a
				// promotion-based one, else null; for example "promotionConfig" gives "QA".
				Assert.Equal(name, config.isLabelBased() ? config.getLabel().getName() : config.isPromotionStateBased() ? config.getPromotionState().getName() : null);
				Assert.Equal(choice == "timeConfig", config.isTimeBased());
			}
		}

		/// <summary>Select Configuration opens on the promotion state the view is set to, not on the
		/// first state of the list, so OK without a change keeps the view on its state.</summary>
		[Fact]
		public void SelectConfigurationOpensOnTheViewsPromotionState()
		{
			using (ClientSession client = new ClientSession())
			{
				// Two states, QA on L1 and Build on L2, so the combo has more than one entry to
				// open on.
				WithPromotionStates(client, "QA", "Build");
				Answers.Run(new ViewSelectCfgOp(), client.Main, client.Errors, f =>
				{
					((RadioButton) Answers.Named(f, "promotionConfig")).Checked = true;
					ComboBox states = (ComboBox) Answers.Named(f, "promotionCombo");
					// FindStringExact gives the index of the entry whose text is exactly "QA".
					states.SelectedIndex = states.FindStringExact("QA");
					Answers.Ok(f);
				});
				// The second run changes nothing and presses OK, so the view must stay on the
				// state the first run chose.
				Answers.Run(new ViewSelectCfgOp(), client.Main, client.Errors, f =>
				{
					Assert.Equal("QA", Answers.Named(f, "promotionCombo").Text);
					Answers.Ok(f);
				});
				Assert.Equal("QA", client.Main.getActiveView().getConfiguration().getPromotionState().getName());
			}
		}

		/// <summary>Opens a new project and gives its view a promotion state for each name, each on
		/// a label of its own (L1, L2, ...).</summary>
		private static void WithPromotionStates(ClientSession client, params string[] names)
		{
			client.OpenNewProject();
			View view = client.Main.getActiveView();
			PromotionModel model = view.getPromotionModel();
			PromotionState[] states = new PromotionState[names.Length];
			// Labels are numbered from one: names {"QA", "Build"} give QA on L1 and Build on L2.
			for (int i = 0; i < names.Length; i++)
			{
				states[i] = new PromotionState(model);
				states[i].setName(names[i]);
				states[i].setLabel(view.createViewLabel("L" + (i + 1), "", null, false, false));
			}
			// The states are set on the model as one array, then the model is updated.
			model.setPromotionStates(states);
			model.update();
		}

		[Fact]
		public void NewViewWizardMakesABranchWithItsOwnWorkingFolder()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				string work = Path.Combine(client.Root, "branch");
				// The working folder is created first; the assertion later compares the view's
				// default path with this same string.
				Directory.CreateDirectory(work);
				Answers.Run(new ViewNewOp(), client.Main, client.Errors, f =>
				{
					NewViewWizard wizard = (NewViewWizard) f;
					Answers.Named(f, "m_name").Text = "Branch";
					// Setting Text in code raises no key event, so the name handler is called
					// directly to make the wizard react to the name as if typed.
					wizard.name_KeyUp(null, null);
					// Advances at most five pages, stopping once Next is disabled, and fills in
					// the working folder on any page that has an m_folder field.
					for (int page = 0; wizard.getNextButton().Enabled && page < 5; page++)
					{
						Control folder = Answers.Named(f, "m_folder");
						if (folder != null)
							folder.Text = work;
						wizard.getNextButton().PerformClick();
					}
					wizard.getFinishButton().PerformClick();
				});
				View view = client.Main.getActiveView();
				Assert.Equal("Branch", view.getName());
				// The new view's parent is the project's default view, named "Demo".
				Assert.Equal("Demo", view.getParentView().getName());
				Assert.Equal(work, view.getDefaultPath());
				// A branch-all view may not float at the tip, so its base is the time of creation.
				Assert.True(view.getBaseConfiguration().isTimeBased());
			}
		}

		/// <summary>A branch-all view based on a label starts from the label's revisions, not from
		/// the parent's tip.</summary>
		[Fact]
		public void NewViewWizardBranchesFromTheChosenLabel()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				View parent = client.Main.getActiveView();
				string path = Path.Combine(client.Root, "a.txt");
				System.IO.File.WriteAllText(path, "one\n");
				File file = (File) parent.getServer().getTypes().FILE.createItem(parent.getRootFolder());
				file.setName("a.txt");
				CheckinManager checkin = parent.createCheckinManager();
				checkin.checkinFrom(file, new java.io.File(path));
				checkin.commit();
				// L1 is made after the first check-in, so it holds revision 1 ("one"); the second
				// check-in below makes revision 2 the tip.
				parent.createViewLabel("L1", "", null, false, false);
				System.IO.File.WriteAllText(path, "two\n");
				checkin = parent.createCheckinManager();
				checkin.checkinFrom(file, new java.io.File(path));
				checkin.commit();
				string work = Path.Combine(client.Root, "branch");
				Directory.CreateDirectory(work);
				Answers.Run(new ViewNewOp(), client.Main, client.Errors, f =>
				{
					NewViewWizard wizard = (NewViewWizard) f;
					Answers.Named(f, "m_name").Text = "Branch";
					wizard.name_KeyUp(null, null);
					for (int page = 0; wizard.getNextButton().Enabled && page < 5; page++)
					{
						Control folder = Answers.Named(f, "m_folder");
						if (folder != null)
							folder.Text = work;
						CheckedListBox types = Answers.Named(f, "m_types") as CheckedListBox;
						// Checks every entry of the type list on the page that shows it, so the
						// branch covers all types.
						for (int i = 0; types != null && i < types.Items.Count; i++)
							types.SetItemChecked(i, true);
						wizard.getNextButton().PerformClick();
					}
					((RadioButton) Answers.Named(f, "labeledConfig")).Checked = true;
					wizard.getFinishButton().PerformClick();
				});
				View branch = client.Main.getActiveView();
				Assert.True(branch.getBaseConfiguration().isLabelBased());
				// Revision 1 is what L1 holds; the tip would be revision 2.
				Assert.Equal(1, ((File) branch.getRootFolder().getItems(branch.getServer().getTypes().FILE).get(0)).getRevisionNumber());
			}
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void DeleteRemovesAChildViewButKeepsTheDefaultView(bool child)
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				// Making Child active makes it the view the delete acts on.
				if (child)
					client.Main.setActiveView(Answers.Child(client));
				// The name typed into m_field must match the view being deleted.
				Action<Form> confirm = f => { Answers.Named(f, "m_field").Text = "Child"; Answers.Ok(f); };
				// ErrorHandlerImpl shows questions as message dialogs, which Choose answers by
				// button tag. A child delete takes YES, the typed name and a final OK; the default
				// view takes only YES and OK.
				Answers.Run(new ViewDeleteOp(), client.Main, new ErrorHandlerImpl(client.Main), child
					? new Action<Form>[] { f => Answers.Choose(f, ErrorHandlerOption.YES), confirm, Answers.Ok }
					: new Action<Form>[] { f => Answers.Choose(f, ErrorHandlerOption.YES), Answers.Ok });
				// Deleting the child closes its window; the default view's window stays open.
				Assert.Equal(child ? 0 : 1, client.Main.MdiChildren.Length);
				// Logs on again so the view count comes from the server; either way only Demo is
				// left.
				Server server = ServerConnectionsModel.getDefault().logOn(client.Context);
				Assert.Single(server.findProject("Demo").getViews());
			}
		}

		[Fact]
		public void PropertiesRenameTheView()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				Answers.Run(new ViewPropertiesOp(), client.Main, new ErrorHandlerImpl(client.Main), f =>
				{
					Answers.Named(f, "m_name").Text = "Renamed";
					Answers.Named(f, "m_description").Text = "About";
					Answers.Ok(f);
				}, f => Answers.Choose(f, ErrorHandlerOption.YES));
				Assert.Contains("Renamed", client.Main.ActiveMdiChild.Text);
				// Read back from a new log-on, so name and description are checked as stored on
				// the server.
				View view = ServerConnectionsModel.getDefault().logOn(client.Context).findProject("Demo").getViews()[0];
				Assert.Equal("Renamed", view.getName());
				Assert.Equal("About", view.getDescription());
			}
		}

		[Fact]
		public void LabelsSheetCreatesFreezesAndDeletesLabels()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				View view = client.Main.getActiveView();
				// Captured inside the dialog because that label is deleted before the dialog
				// closes.
				bool locked = false;
				Answers.Run(new ViewLabelsOp(), client.Main, client.Errors, f =>
				{
					// Each New button opens a name dialog, answered by the second and third
					// actions ("Build 1", then "Rev 1"); the tab is switched first so that tab's
					// buttons are the ones pressed.
					Answers.Click(f, "m_viewNew");
					((TabControl) Answers.Named(f, "m_tabs")).SelectedIndex = 1;
					Answers.Click(f, "m_revNew");
					((TabControl) Answers.Named(f, "m_tabs")).SelectedIndex = 0;
					LabelTable table = (LabelTable) Answers.Named(f, "m_viewTable");
					table.selectLabel(table.getLabelAt(0).getID());
					Answers.Click(f, "m_viewFreeze");
					locked = table.getSelectedLabel().isLocked();
					// The delete question is answered by the fourth action; Cancel then closes the
					// sheet, and the assertions show the label changes already persisted.
					Answers.Click(f, "m_viewDelete");
					((OkCancelDialog) f).cancelBtn.PerformClick();
				},
				f => { Answers.Named(f, "m_nameTxt").Text = "Build 1"; Answers.Ok(f); },
				f => { Answers.Named(f, "m_nameTxt").Text = "Rev 1"; Answers.Ok(f); },
				f => Answers.Choose(f, ErrorHandlerOption.YES));
				Assert.True(locked);
				// Only "Rev 1", the revision label, should remain after the view label was
				// deleted.
				com.tormelin.Label label = Assert.Single(view.getActiveLabels());
				Assert.Equal("Rev 1", label.getName());
				Assert.True(label.isRevisionLabel());
			}
		}

		[Fact]
		public void PromotionAddsStatesAndPromotesALabel()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				View view = client.Main.getActiveView();
				// L1 is the only label, so both states are expected to end on it.
				view.createViewLabel("L1", "", null, false, false);
				Answers.Run(new ViewPromotionOp(), client.Main, client.Errors, f =>
				{
					// The two adds open the second and third dialogs; promoting row 1 opens the
					// fourth, answered with OK.
					Answers.Click(f, "m_addBtn");
					Answers.Click(f, "m_addBtn");
					Table table = (Table) Answers.Named(f, "m_table");
					table.selectRow(1);
					Answers.Click(f, "m_promoteBtn");
					table.selectRow(0);
					Answers.Click(f, "m_downBtn");
					Answers.Ok(f);
				},
				f => { Answers.Named(f, "m_name").Text = "QA"; ((ComboBox) Answers.Named(f, "m_labels")).SelectedIndex = 1; Answers.Ok(f); },
				f => { Answers.Named(f, "m_name").Text = "Release"; Answers.Ok(f); },
				f => Answers.Ok(f));
				// Reloads the promotion model before the final state list is read.
				view.refreshPromotionModel();
				PromotionState[] states = view.getPromotionModel().getPromotionStates();
				Assert.Equal(new string[] { "QA", "Release" }, Array.ConvertAll(states, s => s.getName()));
				Assert.Equal(new string[] { "L1", "L1" }, Array.ConvertAll(states, s => s.getLabel().getName()));
			}
		}

		[Fact]
		public void ChangesTabListsTheChangePackagesAndOpensAChangedItem()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent window = client.OpenNewProject();
				View view = client.Main.getActiveView();
				string path = Path.Combine(view.getRootFolder().getPath(), "a.txt");
				// The root folder may not exist on disk yet, so it is created before the file is
				// written.
				Directory.CreateDirectory(view.getRootFolder().getPath());
				System.IO.File.WriteAllText(path, "one\n");
				File file = (File) view.getServer().getTypes().FILE.createItem(view.getRootFolder());
				file.setName("a.txt");
				CheckinManager checkin = view.createCheckinManager();
				checkin.checkinFrom(file, new java.io.File(path));
				checkin.commit();
				System.IO.File.WriteAllText(path, "two\n");
				checkin = view.createCheckinManager();
				// This check-in takes the working file already at the item's path, which now holds
				// "two".
				checkin.checkin(file);
				checkin.commit();

				// Refreshes the window so the new item exists there before it is selected.
				window.fullRefresh();
				window.selectItems(new ViewMemberList(file));
				window.setSelectedDetailsPane("Changes");
				ChangeViewerComponent.ChangeTable table = ClientSession.Find<ChangeViewerComponent.ChangeTable>(window);
				ChangesTableModel model = table.getChangeTableModel();
				// The two rows are expected to be the two change packages; expanding row 0 and
				// firing a structure change makes row 1 the changed item under it.
				Assert.Equal(2, model.getRowCount());
				model.expandCollapse(model.getRowObject(0));
				table.fireStructureChanged();
				table.selectRow(1);
				string shown = null;
				// The table, not the main window, is the source, so the operation acts on its
				// selected row; the answer reads the shown name and closes the dialog.
				Answers.Run(new CVItemPropertiesOp(), table, client.Errors, f => { shown = Answers.Named(f, "nameTextBox").Text; f.Close(); });
				Assert.Equal("a.txt", shown);
			}
		}
	}
}
