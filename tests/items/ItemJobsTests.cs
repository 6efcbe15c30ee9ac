/*
 * Runs each item job as a user would start it, through an Items helper. The helper creates items
 * of a type, selects them in that type's pane and queues answers for the dialogs the job opens. It
 * then runs the operation and reads the items back fresh from the server. Answers are queued
 * before Run and taken in the order the dialogs appear, and Unanswered holds any left over, so
 * asserting it empty shows that each expected dialog opened. Fresh gives null for a deleted item.
 * The private Drop helper stands in for a mouse drop on the folder tree.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using Xunit;
using File = com.tormelin.File;
using ProcessItem = com.elrevia.tormelin.gui.model.ProcessItem;

namespace tests.items
{
	/// <summary>The item jobs as the item list's menu, toolbar and keys start them: the
	/// Operation on the list (ItemsPane) with its selection, its dialogs answered as a user
	/// would, and the result read back from the server.</summary>
	[Collection("tormelin-server-home")]
	public class ItemJobsTests
	{
		/// <summary>
		/// Each row names the type, the property read back and the editor control the answer types
		/// into.
		/// </summary>
		[Theory]
		[InlineData("ChangeRequest", "Synopsis", "synopsisTextBox")]
		[InlineData("Requirement", "Name", "nameTextBox")]
		[InlineData("Task", "StTaskName", "nameTextBox")]
		[InlineData("Topic", "Title", "titleTextBox")]
		[InlineData("Folder", "Description", "m_description")]
		[InlineData("File", "Description", "descTextBox")]
		public void PropertiesEditsTheItemInItsTypesEditor(string type, string property, string field)
		{
			using (Items s = new Items())
			{
				// Files come from AddFile; a folder takes "before" in Name, while Description is
				// the property the editor changes.
				ViewMember item = type == "File" ? s.AddFile("a.txt") : s.New(type, type == "Folder" ? "Name" : property, "before");
				// Press types "after" into the named field and then presses okBtn.
				s.Answer(Items.Press("okBtn", field, "after"));
				s.Run(new ItemEditOp(), s.Select(type, item));
				Assert.Empty(s.Unanswered);
				Assert.Equal("after", Items.Value(s.Fresh(item), property));
			}
		}

		/// <summary>Typing in the change request editor's status box picks statuses by their
		/// letters while the choices narrow to those allowed next: "do" picks Documented (the list
		/// becomes Open, Documented, Verified Documented), a later "d" keeps it.</summary>
		[Fact]
		public void StatusTypedInTheEditorPicksAmongTheNarrowedChoices()
		{
			using (Items s = new Items())
			{
				Item cr = s.New("ChangeRequest", "Synopsis", "a");
				s.Answer(form =>
				{
					ComboBox status = (ComboBox) Items.Find(form, "statusComboBox");
					// OnKeyPress is protected on Control, so reflection raises the key presses
					// directly.
					System.Reflection.MethodInfo key = typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
					key.Invoke(status, new object[] { new KeyPressEventArgs('d') });
					key.Invoke(status, new object[] { new KeyPressEventArgs('o') });
					// After "do", the choices have narrowed to three.
					Assert.Equal(3, status.Items.Count);
					// The pause keeps the last d apart from "do"; the final assertion shows that
					// Documented stays picked.
					System.Threading.Thread.Sleep(400);
					key.Invoke(status, new object[] { new KeyPressEventArgs('d') });
					((Button) Items.Find(form, "okBtn")).PerformClick();
					return true;
				});
				s.Run(new ItemEditOp(), s.Select("ChangeRequest", cr));
				Assert.Empty(s.Unanswered);
				Assert.Equal(ChangeRequest.Status.DOCUMENTED.getID(), s.Fresh(cr).getIntegerValue(s.Type("ChangeRequest").getProperties().find("Status")));
			}
		}

		/// <summary>The active process item set to Fixed in its editor stops being the view's
		/// process item.</summary>
		[Fact]
		public void FixedInTheEditorClearsTheActiveProcessItem()
		{
			using (Items s = new Items())
			{
				Item cr = s.New("ChangeRequest", "Synopsis", "a");
				// ProcessItemSet first makes the change request the view's active process item.
				s.Run(new ProcessItemSet(s.View), s.Select("ChangeRequest", cr));
				Assert.NotNull(ProcessItem.getProcessItem(s.View));
				s.Answer(form =>
				{
					ComboBox status = (ComboBox) Items.Find(form, "statusComboBox");
					// Picks Fixed by its display name among the status choices.
					status.SelectedIndex = status.Items.IndexOf(ChangeRequest.Status.FIXED.getDisplayName());
					((Button) Items.Find(form, "okBtn")).PerformClick();
					return true;
				});
				s.Run(new ItemEditOp(), s.Select("ChangeRequest", cr));
				Assert.Empty(s.Unanswered);
				Assert.Equal(ChangeRequest.Status.FIXED.getID(), s.Fresh(cr).getIntegerValue(s.Type("ChangeRequest").getProperties().find("Status")));
				Assert.Null(ProcessItem.getProcessItem(s.View));
			}
		}

		[Fact]
		public void NewAndNewSubTaskCreateATaskAndItsChild()
		{
			using (Items s = new Items())
			{
				// Selecting only a type gives the Task pane with nothing chosen.
				ItemsPane pane = s.Select("Task");
				s.Answer(Items.Press("okBtn", "nameTextBox", "parent"));
				s.Run(new ItemNewOp(), pane);
				// The new op leaves the created task selected, so the sub-task op below takes it
				// as the parent.
				Task parent = (Task) pane.getSelectedItems().getAt(0);
				Assert.Equal("parent", Items.Value(s.Fresh(parent), "StTaskName"));

				s.Answer(Items.Press("okBtn", "nameTextBox", "child"));
				s.Run(new ItemNewChildOp(), pane);
				Task child = (Task) pane.getSelectedItems().getAt(0);
				Assert.Equal("child", Items.Value(s.Fresh(child), "StTaskName"));
				Assert.Equal(parent.getID(), ((Task) s.Fresh(child)).getParentID());
				Assert.Empty(s.Unanswered);
			}
		}

		[Fact]
		public void AddWorkRecordsTheWorkAndStartsThePendingTask()
		{
			using (Items s = new Items())
			{
				Item task = s.New("Task", "StTaskName", "worked on");
				// Fills in 2.5 hours and a comment, then presses okBtn.
				s.Answer(Items.Press("okBtn", "m_workField", "2.5", "m_comment", "done some"));
				s.Run(new TaskAddWorkOp(), s.Select("Task", task));
				Task stored = (Task) s.Fresh(task);
				WorkRecord record = Assert.Single(stored.getWorkRecords());
				Assert.Equal(2.5, record.getTimeWorked().toHours());
				Assert.Equal("done some", Items.Value(record, "StWorkComment"));
				// Recording work moves the task's status to IN_PROGRESS.
				Assert.Equal(Task.Status.IN_PROGRESS.getID(), stored.getStatus().getID());
			}
		}

		/// <summary>A day picked in the work record's calendar and then cancelled is not the day
		/// the work is recorded on.</summary>
		[Fact]
		public void AddWorkKeepsTheDayWhenAnotherDayIsPickedAndCancelled()
		{
			using (Items s = new Items())
			{
				Item task = s.New("Task", "StTaskName", "worked on");
				// PerformClick opens the calendar dialog before this answer goes on, so the second
				// answer runs inside that dialog; only after it closes does the first answer fill
				// in the work and press OK.
				s.Answer(f =>
				{
					((Button) Items.Find(f, "m_dateButton")).PerformClick();
					return Items.Press("okBtn", "m_workField", "1")(f);
				}, f =>
				{
					((MonthCalendar) Items.Find(f, "m_dateChooser")).SetDate(new System.DateTime(2001, 1, 10));
					return Items.Press("cancelBtn")(f);
				});
				s.Run(new TaskAddWorkOp(), s.Select("Task", task));
				WorkRecord record = Assert.Single(((Task) s.Fresh(task)).getWorkRecords());
				// Converted through OLE automation time to a DateTime whose year is checked.
				Assert.NotEqual(2001, System.DateTime.FromOADate(record.getDateWorkedOn().toDateTime().toOATime()).Year);
				Assert.Empty(s.Unanswered);
			}
		}

		/// <summary>"Yes to all" with "delete working files" ticked on the first file's prompt
		/// answers for the second file too.</summary>
		[Fact]
		public void DeleteRemovesTheFilesAndTheirWorkingFiles()
		{
			using (Items s = new Items())
			{
				File a = s.AddFile("a.txt"), b = s.AddFile("b.txt");
				// The paths are taken before the delete, since the items are gone afterwards.
				string pathA = a.getFullName(), pathB = b.getFullName();
				// Only one answer is queued: b1 with deleteWorkingFile set to "1" must serve both
				// files.
				s.Answer(Items.Press("b1", "deleteWorkingFile", "1"));
				s.Run(new ItemDeleteOp(), s.Select("File", a, b));
				Assert.Null(s.Fresh(a));
				Assert.Null(s.Fresh(b));
				Assert.False(System.IO.File.Exists(pathA) || System.IO.File.Exists(pathB));
				Assert.Empty(s.Unanswered);
			}
		}

		/// <summary>Items dragged from the list onto a folder of the folder tree: moved, or
		/// shared with Ctrl held.</summary>
		[Fact]
		public void DropOnAFolderMovesOrWithCtrlSharesTheItems()
		{
			using (Items s = new Items())
			{
				// sub is created under the root, so it is the first child node that Drop picks.
				Folder sub = (Folder) s.New("Folder", "Name", "sub");
				File file = s.AddFile("moved.txt");
				Item cr = s.New("ChangeRequest", "Synopsis", "shared");
				string oldPath = file.getFullName();
				// One b0 answer for each drop.
				s.Answer(Items.Press("b0"), Items.Press("b0"));
				Drop(s, s.Select("File", file), "sub", false);
				Drop(s, s.Select("ChangeRequest", cr), "sub", true);

				Assert.Equal(sub.getID(), s.Fresh(file).getParentFolder().getID());
				Assert.False(System.IO.File.Exists(oldPath));
				Assert.True(System.IO.File.Exists(((File) s.Fresh(file)).getFullName()));
				// Sharing leaves the change request in the root, while the sub folder gains one
				// share of it.
				Assert.Equal(s.View.getRootFolder().getID(), s.Fresh(cr).getParentFolder().getID());
				TypedResource share = (TypedResource) Assert.Single(((Folder) s.Fresh(sub)).getItems(s.Type("ChangeRequest")).toArray());
				Assert.Equal("shared", Items.Value(share, "Synopsis"));
			}
		}

		private static void Drop(Items s, ItemsPane pane, string folder, bool ctrl)
		{
			FolderTree tree = s.Window.getFolderTree();
			// Refresh and ExpandAll make the new folder's node exist before it is looked up.
			tree.refreshFolderHierarchy();
			tree.ExpandAll();
			// The first child of the first root node; the next assertion checks that it is the
			// folder asked for.
			TreeNode node = tree.Nodes[0].Nodes[0];
			Assert.Equal(folder, node.Text);
			// A point just inside the node's bounds, converted to screen coordinates, which
			// DragEventArgs carries.
			Point at = tree.PointToScreen(new Point(node.Bounds.X + 2, node.Bounds.Y + 2));
			DataObject data = new TransferableDataObject(DragAndDropSupport.getDragItems(pane.getSelectedItems(), null));
			// Key state 8 is the Ctrl flag; both effects are allowed, with Copy asked for under
			// Ctrl and Move otherwise.
			DragEventArgs e = new DragEventArgs(data, ctrl ? 8 : 0, at.X, at.Y, DragDropEffects.Copy | DragDropEffects.Move, ctrl ? DragDropEffects.Copy : DragDropEffects.Move);
			// Calls the tree's drop handler directly instead of performing a real mouse drag.
			tree.drag_Drop(tree, e);
			// None would mean the tree refused the drop.
			Assert.NotEqual(DragDropEffects.None, e.Effect);
		}

		[Fact]
		public void ComparePropertiesShowsBothItemsWithTheDifferenceInBold()
		{
			using (Items s = new Items())
			{
				Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", "true");
				Item left = s.New("ChangeRequest", "Synopsis", "left one");
				Item right = s.New("ChangeRequest", "Synopsis", "right one");
				// Taken one second back, so a page written within this second still counts as new.
				DateTime start = DateTime.Now.AddSeconds(-1);
				s.Run(new ItemComparePropsOp(), s.Select("ChangeRequest", left, right));
				string page = null;
				// The page is found in the temp folder by name pattern and write time, then
				// deleted after reading; if several match, the last one read wins.
				foreach (string f in System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), "st-propCompare*.html"))
					if (System.IO.File.GetLastWriteTime(f) >= start)
					{
						page = System.IO.File.ReadAllText(f);
						System.IO.File.Delete(f);
					}
				// The differing synopses are bold in both columns, while the shared type Defect,
				// checked next, stays plain.
				Assert.Contains("<b>left one</b></td><td valign=top align=left><b>right one</b>", page);
				Assert.Contains("<td valign=top align=left>Defect</td><td valign=top align=left>Defect</td>", page);
			}
		}

		[Fact]
		public void MarkUnreadReadAndThreadReadChangeTheReadStatus()
		{
			using (Items s = new Items())
			{
				Item a = s.New("Topic", "Title", "a");
				// reply is a child of a, which makes a two-item thread.
				Item reply = SDKTypeUtils.createNewChildItem(a);
				reply.setValue(reply.getType().getProperties().find("Title"), "reply");
				reply.update();
				Item other = s.New("Topic", "Title", "other");

				// With false, the thread op marks a and its reply unread, while other, outside the
				// thread, stays read.
				s.Run(new ItemMarkThreadReadOp(false), s.Select("Topic", a));
				Assert.True(s.Fresh(a).isUnread() && s.Fresh(reply).isUnread());
				Assert.False(s.Fresh(other).isUnread());
				s.Run(new ItemMarkUnReadOp(), s.Select("Topic", other));
				// With true and run on the reply, the whole thread becomes read, and other stays
				// unread from the op before.
				s.Run(new ItemMarkThreadReadOp(true), s.Select("Topic", reply));
				Assert.False(s.Fresh(a).isUnread() || s.Fresh(reply).isUnread());
				Assert.True(s.Fresh(other).isUnread());
				s.Run(new ItemMarkReadOp(), s.Select("Topic", other));
				Assert.False(s.Fresh(other).isUnread());
			}
		}

		[Fact]
		public void FlagAndRemoveFlagSetTheBookmark()
		{
			using (Items s = new Items())
			{
				Item a = s.New("ChangeRequest", "Synopsis", "a");
				Item b = s.New("ChangeRequest", "Synopsis", "b");
				// Both items are flagged, then only a is unflagged, so Bookmark reads back "0" for
				// a and "1" for b.
				s.Run(new ItemFlagOp(), s.Select("ChangeRequest", a, b));
				s.Run(new ItemRemoveFlagOp(), s.Select("ChangeRequest", a));
				Assert.Equal("0", Items.Value(s.Fresh(a), "Bookmark"));
				Assert.Equal("1", Items.Value(s.Fresh(b), "Bookmark"));
			}
		}
	}
}
