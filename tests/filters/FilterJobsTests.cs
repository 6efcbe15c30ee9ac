using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using tests.lists;
using tests.views;
using Xunit;
using static tests.lists.ListsWindow;

namespace tests.filters
{
	/// <summary>The filter jobs of an item list through the list's Filters menu: a picked
	/// query, Reset Current Settings, Save Current Settings and a new filter of the Filters dialog
	/// each reach the list and the toolbar filter box.</summary>
	[Collection("tormelin-server-home")]
	public class FilterJobsTests
	{
		/// <summary>On a new project's change requests (the server's default filter only), in
		/// this order, so the new filter lands on the row of the filter selected before it.</summary>
		[Fact]
		public void QueryResetSavedSettingsAndNewFilterReachTheListAndTheBox()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b");
				w.SynopsisQuery("b");
				Answers.Run(new EditQueriesOp(), crs, new FailingErrorHandler(), f => { ClientSession.Find<List>(f).selectRow(0); Answers.Ok(f); });
				Assert.Equal("b,", w.Syn(crs.getAllItems()));
				InBox(crs, 1);

				Run(new ResetSettingsOp(), crs, new Answering());
				Assert.Equal("a,b,", w.Syn(crs.getAllItems()));
				InBox(crs, 1);

				Answers.Run(new SaveSettingsOp(), crs, new FailingErrorHandler(), f => { ClientSession.Find<FilterNameComponent>(f).setName("Saved"); Answers.Ok(f); });
				Assert.Equal("Saved", crs.getFilter().getName());
				InBox(crs, 2);

				Answers.Run(new EditFiltersOp(), crs, new FailingErrorHandler(),
					f => { Answers.Click(f, "m_new"); Answers.Click(f, "m_fields"); Answers.Ok(f); },
					f => { ClientSession.Find<FilterNameComponent>(f).setName("Mine"); Answers.Ok(f); },
					f => { Pick((ListBox) Answers.Named(f, "availableList"), w.Synopsis.getDisplayName()); Answers.Click(f, "addBtn"); Answers.Ok(f); },
					f => Answers.Choose(f, ErrorHandlerOption.YES));
				Assert.Equal("Mine", crs.getFilter().getName());
				Assert.Equal("Synopsis", crs.getFilter().getColumns()[0].getProperty().getName());
				Assert.Equal("a,b,", w.Syn(crs.getAllItems()));
				InBox(crs, 3);
				Item.Type type = w.Type("ChangeRequest");
				type.refreshFiltersAndQueries();
				Assert.Contains(type.getFilters(), f => f.getName() == "Saved" && f.getColumns().Length == 1 && f.getColumns()[0].getProperty() != w.Synopsis);
			}
		}

		/// <summary>A query's condition edited in the Queries dialog (Edit, Modify, OK) and picked
		/// there filters the list by the new condition.</summary>
		[Fact]
		public void EditedQueryFiltersTheListByItsNewCondition()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b");
				w.SynopsisQuery("b");
				Answers.Run(new EditQueriesOp(), crs, new FailingErrorHandler(),
					f => { ClientSession.Find<List>(f).selectRow(0); Answers.Click(f, "m_edit"); Answers.Ok(f); },
					f =>
					{
						QueryTree tree = ClientSession.Find<QueryTree>(f);
						tree.SelectedNode = tree.Nodes[0].Nodes[0];
						Answers.Named(f, "m_valueText").Text = "a";
						Answers.Click(f, "m_modify");
						Answers.Ok(f);
					});
				Assert.Equal("a,", w.Syn(crs.getAllItems()));
			}
		}

		/// <summary>A stored number condition above 100 ("Number less than 150") shows its value
		/// when selected in the query editor, and Modify keeps it.</summary>
		[Fact]
		public void QueryNumberAboveAHundredIsShownAndKeptByTheEditor()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b");
				QueryNode node = new QueryNode(QueryNode.Operator.AND);
				node.setQueryParts(new QueryPart[] { new QueryPart(w.Type("ChangeRequest").getProperties().find("ChangeNumber"), QueryPart.Relation.LESS_THAN, new java.lang.Integer(150)) });
				new Query(w.Type("ChangeRequest"), false, "n", node).update();
				decimal shown = 0;
				Answers.Run(new EditQueriesOp(), crs, new FailingErrorHandler(),
					f => { ClientSession.Find<List>(f).selectRow(0); Answers.Click(f, "m_edit"); Answers.Ok(f); },
					f =>
					{
						QueryTree tree = ClientSession.Find<QueryTree>(f);
						tree.SelectedNode = tree.Nodes[0].Nodes[0];
						shown = ((NumericUpDown) Answers.Named(f, "m_valueIntField")).Value;
						Answers.Click(f, "m_modify");
						Answers.Ok(f);
					});
				Assert.Equal(150, shown);
				Assert.Equal("a,b,", w.Syn(crs.getAllItems()));
			}
		}

		/// <summary>On a refreshed list (a new copy of its stored filter), fields added by Show
		/// Fields stay when a query is picked, the query filters the list and the box shows it.</summary>
		[Fact]
		public void QueryPickedAfterShowFieldsOnARefreshedListKeepsTheFields()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b");
				w.SynopsisQuery("b");
				crs.refresh(false, false);
				Answers.Run(new ShowFieldsOp(), crs, new FailingErrorHandler(), f =>
				{
					PropertyChooserModel fields = ClientSession.Find<PropertyChooserComponent>(f).getPropertyChooserModel();
					fields.addToSelection(w.Synopsis);
					fields.addToSelection(w.Type("ChangeRequest").getProperties().find("Status"));
					Answers.Ok(f);
				});
				Answers.Run(new EditQueriesOp(), crs, new FailingErrorHandler(), f => { ClientSession.Find<List>(f).selectRow(0); Answers.Ok(f); });
				Assert.Equal("b,", w.Syn(crs.getAllItems()));
				Assert.Equal(3, crs.getFilter().getColumns().Length);
				InBox(crs, 1);
			}
		}

		/// <summary>The toolbar box lists the manager's filters and shows the list's own filter.</summary>
		private static void InBox(ItemsPane pane, int filters)
		{
			Assert.Equal(filters, pane.getFilterChooser().Items.Count);
			Assert.Same(pane.getFilter(), pane.getFilterChooser().getSelectedFilter());
		}

		private static void Pick(ListBox list, string text)
		{
			list.ClearSelected();
			for (int i = 0; i < list.Items.Count; i++)
				if (list.Items[i].ToString() == text)
					list.SelectedIndex = i;
			Assert.NotEqual(-1, list.SelectedIndex);
		}
	}
}
