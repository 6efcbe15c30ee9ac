
/*
 * A single-select list of the queries for one type. Each row shows the query's name and a public
 * or private filter icon. When a selection gesture ends, the nested QueryList calls back into its
 * owner. The owner then tells every registered listener whether a row is now selected.
 * isValidInput reads the selection, shows an error if there is none, and otherwise stores the
 * query that getQuery returns. So setType fills the list, and getQuery gives a value only after
 * validation has succeeded.
 */
using System;

using com.elrevia.tormelin.gui.view;
using com.tormelin;


namespace com.elrevia.tormelin.gui
{
	
	/// <summary>
    /// A component for selecting a query.
	/// </summary>
	public class SelectByQueryComponent:System.Windows.Forms.UserControl, com.elrevia.tormelin.gui.model.OkEnabler, com.elrevia.tormelin.gui.model.InputValidator
	{
        
		
		private const string FILTERPRIVATE_ICON_FILE = "FilterPrivate.gif";
		private const string FILTERPUBLIC_ICON_FILE = "FilterPublic.gif";
		/// <summary>
		/// Display text the renderer returns for null or non-query items.
		/// </summary>
		private const string EMPTY = "";
		
		private com.tormelin.Type m_type = null;
		private List m_queryList = null;
		/// <summary>
		/// Assigned only by a successful isValidInput. A later failed validation leaves the earlier
		/// query in place.
		/// </summary>
		private com.tormelin.Query m_query = null;
		/// <summary>
		/// Listeners are notified in the order they were added. Duplicates are kept, and removal
		/// drops the first matching entry.
		/// </summary>
		private java.util.Vector m_listeners = null;
		private ErrorHandlerImpl m_handler = null;
		
		
		/// <summary>
		/// The error handler and listener vector are created before InitializeComponent. The layout
		/// string refers to the list by its Name, "m_queryList", and stretches it over the whole
		/// component.
		/// </summary>
		public SelectByQueryComponent():base()
		{
			m_handler = new ErrorHandlerImpl(this);
			m_listeners = new java.util.Vector();
			InitializeComponent();
			FormLayoutEngine engine = new FormLayoutEngine();
			engine.setConstraints("m_queryList.left=form.left,m_queryList.right=form.right," + "m_queryList.top=form.top,m_queryList.bottom=form.bottom");
			engine.SetEnabled(this, true);
		}
		
		/// <summary>
		/// The new listener gets the current state at once. With nothing selected, getSelectedIndex
		/// returns -1, so OK starts disabled.
		/// </summary>
		public virtual void  addOkEnablerListener(com.elrevia.tormelin.gui.model.OkEnablerListener l)
		{
			m_listeners.addElement(l);
			l.setOKEnabled(getSelectedIndex() >= 0);
		}
		
		public virtual void  removeOkEnablerListener(com.elrevia.tormelin.gui.model.OkEnablerListener l)
		{
			m_listeners.removeElement(l);
		}

		/// <summary>
		/// Replaces the list contents with every query for the given type. Listeners are not
		/// notified here.
		/// </summary>
		public virtual void  setType(com.tormelin.Type type)
		{
			m_type = type;
			m_queryList.setListData(com.elrevia.tormelin.gui.model.SelectByQueryModel.getAllQueries(m_type));
		}
		
		public virtual com.tormelin.Type getType()
		{
			return m_type;
		}
		
		/// <summary>
        /// Returns true if validated successfully; if validation fails, displays an error
        /// and returns false.
		/// </summary>
		/// <returns> true if item selected; false if nothing selected
		/// </returns>
		/// <seealso cref="ErrorHandlerImpl.handleMessage">
		/// </seealso>
		public virtual bool isValidInput()
		{
			// Multi-select is turned off in InitializeComponent, so at most one item comes back.
			System.Object selected = m_queryList.getSingleSelection();
			if (selected == null)
			{
				m_handler.handleMessage(null, Res.getString(ResIDs.SELECT_QUERY_ERROR_MSG), null, 0, 0, 1);
				return false;
			}
            // The cast expects each list entry to be a com.tormelin.Query.
            m_query = (com.tormelin.Query)selected;
			return true;
        }
		
        /// <summary>
        /// Returns the selected query.
        /// </summary>
        /// <returns> The selected com.tormelin.Query, or null if none is selected.
        /// </returns>
		public virtual com.tormelin.Query getQuery()
		{
			return m_query;
		}
		
		/// <summary>
		/// Gives the first selected row, or -1 when the rows array is null or empty. For example,
		/// rows {3} yields 3.
		/// </summary>
		private int getSelectedIndex()
		{
			int[] rows = m_queryList.getSelectedRows();
			if (rows != null && rows.Length > 0)
				return rows[0];
            return - 1;
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.MaintainabilityRules", "CA1502:AvoidExcessiveComplexity")]
		private void  InitializeComponent()
		{
            this.m_queryList = new QueryList(this);
            this.SuspendLayout();
            //
            // m_queryList
            //
            this.m_queryList.Name = "m_queryList";
            m_queryList.setMultiSelect(false);
            m_queryList.setListRenderer(new QueryListRenderer(this));
            //
            // SelectByQueryComponent
            //
            this.Controls.Add(this.m_queryList);
            this.Name = "SelectByQueryComponent";
            this.Size = new System.Drawing.Size(400, 150);
            this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Called by QueryList.endSelection. It recomputes the selection for each listener rather
		/// than passing one value to all of them.
		/// </summary>
		private void  indexChanged()
		{
			for (int i = 0; i < m_listeners.size(); i++)
			{
				com.elrevia.tormelin.gui.model.OkEnablerListener current = (com.elrevia.tormelin.gui.model.OkEnablerListener) m_listeners.elementAt(i);
                current.setOKEnabled(getSelectedIndex() >= 0);
			}
		}

        public virtual string getDialogTitle()
        {
            return Res.getString(ResIDs.SELECT_QUERY_DIALOG_TITLE);
        }

        /// <summary>
        /// The query list; notifies the owner when the selection ends.
        /// </summary>
        public class QueryList : List
        {
            private SelectByQueryComponent m_owner;

            /// <summary>
            /// Keeps the owner so the endSelection override can reach the owner's private
            /// indexChanged. A nested class may call private members of the class it is nested in.
            /// </summary>
            public QueryList(SelectByQueryComponent owner)
            {
                m_owner = owner;
            }

            public override void endSelection()
            {
                m_owner.indexChanged();
            }
        }

        /// <summary>
        /// Renders a query with its name and a public or private filter icon.
        /// </summary>
        public class QueryListRenderer : ListRenderer
        {
            private SelectByQueryComponent m_owner;

            public QueryListRenderer(SelectByQueryComponent owner)
            {
                m_owner = owner;
            }

            /// <summary>
            /// Null or non-query items get no icon. Otherwise the query's isPublic flag picks the
            /// public or the private filter icon.
            /// </summary>
            public virtual IconInfo getIcon(System.Object item)
            {
                if (item != null && item is com.tormelin.Query)
                {
                    if (((com.tormelin.Query)item).isPublic())
                        return FilterQueryIcons.getPublicIcon();
                    return FilterQueryIcons.getPrivateIcon();
                }
                return null;
            }

            /// <summary>
            /// Shows the query name, or an empty string for anything that is not a query.
            /// </summary>
            public virtual string getDisplayText(System.Object item)
            {
                if (item != null && item is com.tormelin.Query)
                    return ((com.tormelin.Query)item).getName();
                return EMPTY;
            }
        }
	}
}
