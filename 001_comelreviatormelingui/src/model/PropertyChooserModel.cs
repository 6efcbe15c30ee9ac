namespace com.elrevia.tormelin.gui.model
{
	/// <summary>Model for a view or filter property chooser.</summary>
	public class PropertyChooserModel : AbstractListChooserModel
	{
		/// <summary>Class constructor, creates a new model.</summary>
		public PropertyChooserModel()
		{
		}

		/// <summary>Initializes this choosers model from the properties of a type.</summary>
		public virtual void initFromType(com.tormelin.Type t)
		{
			initFromType(t, false);
		}
		
		/// <summary>Initializes this choosers model from the ViewProperties of a type.</summary>
		public virtual void initFromType(com.tormelin.Type t, bool isVCM)
		{
			com.tormelin.PropertyCollection props = t.getProperties();
			// The typed array passed to toArray fixes the element type, so the cast to Property[]
			// holds.
			com.tormelin.Property[] array = (com.tormelin.Property[]) props.toArray((object[])new com.tormelin.Property[props.size()]);
			if (!isVCM)
			{
				// Filter out the VCM specific properties
				java.util.Vector tempVector = new java.util.Vector();
				// Vector keeps the order of the type's properties, so the chooser lists them in
				// that order.
				for (int i = 0; i < array.Length; i++)
				{
					com.tormelin.Property prop = array[i];
					if (!(prop is com.tormelin.viewcomparemerge.ViewCompareMergeProperty))
						tempVector.add(prop);
				}
				array = new com.tormelin.Property[tempVector.size()];
				tempVector.toArray((object[]) array);
			}
			// Called in both branches, so the available list is always rebuilt before any
			// selection is added.
			initFromArray(array);	
		}

		/// <summary>Initializes this choosers model from a filter.</summary>
		public virtual void initFromFilter(com.tormelin.Filter f)
		{
			initFromFilter(f, false);
		}
		
		/// <summary>Initializes this choosers model from a filter.</summary>
		public virtual void initFromFilter(com.tormelin.Filter f, bool isVCM)
		{
			// first init the basic list of available properties
			com.tormelin.Type t = f.getType();
			// The available list must exist first, because addToSelection below picks from it.
			initFromType(t, isVCM);

			// then allow filter columns to initialize the selected set.
			for (int col = 0; col < f.getColumns().Length; col++)
			{
				com.tormelin.Property prop = f.getColumns()[col].getProperty();
				// The same VCM rule as initFromType applies, so a selected column never names a
				// property missing from the available list.
				if (!isVCM && prop is com.tormelin.viewcomparemerge.ViewCompareMergeProperty)
					continue;
				int propID = f.getColumns()[col].getProperty().getID();
				
				// Only columns whose property id still exists on the type are selected, and the
				// instance taken is the type's own, not the filter's.
				if (t.getProperties().find(propID) != null)
					addToSelection((com.tormelin.Property) t.getProperties().find(propID));	
			}
		}

		/// <summary>Updates the columns for the specified filter from this models current selection.</summary>
		public virtual void  updateFilter(com.tormelin.Filter f)
		{
			PropertyChooserModel _enclosing = this;
			com.tormelin.Filter.Column[] columns = f.getColumns();
			com.tormelin.Property[] selectedProperties = getSelectedProperties();
			// Columns are rebuilt in selection order, so the filter's column order follows the
			// chooser, and unselected columns are dropped.
			com.tormelin.Filter.Column[] newColumns = new com.tormelin.Filter.Column[selectedProperties.Length];
			for (int i = 0; i < selectedProperties.Length; i++)
			{
				int propID = selectedProperties[i].getID();
				// Existing widths are kept by property id; new columns get the default from
				// getWidth.
				newColumns[i] = new com.tormelin.Filter.Column(selectedProperties[i], _enclosing.getWidth(propID, columns));
			}
			f.setColumns(newColumns);
		}
		
		/// <summary>Locates the pixel width for a particular property id.</summary>
		private int getWidth(int id, com.tormelin.Filter.Column[] columns)
		{
			for (int i = 0; i < columns.Length; i++)
				if (columns[i].getProperty().getID() == id)
					return columns[i].getPixelWidth();
			// Default pixel width for a property that had no column before.
			return 80;
		}
		
		public virtual com.tormelin.Property[] getSelectedProperties()
		{
			// Every selected object is cast to Property, so only Property objects may be put in
			// the selection.
			System.Object[] objs = getSelected();
			com.tormelin.Property[] retValue = new com.tormelin.Property[objs.Length];
			for (int i = 0; i < objs.Length; i++)
				retValue[i] = (com.tormelin.Property) objs[i];
			return retValue;
		}
		
		/// <summary>Always supports the advanced options.</summary>
		public override bool supportsAdvanced()
		{
			return true;
		}
		
		/// <summary>Determines if the specified object is an Advanced property.</summary>
		public override bool isAdvanced(System.Object o)
		{
			// Anything that is not a Property, including null, counts as not advanced.
			if (o != null && o is com.tormelin.Property)
				return ((com.tormelin.Property) o).isAdvanced();
			return false;
		}
		
		/// <summary>Gets a string view for each of the properties</summary>
		public override StringView getStringView()
		{
			return new StringView_Anonymous1(this);
		}
		
		private class StringView_Anonymous1 : StringView
		{
			public StringView_Anonymous1(PropertyChooserModel enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void  InitBlock(PropertyChooserModel enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private PropertyChooserModel enclosingInstance;
			/// <summary>Map:  com.tormelin.Property -> DisplayName</summary>
			public virtual System.String getText(System.Object o)
			{
				// Assumes every list entry is a Property; any other object throws on the cast.
				return ((com.tormelin.Property) o).getDisplayName();
			}
		}
	}
}
