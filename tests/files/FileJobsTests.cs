/*
 * Drives each file job through a FilesWindow, which writes working files, queues answers for the
 * dialogs a job opens, and runs the job on a selection, a history row or a toolbar shortcut. The
 * server's status, revision, lock and content are then read back. Answers are queued in the order
 * the job opens its prompts and dialogs, so a job that asks before it shows a dialog gets a prompt
 * answer first. The twoRevisions helper builds the common start: one file with two revisions and a
 * label on the first. Tests built on it take the returned window and dispose it through using.
 * Every test calls Done while its window is still open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using Xunit;
using File = com.tormelin.File;
using Label = com.tormelin.Label;
using View = com.tormelin.View;

namespace tests.files
{
	/// <summary>The file version-control jobs (add, check in, check out, history checkout, status
	/// and ignore, edit, compare, revision content and process item, rollback, locks) as a user
	/// starts them in a project window.</summary>
	[Collection("tormelin-server-home")]
	public class FileJobsTests
	{
		/// <summary>
		/// Raw ids of the lock types. Lock ids read back are compared with these, and the toolbar
		/// job constructors take them as their lock argument.
		/// </summary>
		static readonly int UNCHANGED = ViewMember.LockType.UNCHANGED.getID();
		static readonly int UNLOCKED = ViewMember.LockType.UNLOCKED.getID();
		static readonly int EXCLUSIVE = ViewMember.LockType.EXCLUSIVE.getID();
		static readonly int NON_EXCLUSIVE = ViewMember.LockType.NON_EXCLUSIVE.getID();

		/// <summary>a.txt at revisions 1 (labelled "R1") and 2, content "a1" and "a2".</summary>
		static FilesWindow twoRevisions()
		{
			// The window is handed to the caller undisposed, so the caller owns it.
			FilesWindow w = new FilesWindow();
			w.Write("a.txt", "a1");
			// The label R1 is named while Add runs, so it lands on revision 1; the check-in below
			// adds revision 2 and leaves the lock as it was.
			w.Answer(FilesWindow.Ok(f => FilesWindow.Named<ComboBox>(f, "cmbRevision").Text = "R1"));
			FilesWindow.Run(w.Select("a.txt"), typeof(FileAddOp));
			w.Write("a.txt", "a2");
			w.Quick(new FileCheckinOp(false, UNCHANGED), "a.txt");
			// Guards the setup, since every caller relies on a1 being revision 1 and a2 revision
			// 2.
			Assert.Equal(2, w.File("a.txt").getRevisionNumber());
			return w;
		}

		[Fact]
		public void AddFilesStoresThemWithTheDescriptionLockAndRevisionLabelChosen()
		{
			using (FilesWindow w = new FilesWindow())
			{
				w.Write("a.txt", "a1");
				w.Write("b.txt", "b1");
				// The file is new before Add, so the checks after Add show the job changed it.
				Assert.True(w.File("a.txt").isNew());
				w.Answer(FilesWindow.Ok(f =>
				{
					FilesWindow.Named<Control>(f, "txtDesc").Text = "first";
					FilesWindow.Named<RadioButton>(f, "exclusiveRadio").Checked = true;
					FilesWindow.Named<ComboBox>(f, "cmbRevision").Text = "R1";
				}));
				// One Add dialog covers the whole selection, so its choices must reach every file,
				// as the loop checks file by file.
				FilesWindow.Run(w.Select("a.txt", "b.txt"), typeof(FileAddOp));
				foreach (string name in new string[] { "a.txt", "b.txt" })
				{
					File file = w.File(name);
					Assert.False(file.isNew());
					Assert.Equal(File.Status.CURRENT, file.getStatus());
					Assert.Equal("first", file.getComment());
					Assert.Equal(EXCLUSIVE, file.getMyLockType().getID());
					Assert.Equal("R1", file.getAttachedLabels()[0].getName());
				}
				w.Done();
			}
		}

		[Fact]
		public void CheckInStoresModifiedFilesWithTheCommentAndSkipsCurrentOnes()
		{
			// Both files start at revision 1, and only a.txt is rewritten, so b.txt is current and
			// the check-in must pass it by.
			using (FilesWindow w = new FilesWindow("a.txt", "b.txt"))
			{
				w.Write("a.txt", "a2");
				w.Answer(FilesWindow.Ok(f => FilesWindow.Named<Control>(f, "txtDesc").Text = "second"));
				FilesWindow.Run(w.Select("a.txt", "b.txt"), typeof(FileCheckinOp));
				File a = w.File("a.txt");
				Assert.Equal(2, a.getRevisionNumber());
				Assert.Equal("second", a.getComment());
				Assert.Equal(File.Status.CURRENT, a.getStatus());
				// b.txt still at revision 1 shows the unchanged file got no new revision.
				Assert.Equal(1, w.File("b.txt").getRevisionNumber());
				w.Done();
			}
		}

		/// <summary>The check-in's advanced options open when the saved order of the change request
		/// columns names a field the type no longer has, and the check-in goes on.</summary>
		[Fact]
		public void CheckInAdvancedOptionsOpenWhenTheSavedColumnOrderNamesAGoneField()
		{
			using (FilesWindow w = new FilesWindow("a.txt"))
			{
				// Saves a column order made of one field id, 987654, that the change request type
				// has no field for, so the dialog meets it when it reads the saved order.
				ExtraPersonalOptions.saveLinkedItemListColumnOrder(w.Window.getView().getServer().getTypes().CHANGE_REQUEST, new java.lang.Integer[] { new java.lang.Integer(987654) });
				w.Write("a.txt", "a2");
				// Holds an exception thrown by the advanced button inside the dialog, so it can be
				// asserted on this thread.
				Exception error = null;
				// The clicks are posted with BeginInvoke so this answer returns first; the
				// advanced dialog the button opens then takes the second queued answer. The accept
				// button is pressed even after a failure, so the job can finish.
				w.Answer(f => f.BeginInvoke((MethodInvoker) delegate
				{
					try
					{
						FilesWindow.Named<Button>(f, "advancedBtn").PerformClick();
					}
					catch (Exception e)
					{
						error = e;
					}
					((Button) f.AcceptButton).PerformClick();
				}), FilesWindow.Ok(f => { }));
				FilesWindow.Run(w.Select("a.txt"), typeof(FileCheckinOp));
				// Null error and revision 2 together show that the options opened and that the
				// check-in went through.
				Assert.Null(error);
				Assert.Equal(2, w.File("a.txt").getRevisionNumber());
				w.Done();
			}
		}

		/// <summary>The process item chooser of Check In (as its button opens it), on its linked
		/// items, lists a change request linked to both files checked in once.</summary>
		[Fact]
		public void CheckInListsAChangeRequestLinkedToTwoFilesOnce()
		{
			using (FilesWindow w = new FilesWindow("a.txt", "b.txt"))
			{
				// The change request and its traces to both files are made through the API before
				// any dialog, so only the chooser's listing is under test.
				View view = w.Window.getView();
				Item.Type crs = (Item.Type) view.getServer().getTypes().find("ChangeRequest");
				Item cr = crs.createItem(view.getRootFolder());
				cr.update();
				LinkSupport.createTrace(cr, w.File("a.txt"), Trace.TraceType.MANUAL);
				LinkSupport.createTrace(cr, w.File("b.txt"), Trace.TraceType.MANUAL);
				// The chooser is built on its own and given the project and the two files, instead
				// of being opened from the check-in dialog.
				ProcessItemComponent chooser = new ProcessItemComponent();
				chooser.setAllowLinkItems(true);
				chooser.setProject(view.getProject());
				chooser.setItems(w.Items("a.txt", "b.txt"));
				// Shown in a host form so its controls exist before the radio button switches to
				// linked items.
				using (Form host = new Form())
				{
					host.Controls.Add(chooser);
					host.Show();
					FilesWindow.Named<RadioButton>(chooser, "m_linked").Checked = true;
					// m_itemsTab is read from a private field; the grid on its selected tab holds
					// the listed rows.
					TabControl tabs = (TabControl) FilesWindow.field(chooser, "m_itemsTab");
					LinkedItemGrid grid = FilesWindow.Named<LinkedItemGrid>(tabs.SelectedTab, "table");
					// Two traces to one change request must give exactly one row.
					Assert.Equal(1, ((System.Collections.IList) FilesWindow.Named<DevExpress.XtraGrid.GridControl>(grid, "grid").DataSource).Count);
				}
				w.Done();
			}
		}

		/// <summary>The toolbar's Check In keeps the lock, Check In &amp; Unlock drops it.</summary>
		[Theory]
		[InlineData(true, 1)]
		[InlineData(false, 0)]
		public void QuickCheckInKeepsOrDropsTheLock(bool keep, int lockAfter)
		{
			using (FilesWindow w = new FilesWindow("a.txt"))
			{
				// The file is locked exclusively first, so the check-in either keeps that lock or
				// passes UNLOCKED and drops it; lockAfter is the raw lock id expected afterwards.
				w.Quick(new ItemLockOp(false, EXCLUSIVE), "a.txt");
				w.Write("a.txt", "a2");
				w.Quick(new FileCheckinOp(false, keep ? UNCHANGED : UNLOCKED), "a.txt");
				Assert.Equal(2, w.File("a.txt").getRevisionNumber());
				Assert.Equal(lockAfter, w.File("a.txt").getMyLockType().getID());
				w.Done();
			}
		}

		[Fact]
		public void CheckOutWritesTheRevisionOfTheConfigurationChosenAndTheToolbarOneTheTip()
		{
			using (FilesWindow w = twoRevisions())
			{
				// Deleting the working file makes it MISSING, so the checkout has a file to write.
				System.IO.File.Delete(Path.Combine(w.Dir, "a.txt"));
				Assert.Equal(File.Status.MISSING, w.File("a.txt").getStatus());
				w.Answer(FilesWindow.Ok(f =>
				{
					// Chooses the labelled configuration R1, which twoRevisions put on revision 1.
					FilesWindow.Named<RadioButton>(f, "labeledConfig").Checked = true;
					FilesWindow.Named<ComboBox>(f, "labelCombo").SelectedItem = "R1";
				}));
				FilesWindow.Run(w.Select("a.txt"), typeof(FileCheckoutOp));
				Assert.Equal("a1", w.Read("a.txt"));
				// Revision 1 on disk while the tip is revision 2 gives OUT_OF_DATE.
				Assert.Equal(File.Status.OUT_OF_DATE, w.File("a.txt").getStatus());
				// The toolbar checkout takes no configuration and writes the tip, a2, which makes
				// the file CURRENT.
				w.Quick(new FileCheckoutOp(false, UNCHANGED), "a.txt");
				Assert.Equal("a2", w.Read("a.txt"));
				Assert.Equal(File.Status.CURRENT, w.File("a.txt").getStatus());
				w.Done();
			}
		}

		[Fact]
		public void CheckOutAllWritesEveryFileOfTheFolder()
		{
			using (FilesWindow w = new FilesWindow("a.txt", "b.txt"))
			{
				// Both working files are deleted so the folder checkout has something to write for
				// each.
				System.IO.File.Delete(Path.Combine(w.Dir, "a.txt"));
				System.IO.File.Delete(Path.Combine(w.Dir, "b.txt"));
				// The prompt is answered Yes before the dialog's OK, in the order the job asks.
				w.Answer(FilesWindow.Press(ErrorHandlerOption.YES), FilesWindow.Ok(f => { }));
				// Run on the pane instead of a selection, so the job covers the whole folder.
				FilesWindow.Run(w.Pane(), typeof(FileCheckoutAllOp));
				Assert.Equal("a1", w.Read("a.txt"));
				Assert.Equal("b1", w.Read("b.txt"));
				w.Done();
			}
		}

		/// <summary>Checking out over local edits asks first: Yes overwrites a modified file with
		/// the tip, Cancel leaves a modified or to-be-merged file as it is.</summary>
		[Theory]
		[InlineData(false, true, "a2")]
		[InlineData(false, false, "mine")]
		[InlineData(true, false, "mine")]
		public void CheckOutOverLocalEditsAsksFirst(bool outOfDate, bool yes, string expected)
		{
			using (FilesWindow w = twoRevisions())
			{
				// A history checkout of revision 1 leaves the working file behind the tip, so the
				// local edit below gives MERGE instead of MODIFIED.
				if (outOfDate)
					FilesWindow.Run(w.History("a.txt", 1), typeof(HistoryCheckoutOp));
				w.Write("a.txt", "mine");
				Assert.Equal(outOfDate ? File.Status.MERGE : File.Status.MODIFIED, w.File("a.txt").getStatus());
				// Traced: (false, true) overwrites "mine" with the tip a2, while (false, false)
				// and (true, false) cancel and keep "mine".
				w.Answer(FilesWindow.Press(yes ? ErrorHandlerOption.YES : ErrorHandlerOption.CANCEL));
				// A cancelled checkout opens one more dialog, which takes a plain OK.
				if (!yes)
					w.Answer(FilesWindow.Ok(f => { }));
				w.Quick(new FileCheckoutOp(false, UNCHANGED), "a.txt");
				Assert.Equal(expected, w.Read("a.txt"));
				w.Done();
			}
		}

		[Fact]
		public void HistoryChecksOutARevisionToTheWorkingFolderOrElsewhere()
		{
			using (FilesWindow w = twoRevisions())
			{
				// other sits under the client root, outside the working folder w.Dir.
				string other = Path.Combine(w.Client.Root, "other");
				Directory.CreateDirectory(other);
				w.Answer(FilesWindow.Ok(f =>
				{
					// m_to and m_pathField send the copy to other instead of the working folder.
					FilesWindow.Named<RadioButton>(f, "m_to").Checked = true;
					FilesWindow.Named<Control>(f, "m_pathField").Text = other;
				}));
				FilesWindow.Run(w.History("a.txt", 1), typeof(HistoryCheckoutToOp));
				// Trim drops surrounding whitespace in the written copy before the compare.
				Assert.Equal("a1", System.IO.File.ReadAllText(Path.Combine(other, "a.txt")).Trim());
				// The working file still holds the tip, so the copy elsewhere left it alone.
				Assert.Equal("a2", w.Read("a.txt"));
				// Checking out to the working folder replaces the file with revision 1, which is
				// behind the tip.
				FilesWindow.Run(w.History("a.txt", 1), typeof(HistoryCheckoutOp));
				Assert.Equal("a1", w.Read("a.txt"));
				Assert.Equal(File.Status.OUT_OF_DATE, w.File("a.txt").getStatus());
				w.Done();
			}
		}

		/// <summary>The History tab open on a file follows its Add and its Check In.</summary>
		[Fact]
		public void HistoryTabFollowsAddAndCheckIn()
		{
			using (FilesWindow w = new FilesWindow())
			{
				w.Write("a.txt", "a1");
				// The file must be selected before the History tab is fetched, so the tab shows
				// this file.
				w.Select("a.txt");
				// The component is fetched once; the counts 1 and then 2 below show that it
				// refreshes itself after each job.
				HistoryComponent history = (HistoryComponent) w.DetailsTab("History", "historyComponent");
				w.Answer(FilesWindow.Ok(f => { }));
				// Runs on the selected type viewer, which holds the selection made above.
				FilesWindow.Run(w.Window.getSelectedTypeViewer(), typeof(FileAddOp));
				// The null-conditional keeps an empty history from throwing; the assertion then
				// fails on null instead.
				Assert.Equal(1, history.getItemHistory()?.size());
				w.Write("a.txt", "a2");
				w.Answer(FilesWindow.Ok(f => { }));
				FilesWindow.Run(w.Window.getSelectedTypeViewer(), typeof(FileCheckinOp));
				Assert.Equal(2, history.getItemHistory()?.size());
				w.Done();
			}
		}

		[Fact]
		public void IgnoreMarksTheFileIgnoredUntilToggledAgain()
		{
			// The ignore list is kept beside the server list of the client's first start.
			typeof(XMLIgnoreListManager).GetField("singleton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			using (FilesWindow w = new FilesWindow("a.txt"))
			{
				// The status is brought up to date before the first toggle.
				FilesWindow.Run(w.Select("a.txt"), typeof(FileUpdateStatusOp));
				FilesWindow.Run(w.Select("a.txt"), typeof(FileToggleIgnoreOp));
				File a = w.File("a.txt");
				// An ignored file reports -5 here; the second toggle must bring back CURRENT's
				// code.
				Assert.Equal(-5, SDKDisplayNames.getNewStatusIntegerValue(a, a.getStatus()));
				FilesWindow.Run(w.Select("a.txt"), typeof(FileToggleIgnoreOp));
				Assert.Equal(File.Status.CURRENT.getCode(), SDKDisplayNames.getNewStatusIntegerValue(a, a.getStatus()));
				w.Done();
			}
		}

		[Fact]
		public void EditOffersToCheckOutAMissingFileThenOpensItInTheEditor()
		{
			using (FilesWindow w = new FilesWindow("a.txt"))
			{
				string log = w.Tool("Editor");
				System.IO.File.Delete(Path.Combine(w.Dir, "a.txt"));
				// Yes accepts the offer to check out the missing file first.
				w.Answer(FilesWindow.Press(ErrorHandlerOption.YES));
				FilesWindow.Run(w.Select("a.txt"), typeof(FileEditOp));
				// The editor got a1 and the file is CURRENT, so the checkout ran before the editor
				// opened.
				Assert.Equal(new string[] { "a1" }, FilesWindow.ToolLog(log));
				Assert.Equal(File.Status.CURRENT, w.File("a.txt").getStatus());
				w.Done();
			}
		}

		[Fact]
		public void CompareContentsGivesTheToolTheTipAndTheWorkingFileOrTwoRevisionsOldestFirst()
		{
			using (FilesWindow w = twoRevisions())
			{
				string log = w.Tool("Compare");
				w.Write("a.txt", "mine");
				// With the working file changed, the tool gets the tip first and then the working
				// copy.
				FilesWindow.Run(w.Select("a.txt"), typeof(FileDiffOp));
				Assert.Equal(new string[] { "a2", "mine" }, FilesWindow.ToolLog(log));
				// The revisions are selected as 2 then 1, yet the tool gets a1 before a2, so the
				// older one goes first whatever the selection order.
				FilesWindow.Run(w.History("a.txt", 2, 1), typeof(HistoryDiffOp));
				Assert.Equal(new string[] { "a1", "a2" }, FilesWindow.ToolLog(log));
				w.Done();
			}
		}

		[Fact]
		public void LinkedFileDiffComparesTheLinkedRevisionWithTheOneBefore()
		{
			using (FilesWindow w = twoRevisions())
			{
				w.Write("b.txt", "b1");
				w.Quick(new FileAddOp(false), "b.txt");
				// Traces b.txt to a.txt, whose tip is revision 2.
				LinkSupport.createTrace(w.File("b.txt"), w.File("a.txt"), Trace.TraceType.MANUAL);
				string log = w.Tool("Compare");
				w.Select("b.txt");
				// m_linkTable is a private field of the Link tab's component; its first row is the
				// trace just made.
				Table links = (Table) FilesWindow.field(w.DetailsTab("Link", "linkComponent"), "m_linkTable");
				links.selectRow(0);
				FilesWindow.Run(links, typeof(LinkFileDiffOp));
				// Linked revision 2 is compared with revision 1, older first.
				Assert.Equal(new string[] { "a1", "a2" }, FilesWindow.ToolLog(log));
				w.Done();
			}
		}

		[Fact]
		public void ViewRevisionContentOpensACopyOfThatRevisionInTheEditor()
		{
			using (FilesWindow w = twoRevisions())
			{
				string log = w.Tool("Editor");
				FilesWindow.Run(w.History("a.txt", 1), typeof(HistoryViewContentOp));
				Assert.Equal(new string[] { "a1" }, FilesWindow.ToolLog(log));
				// Only a copy of revision 1 is opened, so the working file keeps the tip.
				Assert.Equal("a2", w.Read("a.txt"));
				w.Done();
			}
		}

		/// <summary>Select Process Item on the first revision, added under none, tells the user so
		/// instead of selecting the next revision's.</summary>
		[Fact]
		public void FirstRevisionAddedUnderNoProcessItemHasNoneToSelect()
		{
			using (FilesWindow w = new FilesWindow("a.txt"))
			{
				View view = w.Window.getView();
				Item.Type crs = (Item.Type) view.getServer().getTypes().find("ChangeRequest");
				Item cr = crs.createItem(view.getRootFolder());
				cr.setValue(crs.getProperties().find("Synopsis"), "fix it");
				cr.update();
				w.Write("a.txt", "a2");
				// Revision 2 is checked in through the API with the change request as its process
				// item, so only the second revision has one.
				CheckinOptions options = new CheckinOptions(view);
				options.setProcessItem(cr);
				CheckinManager manager = view.createCheckinManager();
				manager.setOptions(options);
				manager.checkin(w.File("a.txt"));
				manager.commit();
				// The message that revision 1 has none is dismissed with OK.
				w.Answer(FilesWindow.Press(ErrorHandlerOption.OK));
				FilesWindow.Run(w.History("a.txt", 1), typeof(HistoryProcessItemRevisionOp));
				// The window stays on the File type, so no change request was selected.
				Assert.Equal("File", w.Window.getSelectedType().getName());
				w.Done();
			}
		}

		/// <summary>A disabled requirement picked with Select in the check-in dialog leaves the
		/// box that would mark it done off.</summary>
		[Fact]
		public void DisabledRequirementPickedInCheckInCannotBeMarkedDone()
		{
			using (FilesWindow w = new FilesWindow("a.txt"))
			{
				View view = w.Window.getView();
				Item.Type reqs = (Item.Type) view.getServer().getTypes().find("Requirement");
				Item req = reqs.createItem(view.getRootFolder());
				req.setValue(reqs.getProperties().find("Name"), "old");
				req.setIntegerValue(reqs.getProperties().find("Disabled"), 1);
				req.update();
				w.Write("a.txt", "a2");
				// Starts true, so the assertion below passes only if the read inside the dialog
				// ran and found the box disabled.
				bool finish = true;
				// Select is pressed after this answer returns, so the chooser it opens is answered too.
				w.Answer(f =>
					{
						FilesWindow.Named<CheckBox>(f, "chkLinkAndPin").Checked = true;
						f.BeginInvoke((MethodInvoker) delegate
						{
							FilesWindow.Named<Button>(f, "selectProcessBtn").PerformClick();
							// Read after the chooser has closed and before the check-in dialog is
							// accepted.
							finish = FilesWindow.Named<CheckBox>(f, "chkFinish").Enabled;
							((Button) f.AcceptButton).PerformClick();
						});
					},
					FilesWindow.Ok(f =>
					{
						TabControl tabs = FilesWindow.Named<TabControl>(f, "m_itemsTab");
						// Selects the tab whose text is the requirement type's display name, so
						// the grid below is the requirements grid.
						foreach (TabPage page in tabs.TabPages)
							if (page.Text == reqs.getDisplayName())
								tabs.SelectedTab = page;
						// The m_permitted list is used, and the disabled requirement is selected
						// in that tab's grid.
						FilesWindow.Named<RadioButton>(f, "m_permitted").Checked = true;
						FilesWindow.Named<LinkedItemGrid>(tabs.SelectedTab, "table").setSelectedItems(new ViewMemberList(new ViewMember[] { req }));
					}));
				FilesWindow.Run(w.Select("a.txt"), typeof(FileCheckinOp));
				// After the check-in, the view's process item is the requirement named "old".
				Assert.Equal("old", com.elrevia.tormelin.gui.model.ProcessItem.getProcessItem(view).getValue(reqs.getProperties().find("Name")));
				Assert.False(finish);
				w.Done();
			}
		}

		/// <summary>Rollback is offered for a revision between the first and the tip while the
		/// working file is current.</summary>
		[Theory]
		[InlineData(1, false, false)]
		[InlineData(2, false, true)]
		[InlineData(3, false, false)]
		[InlineData(2, true, false)]
		public void RollbackIsOfferedForAMiddleRevisionOfACurrentFile(int revision, bool modified, bool offered)
		{
			using (FilesWindow w = twoRevisions())
			{
				// Revision 3 is checked in, so 1 is the first, 2 the middle and 3 the tip.
				w.Write("a.txt", "a3");
				w.Quick(new FileCheckinOp(false, UNCHANGED), "a.txt");
				if (modified)
					w.Write("a.txt", "mine");
				// Only (2, false) is offered: 1 and 3 are the ends, and in (2, true) the working
				// file is modified.
				Assert.Equal(offered, FilesWindow.Enabled(w.History("a.txt", revision), typeof(HistoryRollbackRevisionOp)));
				w.Done();
			}
		}

		[Fact]
		public void LockSetsTheChosenLockOnEverySelectedItemAndUnlockClearsIt()
		{
			using (FilesWindow w = new FilesWindow("a.txt", "b.txt"))
			{
				// The dialog's non-exclusive choice must reach both selected files.
				w.Answer(FilesWindow.Ok(f => FilesWindow.Named<RadioButton>(f, "nonexclusive").Checked = true));
				FilesWindow.Run(w.Select("a.txt", "b.txt"), typeof(ItemLockOp));
				Assert.Equal(NON_EXCLUSIVE, w.File("a.txt").getMyLockType().getID());
				Assert.Equal(NON_EXCLUSIVE, w.File("b.txt").getMyLockType().getID());
				// The toolbar unlock takes UNLOCKED directly, with no dialog.
				w.Quick(new ItemLockOp(false, UNLOCKED), "a.txt", "b.txt");
				Assert.Equal(UNLOCKED, w.File("a.txt").getMyLockType().getID());
				Assert.Equal(UNLOCKED, w.File("b.txt").getMyLockType().getID());
				w.Answer(FilesWindow.Ok(f => { }));
				// Run on the folder tree, the job locks the current folder, whose locker is then
				// read back.
				FilesWindow.Run(w.Window.getFolderTree(), typeof(ItemLockOp));
				Assert.Equal("Administrator", w.Window.getCurrentFolder().getLocker().getName());
				w.Done();
			}
		}
	}
}
