using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using Xunit;
using File = com.tormelin.File;

namespace tests.items
{
	/// <summary>The rules the item jobs rest on: the properties dialog's buttons (Apply, Cancel,
	/// Next and the items it reports edited, history read-only), the task rules and planned time
	/// checked on save, the work hours check, a cancelled new item, the delete prompt's "Yes to
	/// all" grouping by item status, and deleting a folder.</summary>
	[Collection("tormelin-server-home")]
	public class ItemRulesTests
	{
		[Fact]
		public void ApplySavesAndCancelDropsOnlyTheLaterChanges()
		{
			using (Items s = new Items())
			{
				Item cr = s.New("ChangeRequest", "Synopsis", "stored");
				s.Answer(form =>
				{
					Items.Find(form, "synopsisTextBox").Text = "applied";
					((Button) Items.Find(form, "m_apply")).PerformClick();
					Items.Find(form, "synopsisTextBox").Text = "dropped";
					((Button) Items.Find(form, "cancelBtn")).PerformClick();
					return true;
				});
				s.Run(new ItemEditOp(), s.Select("ChangeRequest", cr));
				Assert.Equal("applied", Items.Value(s.Fresh(cr), "Synopsis"));
				Assert.Empty(s.Unanswered);
			}
		}

		/// <summary>With several items selected the dialog pages through them; Next saves the
		/// item it leaves.</summary>
		[Fact]
		public void NextSavesTheItemAndShowsTheNextSelected()
		{
			using (Items s = new Items())
			{
				Item a = s.New("ChangeRequest", "Synopsis", "a");
				Item b = s.New("ChangeRequest", "Synopsis", "b");
				string shown = null;
				s.Answer(form =>
				{
					Items.Find(form, "synopsisTextBox").Text = "a2";
					((Button) Items.Find(form, "m_next")).PerformClick();
					shown = Items.Find(form, "synopsisTextBox").Text;
					Items.Find(form, "synopsisTextBox").Text = "b2";
					((Button) Items.Find(form, "okBtn")).PerformClick();
					return true;
				});
				s.Run(new ItemEditOp(), s.Select("ChangeRequest", a, b));
				Assert.Equal("b", shown);
				Assert.Equal("a2", Items.Value(s.Fresh(a), "Synopsis"));
				Assert.Equal("b2", Items.Value(s.Fresh(b), "Synopsis"));
			}
		}

		/// <summary>Unread topics paged to in the dialog are marked read and reported edited even
		/// with nothing typed; a read topic only looked at is reported skipped.</summary>
		[Fact]
		public void PagedToUnreadItemsAreReportedEditedAndAReadOneSkipped()
		{
			using (Items s = new Items())
			using (OperationWatcher watcher = new OperationWatcher())
			{
				Item read = s.New("Topic", "Title", "read");
				Item a = s.New("Topic", "Title", "a"), b = s.New("Topic", "Title", "b");
				s.Run(new ChangeListViewOp(), s.Select("Topic"));
				s.Run(new ItemMarkUnReadOp(), s.Select("Topic", a, b));
				s.Answer(form =>
				{
					((Button) Items.Find(form, "m_next")).PerformClick();
					((Button) Items.Find(form, "m_next")).PerformClick();
					((Button) Items.Find(form, "okBtn")).PerformClick();
					return true;
				});
				s.Run(new ItemEditOp(), s.Select("Topic", read, a, b));
				Assert.False(s.Fresh(a).isUnread() || s.Fresh(b).isUnread());
				Assert.Contains("Ended sub: tormelin.item.editprops [success: 2, failed: 0, skipped: 1]", Items.Find(watcher, "textBox1").Text);
			}
		}

