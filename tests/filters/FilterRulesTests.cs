using System;
using com.elrevia.tormelin.gui;
using com.tormelin;
using tests.lists;
using Xunit;

namespace tests.filters
{
	/// <summary>Rules of the stand-ins the filter jobs rest on: a filter is equal only to itself
	/// (the toolbar box and the list pick filters by it), a saved edit is seen through every object
	/// of that filter, and a list filled anew reports the object now on its focused row (the
	/// Filters dialog edits that one).</summary>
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

		[Fact]
		public void EditSavedThroughOneFilterObjectIsSeenThroughAnother()
		{
			using (ListsWindow w = new ListsWindow())
			{
				Item.Type type = w.Type("ChangeRequest");
				Filter copy = type.getFilters()[0].copy();
				copy.appendColumn(w.Synopsis, 80);
				copy.update();
				type.refreshFiltersAndQueries();
				Assert.Equal(2, type.getFilters()[0].getColumns().Length);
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

		[Fact]
		public void ListFilledAnewReportsTheObjectNowOnItsFocusedRow()
		{
			using (List list = new List())
			{
				object reported = null;
				list.addFocusedRowChanged(delegate { reported = list.getSingleSelection(); });
				list.setListData(new object[] { "a", "c" });
				list.selectRow(1);
				list.setListData(new object[] { "a", "b", "c" });
				Assert.Equal("b", reported);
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
