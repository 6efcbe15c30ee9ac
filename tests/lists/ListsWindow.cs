using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;

namespace tests.lists
{
	/// <summary>Answers every question with its default option (OK, Yes) and counts them; an
	/// error fails the test.</summary>
	public sealed class Answering : ErrorHandler
	{
		public int Messages;

		public ErrorHandlerOption handleError(string title, string message, java.lang.Throwable error, object source, ErrorHandlerOption[] options, int defaultIndex, int closeIndex, int type)
		{
			throw new Exception("client error: " + message + " " + error);
		}

		public ErrorHandlerOption handleMessage(string title, object message, ErrorHandlerOption[] options, int defaultIndex, int closeIndex, int type)
		{
			Messages++;
			return options == null ? null : options[defaultIndex];
		}

		public int getAccumulatedErrorCount() { return 0; }
		public void addOption(string message, bool[] result) { }
		public void markFramesDisconnected(Server server, bool refresh) { }
		public bool checkServerNeedsRefresh(java.lang.Throwable error) { return false; }
	}

	/// <summary>The project window of a started client (ClientSession) and what the list tests
	/// do in it: make change requests, pick a list, select rows, run an Operation.</summary>
	public sealed class ListsWindow : IDisposable
	{
		public readonly ClientSession Client = new ClientSession();
		public readonly ViewComponent Window;

		public ListsWindow()
		{
			Window = Client.OpenNewProject();
		}

		public Item.Type Type(string name)
		{
			return (Item.Type) Window.getView().getServer().getTypes().find(name);
		}

		public Property Synopsis
		{
			get { return Type("ChangeRequest").getProperties().find("Synopsis"); }
		}

		public Item Cr(string synopsis, Folder folder = null)
		{
			Item cr = Type("ChangeRequest").createItem(folder ?? Window.getView().getRootFolder());
			cr.setValue(Synopsis, synopsis);
			cr.update();
			return cr;
		}

		/// <summary>A private query "text" on the server: synopsis contains the text.</summary>
		public void SynopsisQuery(string text)
		{
			QueryNode node = new QueryNode(QueryNode.Operator.AND);
			node.setQueryParts(new QueryPart[] { new QueryPart(Synopsis, QueryPart.Relation.STRING_CONTAINS_TEXT, text) });
			new Query(Type("ChangeRequest"), false, text, node).update();
		}

		/// <summary>Makes change requests with these synopses and shows their list.</summary>
		public ItemsPane Crs(params string[] synopses)
		{
			foreach (string s in synopses)
				Cr(s);
			return Pane("ChangeRequest");
		}

		/// <summary>The list of the type, shown and read again.</summary>
		public ItemsPane Pane(string type)
		{
			Window.selectComponentTab(Type(type));
			ItemsPane pane = Window.getSelectedTypeViewer();
			pane.refresh(false, false);
			return pane;
		}

		public static void Select(ItemsPane pane, params int[] rows)
		{
			ViewMemberList items = new ViewMemberList();
			foreach (int row in rows)
				items.add(pane.getAllItems().getAt(row));
			pane.setSelectedItems(items);
		}

		/// <summary>The synopses of the change requests in list order, e.g. "b,a,".</summary>
		public string Syn(IViewMembers items)
		{
			string s = "";
			for (int i = 0; i < items.size(); i++)
				s += items.getAt(i).getValue(Synopsis) + ",";
			return s;
		}

		/// <summary>Selects the row of the list and shows its links in the Links tab.</summary>
		public LinksComponent.LinkComponent Links(ItemsPane pane, int row)
		{
			Window.setSelectedDetailsPane("Link");
			Select(pane, row);
			return ClientSession.Find<LinksComponent.LinkComponent>(Window);
		}

		public static void Run(Operation op, object source, ErrorHandler handler = null)
		{
			op.performAction(source, handler ?? new FailingErrorHandler(), new DefaultOperationLoggingContext());
		}

		/// <summary>Links a row of one list to rows of another (Create, then Complete Link).</summary>
		public static void Link(ItemsPane from, int row, ItemsPane to, params int[] rows)
		{
			Select(from, row);
			Run(new LinkCreateOp(), from);
			Select(to, rows);
			Run(new LinkCompleteOp(), to);
		}

		public void Dispose()
		{
			Client.Dispose();
		}
	}
}
