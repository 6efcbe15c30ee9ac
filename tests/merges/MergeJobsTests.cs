using System.IO;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.files;
using Xunit;
using File = com.tormelin.File;

namespace tests.merges
{
	/// <summary>The file jobs that merge or write a revision over the working file: rollback of a
	/// revision, check-out merge of local edits with the tip, and Check Out To, as the History tab
	/// and the Files list run them.</summary>
	[Collection("tormelin-server-home")]
	public class MergeJobsTests
	{
		static readonly int UNCHANGED = ViewMember.LockType.UNCHANGED.getID();

		/// <summary>a.txt checked in with each text in turn, one revision each.</summary>
		static FilesWindow revisions(params string[] texts)
		{
			FilesWindow w = new FilesWindow();
			w.Write("a.txt", texts[0]);
			w.Quick(new FileAddOp(false), "a.txt");
			for (int i = 1; i < texts.Length; i++)
			{
				w.Write("a.txt", texts[i]);
				w.Quick(new FileCheckinOp(false, UNCHANGED), "a.txt");
			}
			Assert.Equal(texts.Length, w.File("a.txt").getRevisionNumber());
			return w;
		}

		/// <summary>By default the merged result is shown and kept when the user says so.</summary>
		[Fact]
		public void RollbackTakesTheRevisionsChangeOutOfTheWorkingFileAndKeepsLaterOnes()
		{
			using (FilesWindow w = revisions("r1", "r1\nr2", "r1\nr2\nr3"))
			{
				w.Answer(FilesWindow.Ok(f => { }), FilesWindow.Ok(f => { }), FilesWindow.Press(ErrorHandlerOption.YES));
				FilesWindow.Run(w.History("a.txt", 2), typeof(HistoryRollbackRevisionOp));
				Assert.Equal("r1\nr3", w.Read("a.txt"));
				w.Done();
			}
		}

		/// <summary>A later change to the revision's own line conflicts: with the result shown only
		/// on conflicts, it is shown, and the working file is left as it was unless kept.</summary>
		[Fact]
		public void RollbackWithConflictsShowsTheResultAndKeepsTheWorkingFileUnlessAccepted()
		{
			using (FilesWindow w = revisions("r1", "r1\nr2", "r1\nR2"))
			{
				TormeLinClientOptions.getDefault().setOption("File Component::Popup VisMerge Always", "0");
				w.Answer(FilesWindow.Ok(f => { }), FilesWindow.Ok(f => { }), FilesWindow.Press(ErrorHandlerOption.NO));
				FilesWindow.Run(w.History("a.txt", 2), typeof(HistoryRollbackRevisionOp));
				Assert.Equal("r1\nR2", w.Read("a.txt"));
				w.Done();
			}
		}

		/// <summary>Working file from revision 2 (revision 1 had a line more), line 3 edited; the
		/// tip changed line 1.</summary>
		[Fact]
		public void CheckOutMergeKeepsTheLocalEditAndTheTipsChange()
		{
			using (FilesWindow w = revisions("one\ntwo\nold\nthree", "one\ntwo\nthree", "ONE\ntwo\nthree"))
			{
				FilesWindow.Run(w.History("a.txt", 2), typeof(HistoryCheckoutOp));
				w.Write("a.txt", "one\ntwo\nTHREE");
				Assert.Equal(File.Status.MERGE, w.File("a.txt").getStatus());
				// Merge? Yes; the encodings; the result, shown by default; keep it? Yes.
				w.Answer(FilesWindow.Press(ErrorHandlerOption.YES), FilesWindow.Ok(f => { }), FilesWindow.Ok(f => { }), FilesWindow.Ok(f => { }), FilesWindow.Press(ErrorHandlerOption.YES));
				w.Quick(new FileCheckoutOp(false, UNCHANGED), "a.txt");
				Assert.Equal("ONE\ntwo\nTHREE", w.Read("a.txt"));
				Assert.Equal(File.Status.MODIFIED, w.File("a.txt").getStatus());
				w.Done();
			}
		}

		/// <summary>Over an edited working file (default location, or "To" with no path) Check Out
		/// To asks first; to another place it writes without asking.</summary>
		[Fact]
		public void CheckOutToAsksBeforeWritingOverAnEditedWorkingFile()
		{
			using (FilesWindow w = revisions("a1", "a2"))
			{
				w.Write("a.txt", "mine");
				w.Answer(FilesWindow.Ok(f => { }), FilesWindow.Press(ErrorHandlerOption.CANCEL));
				FilesWindow.Run(w.History("a.txt", 1), typeof(HistoryCheckoutToOp));
				Assert.Equal("mine", w.Read("a.txt"));
				string other = Path.Combine(w.Client.Root, "other");
				Directory.CreateDirectory(other);
				w.Answer(FilesWindow.Ok(f =>
				{
					FilesWindow.Named<RadioButton>(f, "m_to").Checked = true;
					FilesWindow.Named<Control>(f, "m_pathField").Text = other;
				}));
				FilesWindow.Run(w.History("a.txt", 1), typeof(HistoryCheckoutToOp));
				Assert.Equal("a1", System.IO.File.ReadAllText(Path.Combine(other, "a.txt")).Trim());
				Assert.Equal("mine", w.Read("a.txt"));
				w.Answer(FilesWindow.Ok(f =>
				{
					FilesWindow.Named<RadioButton>(f, "m_to").Checked = true;
					FilesWindow.Named<Control>(f, "m_pathField").Text = "";
				}), FilesWindow.Press(ErrorHandlerOption.OK));
				FilesWindow.Run(w.History("a.txt", 1), typeof(HistoryCheckoutToOp));
				Assert.Equal("a1", w.Read("a.txt"));
				w.Done();
			}
		}
	}
}
