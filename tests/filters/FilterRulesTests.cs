using System;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.tormelin;
using tests.client;
using tests.lists;
using Xunit;

namespace tests.filters
{
	/// <summary>Rules the list's filters rest on: the list and its toolbar box pick the filter
	/// asked for, not another with the same settings, a stored filter does not take the
	/// default's place, and a filter with no name is not stored.</summary>
	[Collection("tormelin-server-home")]
	public class FilterRulesTests
	{
		[Fact]
		public void ListAsksForOneFilterAndGetsItNotAnotherWithTheSameSettings()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a");
				Item.Type type = w.Type("ChangeRequest");
				Filter b = Stored(type, "B");
				Stored(type, "A");
				crs.refresh(false, false);
				crs.setFilter(crs.getFilterAndQueryManager().getFilter(b.getID()));
				Assert.Equal("B", crs.getFilter().getName());
				Assert.Equal("B", crs.getFilterChooser().getSelectedFilter().getName());
			}
		}

		/// <summary>A private filter that the Filters dialog makes public may not point to a
		/// private query: the user is told and the filter stays private.</summary>
		[Fact]
		public void PrivateFilterWithAPrivateQueryIsNotMadePublic()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a");
				Item.Type type = w.Type("ChangeRequest");
				w.SynopsisQuery("a");
				Filter mine = Stored(type, "Mine");
				crs.refresh(false, false);
				FilterAndQueryManager manager = crs.getFilterAndQueryManager();
				Filter current = manager.getFilter(mine.getID());
				Filter copy = current.copy();
				copy.setQuery(manager.getQueries()[0]);
				Answering answers = new Answering();
				Assert.Null(manager.updateFilter(current, copy, true, answers, false));
				Assert.Equal(1, answers.Messages);
				type.refreshFiltersAndQueries();
				Assert.False(Array.Find(type.getFilters(), f => f.getID() == mine.getID()).isPublic());
			}
		}

		/// <summary>A new server holds a default filter of each type the client lists, so a
		/// stored filter does not take its place when the window is shown again.</summary>
		[Fact]
		public void WindowShownAgainAfterAFilterIsStoredStillListsTheDefault()
		{
			using (ListsWindow w = new ListsWindow())
			{
				Stored(w.Type("ChangeRequest"), "Saved");
				w.Window.setView(w.Window.getView());
				Assert.Equal(2, w.Pane("ChangeRequest").getFilterChooser().Items.Count);
			}
		}

		/// <summary>A filter is stored only with a name: the Filters dialog's New and Save As
		/// with none are refused by the server.</summary>
		[Fact]
		public void FilterWithNoNameIsNotStored()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a");
				FilterAndQueryManager manager = crs.getFilterAndQueryManager();
				Assert.Contains("needs a name", Assert.ThrowsAny<Exception>(() => manager.createFilter("", false, null)).Message);
				Assert.Contains("needs a name", Assert.ThrowsAny<Exception>(() => manager.saveFilterAs(crs.getFilter(), crs.getFilter().copy(), " ", false, new FailingErrorHandler())).Message);
				Item.Type type = w.Type("ChangeRequest");
				type.refreshFiltersAndQueries();
				Assert.Single(type.getFilters());
			}
		}

		private static Filter Stored(Item.Type type, string name)
		{
			Filter f = new Filter(type, name, Filter.Context.SERVER, false);
			f.appendColumn(type.getPrimaryDescriptor(), 80);
			f.update();
			return f;
		}
	}
}