		/// <summary>History ▸ Properties shows the revisions read-only, oldest first from the
		/// selected one.</summary>
		[Fact]
		public void HistoryRevisionsOpenReadOnlyInTimeOrder()
		{
			using (Items s = new Items())
			{
				Item cr = s.New("ChangeRequest", "Synopsis", "one");
				foreach (string text in new string[] { "two", "three" })
				{
					Item next = s.Fresh(cr);
					next.setValue(next.getType().getProperties().find("Synopsis"), text);
					next.update();
				}
				s.Select("ChangeRequest", cr);
				s.Window.setSelectedDetailsPane("History");
				HistoryComponent history = tests.client.ClientSession.Find<HistoryComponent>(s.Window);
				history.setSelectedItems(new ViewMemberList(history.getAllItems().getAt(1)));
				string shown = null, next2 = null;
				bool ok = true;
				s.Answer(form =>
				{
					shown = Items.Find(form, "synopsisTextBox").Text;
					ok = Items.Find(form, "okBtn").Enabled;
					((Button) Items.Find(form, "m_next")).PerformClick();
					next2 = Items.Find(form, "synopsisTextBox").Text;
					((Button) Items.Find(form, "cancelBtn")).PerformClick();
					return true;
				});
				s.Run(new HistoryItemEditOp(), history);
				Assert.Equal("two", shown);
				Assert.Equal("three", next2);
				Assert.False(ok);
			}
		}

		/// <summary>Percent complete outside 0..100 and a negative duration are refused with a
		/// message when the task is saved, and the dialog stays open.</summary>
		[Theory]
		[InlineData("completeTextBox", "101")]
		[InlineData("durationTextBox", "-1")]
		public void TaskValuesOutsideTheTaskRulesAreNotSaved(string field, string value)
		{
			using (Items s = new Items())
			{
				Item task = s.New("Task", "StTaskName", "kept");
				bool open = false;
				s.Answer(form =>
				{
					Items.Find(form, "nameTextBox").Text = "changed";
					Items.Find(form, field).Text = value;
					((Button) Items.Find(form, "okBtn")).PerformClick();
					open = form.Visible;
					((Button) Items.Find(form, "cancelBtn")).PerformClick();
					return true;
				}, form => false);
				s.Run(new ItemEditOp(), s.Select("Task", task));
				Assert.True(open);
				Assert.Equal(new string[] { "MessageComponent" }, s.Unanswered.ToArray());
				Assert.Equal("kept", Items.Value(s.Fresh(task), "StTaskName"));
			}
		}

		/// <summary>A planned start picked after the planned finish is refused on save, and the
		/// planned work typed with it is not put on the task either.</summary>
		[Fact]
		public void PlannedStartAfterTheFinishLeavesTheTaskAsItWas()
		{
			using (Items s = new Items())
			{
				ItemsPane pane = s.Select("Task", s.New("Task", "StTaskName", "planned"));
				Task shown = (Task) pane.getSelectedItems().getAt(0);
				string hours = "not looked at";
				s.Answer(form =>
				{
					PlanWork(form, "5");
					((Button) Items.Find(form, "m_planStartButton")).PerformClick();
					((Button) Items.Find(form, "okBtn")).PerformClick();
					hours = Items.Value(shown, "StTaskEstimatedHours") as string;
					((Button) Items.Find(form, "cancelBtn")).PerformClick();
					return true;
				}, f =>
				{
					((MonthCalendar) Items.Find(f, "m_planStartChooser")).SetDate(new System.DateTime(2031, 1, 10));
					return Items.Press("okBtn")(f);
				}, form => false);
				s.Run(new ItemEditOp(), pane);
				Assert.Equal(new string[] { "MessageComponent" }, s.Unanswered.ToArray());
				Assert.Null(hours);
			}
		}

		/// <summary>Bulk Update of tasks: planned work written by Apply is not written again by OK
		/// over a later change to the task.</summary>
		[Fact]
		public void AppliedPlannedWorkIsNotWrittenAgainOverALaterChange()
		{
			using (Items s = new Items())
			{
				Item a = s.New("Task", "StTaskName", "a"), b = s.New("Task", "StTaskName", "b");
				double applied = 0;
				s.Run(new ChangeListViewOp(), s.Select("Task"));
				s.Answer(form =>
				{
					PlanWork(form, "5");
					((Button) Items.Find(form, "m_apply")).PerformClick();
					Task later = (Task) s.Fresh(a);
					applied = later.getDoubleValue(later.getType().getProperties().find("StTaskEstimatedHours"));
					later.setValue(later.getType().getProperties().find("StTaskEstimatedHours"), 7.0);
					later.update();
					((Button) Items.Find(form, "okBtn")).PerformClick();
					return true;
				});
				s.Run(new ItemBulkEditOp(), s.Select("Task", a, b));
				Assert.Empty(s.Unanswered);
				Assert.Equal(5, applied);
				Assert.Equal(7, s.Fresh(a).getDoubleValue(s.Type("Task").getProperties().find("StTaskEstimatedHours")));
			}
		}

