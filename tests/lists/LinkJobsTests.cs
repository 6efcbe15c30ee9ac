using System.IO;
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
	/// <summary>Links between items: made from the item menu, managed in the Links
	/// tab, and the files they lead to checked out and in.</summary>
	[Collection("tormelin-server-home")]
	public class LinkJobsTests
	{
		/// <summary>A cancelled link links nothing; a link started again is completed to each
		/// item selected then.</summary>
		[Fact]
		public void LinkStartedOnOneItemIsCancelledOrCompletedToEachSelectedItem()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b", "c");
				Select(crs, 0);
				Run(new LinkCreateOp(), crs);
				Run(new LinkCancelOp(), crs);
				Select(crs, 1, 2);
				Assert.False(new LinkCompleteOp().isEnabled(crs, null));

				Select(crs, 0);
				Run(new LinkCreateOp(), crs);
				Select(crs, 1, 2);
				Assert.True(new LinkCompleteOp().isEnabled(crs, null));
				Run(new LinkCompleteOp(), crs);
				Assert.False(crs.getLinkSupport().isLinkStarted());
				Assert.Equal(2, crs.getAllItems().getAt(0).getTraces(true).size());
			}
		}

		/// <summary>The Links tab menu acts on the row selected for the item it shows, also after
		/// it was moved on to the linked item (View Selected Links).</summary>
		[Fact]
		public void LinksTabPinsFloatsFollowsSelectsAndDeletesTheSelectedLink()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b", "c");
				Link(crs, 0, crs, 1, 2);
				LinksComponent.LinkComponent links = w.Links(crs, 0);
				links.selectRow(0);
				ClientSession.AnswerDialogs(f => true);
				Run(new LinkPropertiesOp(), links);
				links.selectRow(0);
				Run(new LinkPinOp(false, true), links);
				links.selectRow(0);
				Assert.False(((Trace) links.getSelectedWrappedLinks()[0].getLinkObject()).getTarget().isFloating());
				Run(new LinkFloatOp(false, true), links);
				links.selectRow(0);
				Assert.True(((Trace) links.getSelectedWrappedLinks()[0].getLinkObject()).getTarget().isFloating());

				links.selectRow(0);
				Run(new LinkViewSelectedLinksOp(), links);
				// Moving on leaves no task running: the next one is the first again.
				Assert.True(MessageFilterImpl.setIsRunningTask(true, false));
				MessageFilterImpl.setIsRunningTask(false, false);
				Assert.NotEqual(crs.getAllItems().getAt(0).getID(), links.getItem().getID());
				Assert.Equal(1, links.getModel().getRowCount());
				links.selectRow(0);
				Run(new LinkSelectItemOp(), links);
				Assert.Equal("a,", w.Syn(crs.getSelectedItems()));

				// Each delete acts on the row selected after the list of links was read again.
				links = w.Links(crs, 0);
				Answering answers = new Answering();
				for (int i = 0; i < 2; i++)
				{
					links.selectRow(0);
					Run(new LinkDeleteOp(), links, answers);
				}
				Assert.Equal(2, answers.Messages);
				Assert.Equal(0, links.getModel().getRowCount());
				Assert.Equal(0, crs.getAllItems().getAt(0).getTraces(true).size());
			}
		}

		/// <summary>Pinning a floating link's target in its properties to an older revision,
		/// picked from the item's history, pins the link to that revision.</summary>
		[Fact]
		public void LinkPropertiesPinTheTargetToTheRevisionPickedFromItsHistory()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b");
				Link(crs, 0, crs, 1);
				Item b = (Item) crs.getAllItems().getAt(1);
				b.setValue(w.Synopsis, "b2");
				b.update();
				LinksComponent.LinkComponent links = w.Links(crs, 0);
				links.selectRow(0);
				// The pin button opens the history in a dialog of its own, answered here with
				// the first revision.
				ClientSession.AnswerDialogs(f =>
				{
					Timer timer = new Timer();
					timer.Interval = 50;
					timer.Tick += delegate
					{
						foreach (Form h in System.Windows.Forms.Application.OpenForms)
						{
							HistoryComponent history = ClientSession.Find<HistoryComponent>(h);
							if (history == null || !h.Modal || !h.Visible)
								continue;
							timer.Dispose();
							ViewMemberList first = new ViewMemberList();
							for (int i = 0; i < history.getItemHistory().size(); i++)
								if (history.getItemHistory().getAt(i).getRevisionNumber() == 1)
									first.add(history.getItemHistory().getAt(i));
							history.setSelectedItems(first);
							h.AcceptButton.PerformClick();
							return;
						}
					};
					timer.Start();
					((Button) f.Controls.Find("m_tgtPinBtn", true)[0]).PerformClick();
					return true;
				});
				Run(new LinkPropertiesOp(), links);
				Trace trace = (Trace) crs.getAllItems().getAt(0).getTraces(true).toArray(new Trace[0])[0];
				Assert.True(trace.getTarget().isPinned());
				Assert.Equal("1", trace.getTarget().getVersionID());
			}
		}

		[Fact]
		public void FilesLinkedToAnItemAreCheckedOutAndInFromTheItemAndFromItsLinksTab()
		{
			using (ListsWindow w = new ListsWindow())
			{
				string path = Path.Combine(w.Window.getView().getRootFolder().getPath(), "a.txt");
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				System.IO.File.WriteAllText(path, "one");
				com.tormelin.File file = (com.tormelin.File) w.Type("File").createItem(w.Window.getView().getRootFolder());
				file.setName("a.txt");
				w.Window.getView().createCheckinManager().checkin(file);
				ItemsPane crs = w.Crs("a");
				ItemsPane files = w.Pane("File");
				Link(crs, 0, files, 0);
				w.Window.selectComponentTab(crs.getType());
				Answering answers = new Answering();

				// Check out asks for its options, then whether to overwrite the changed working file.
				System.IO.File.WriteAllText(path, "changed");
				ClientSession.AnswerDialogs(f => true, f => true);
				Run(new ItemFileLinkCheckoutAllOp(), crs, answers);
				Assert.Equal("one", System.IO.File.ReadAllText(path));
				System.IO.File.WriteAllText(path, "two");
				ClientSession.AnswerDialogs(f => true);
				Run(new ItemFileLinkCheckinAllOp(), crs, answers);

				LinksComponent.LinkComponent links = w.Links(crs, 0);
				links.selectRow(0);
				System.IO.File.WriteAllText(path, "changed");
				ClientSession.AnswerDialogs(f => true, f => true);
				Run(new LinkFileCheckoutOp(), links, answers);
				Assert.Equal("two", System.IO.File.ReadAllText(path));
				System.IO.File.WriteAllText(path, "three");
				links.selectRow(0);
				ClientSession.AnswerDialogs(f => true);
				Run(new LinkFileCheckinOp(), links, answers);
				files.refresh(false, false);
				Assert.Equal(3, files.getAllItems().getAt(0).getRevisionNumber());

				Run(new ItemFileLinkSelectAllOp(), crs);
				Assert.Equal("File", w.Window.getSelectedType().getName());
				Assert.Equal(1, files.getSelectedItems().size());
			}
		}
	}
}