		/// <summary>Types the planned work on the task editor's time tab and leaves the box.</summary>
		private static void PlanWork(Form editor, string hours)
		{
			Control work = Items.Find(editor, "m_planWork");
			Control page = work;
			while (!(page is TabPage))
				page = page.Parent;
			((TabControl) page.Parent).SelectedTab = (TabPage) page;
			work.Text = hours;
			typeof(Control).GetMethod("OnLostFocus", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(work, new object[] { System.EventArgs.Empty });
		}

		/// <summary>Work and remaining hours must be numbers of zero or more: anything else is
		/// refused with a warning, and the task is not started.</summary>
		[Theory]
		[InlineData("m_workField", "some")]
		[InlineData("m_remainingField", "-1")]
		public void WorkHoursThatAreNoHoursAreRefused(string field, string value)
		{
			using (Items s = new Items())
			{
				Item task = s.New("Task", "StTaskName", "worked on");
				s.Answer(form =>
				{
					Items.Find(form, field).Text = value;
					((Button) Items.Find(form, "okBtn")).PerformClick();
					((Button) Items.Find(form, "cancelBtn")).PerformClick();
					return true;
				}, form => false);
				s.Run(new TaskAddWorkOp(), s.Select("Task", task));
				Assert.Equal(new string[] { "MessageComponent" }, s.Unanswered.ToArray());
				Assert.Equal(Task.Status.PENDING.getID(), ((Task) s.Fresh(task)).getStatus().getID());
			}
		}

		/// <summary>A new item cancelled in its editor is not made, and the operation's listeners
		/// hear of it as failed.</summary>
		[Fact]
		public void CancelledNewItemIsNotCreated()
		{
			using (Items s = new Items())
			using (OperationWatcher watcher = new OperationWatcher())
			{
				ItemsPane pane = s.Select("ChangeRequest");
				s.Answer(Items.Press("cancelBtn", "synopsisTextBox", "never"));
				s.Run(new ItemNewOp(), pane);
				pane.refresh(false, false);
				Assert.Equal(0, pane.getAllItems().size());
				Assert.Contains("Ended sub: tormelin.item.new [success: 0, failed: 1, skipped: 0]", Items.Find(watcher, "textBox1").Text);
			}
		}

		/// <summary>"Yes to all" answers for the later files of the same type and status only; a
		/// file of another status is asked about again.</summary>
		[Fact]
		public void YesToAllAnswersOnlyForFilesOfTheSameStatus()
		{
			using (Items s = new Items())
			{
				File modified = s.AddFile("a.txt"), current = s.AddFile("b.txt"), modified2 = s.AddFile("c.txt");
				System.IO.File.WriteAllText(modified.getFullName(), "changed");
				System.IO.File.WriteAllText(modified2.getFullName(), "changed too");
				s.Answer(Items.Press("b1"), Items.Press("b0"));
				s.Run(new ItemDeleteOp(), s.Select("File", modified, current, modified2));
				Assert.Null(s.Fresh(current));
				Assert.Null(s.Fresh(modified2));
				Assert.Equal(0, s.Pending);
				Assert.Empty(s.Unanswered);
			}
		}

		/// <summary>Folder ▸ Delete on a folder takes the items in it along, and with "delete
		/// working files" its working folder.</summary>
		[Fact]
		public void DeletedFolderTakesItsItemsAndWorkingFolder()
		{
			using (Items s = new Items())
			{
				Folder sub = (Folder) s.New("Folder", "Name", "sub");
				System.IO.Directory.CreateDirectory(sub.getPath());
				System.IO.File.WriteAllText(System.IO.Path.Combine(sub.getPath(), "in.txt"), "x");
				File file = (File) s.Type("File").createItem(sub);
				file.setName("in.txt");
				CheckinManager manager = s.View.createCheckinManager();
				manager.checkin(file);
				manager.commit();
				FolderTree tree = s.Window.getFolderTree();
				tree.refreshFolderHierarchy();
				tree.setSelectedFolder(sub);
				s.Answer(Items.Press("b0", "deleteWorkingFile", "1"));
				s.Run(new ItemDeleteOp(), tree);
				Assert.Null(s.Fresh(sub));
				Assert.Null(s.Fresh(file));
				Assert.False(System.IO.Directory.Exists(sub.getPath()));
				Assert.Empty(s.Unanswered);
			}
		}
	}
}
