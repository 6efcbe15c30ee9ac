/*
 * Table model for editing a view's ordered list of promotion states, shown in a state-name column
 * and a label column. setView loads the view's labels, and when the server is connected it loads
 * the view's promotion model into m_states, a working list. Create, modify, move and remove change
 * only that list. updateModel writes the list back in order and reloads it from the view. The two
 * column classes call back into their owning model for the text they display.
 */
using System;
using System.Collections;

namespace com.elrevia.tormelin.gui.model
{
    public class PromotionStateModel : ITableModel
    {
        /// <summary>
        /// Shows each row's name through the owner's formatPromotionState; rows that are not
        /// promotion states show an empty string.
        /// </summary>
        public class StateColumn : ITableColumn
        {
            private PromotionStateModel m_owner;

            public StateColumn(PromotionStateModel owner)
            {
                m_owner = owner;
            }

            public virtual System.String getDisplayValue(System.Object rowObject)
            {
                if (rowObject != null && rowObject is com.tormelin.PromotionState)
                {
                    return m_owner.formatPromotionState((com.tormelin.PromotionState)rowObject);
                }
                return EMPTY;
            }

            public virtual System.String getColumnDisplayName()
            {
                return Res.getString(ResIDs.STATE_COLUMN_NAME);
            }

            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }

            public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(System.Object rowObject)
            {
                return null;
            }

            public virtual bool isBold(System.Object rowObject)
            {
                return (false);
            }
        }

        /// <summary>
        /// Shows each row's label name through getLabelName, which turns a null label into the
        /// current-promotion-state text.
        /// </summary>
        public class LabelColumn : ITableColumn
        {
            private PromotionStateModel m_owner;

            public LabelColumn(PromotionStateModel owner)
            {
                m_owner = owner;
            }

            public virtual System.String getDisplayValue(System.Object rowObject)
            {
                if (rowObject != null && rowObject is com.tormelin.PromotionState)
                {
                    com.tormelin.PromotionState state = (com.tormelin.PromotionState)rowObject;
                    return m_owner.getLabelName(state.getLabel());
                }
                return EMPTY;
            }

            public virtual System.String getColumnDisplayName()
            {
                return Res.getString(ResIDs.VIEW_LABEL_COLUMN_NAME);
            }

            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }

            public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(System.Object rowObject)
            {
                return null;
            }

            public virtual bool isBold(System.Object rowObject)
            {
                return (false);
            }
        }

        private const System.String EMPTY = "";
        /// <summary>
        /// Severity passed to the ErrorHandler with every validation or update failure.
        /// </summary>
        private const int MESSAGE_ERROR = 1;
    
        /// <summary>
        /// The list starts empty and m_model null, so the table has no rows and updateModel returns
        /// false until setView loads a model.
        /// </summary>
        public PromotionStateModel()
        {
            m_view = null;
            m_states = null;
            m_cachedLabels = null;
            m_model = null;
    
            m_states = new ArrayList();
    
            createColumns();
        }
    
        public virtual void setView(com.tormelin.View view)
        {
            m_view = view;
    
            // Labels are read and cached once per view; getLabelName, getViewLabels and getLabel
            // all search this cache.
            m_cachedLabels = SDKDisplayNames.getSortedViewLabels(m_view, 2);
    
            com.tormelin.Server srv = m_view.getServer();
            // If the server is missing or disconnected, the rows and model from any earlier view
            // stay in place.
            if (srv != null && srv.isConnected())
            {
                m_view.refreshPromotionModel();
                m_model = m_view.getPromotionModel();
                initModel();
            }
        }
    
        public virtual com.tormelin.View getView()
        {
            return m_view;
        }
    
        public virtual System.String formatPromotionState(com.tormelin.PromotionState state)
        {
            return state.getName();
        }
    
        /// <summary>
        /// Out-of-range indices are ignored without error.
        /// </summary>
        public virtual void  setPromotionStateAt(com.tormelin.PromotionState state, int index)
        {
            if ((index >= 0) && (index < getRowCount()))
            {
                m_states[index] = state;
            }
        }
    
        public virtual com.tormelin.PromotionState getPromotionStateAt(int index)
        {
            Object o = getRowObject(index);
            if (o != null && o is com.tormelin.PromotionState)
            {
                return (com.tormelin.PromotionState)o;
            }
            return null;
        }
    
        /// <summary>
        /// Removes the row from the working list only; the server sees the change after
        /// updateModel.
        /// </summary>
        public virtual void  removePromotionStateAt(int index)
        {
            if ((index >= 0) && (index < getRowCount()))
            {
                m_states.RemoveAt(index);
            }
        }
    
        /// <summary>
        /// Swaps the row with its neighbour, above for up and below for down; e.g. index 2 with up
        /// swaps rows 1 and 2. There is no bounds check, so the caller must not move the first row
        /// up or the last row down, or ArrayList throws.
        /// </summary>
        public virtual void  movePromotionState(int index, bool up)
        {
            int ia = up ? - 1 : + 1;
            System.Object o = m_states[index + ia];
            m_states[index + ia] = m_states[index];
            m_states[index] = o;
        }
    
        /// <summary>
        /// Validates with index -1 so no existing row is exempt from the duplicate-name check; a
        /// valid new state is inserted at the top of the list.
        /// </summary>
        public virtual com.tormelin.PromotionState createPromotionState(System.String name, System.String desc, System.Object label, ErrorHandler handler)
        {
            com.tormelin.PromotionState state = new com.tormelin.PromotionState(m_model);
            if (modifyPromotionState(state, - 1, name, desc, label, handler))
            {
                m_states.Insert(0, state);
                return state;
            }
            return null;
        }
    
        /// <summary>
        /// Checks, in order: non-empty name, name not used by another row (case-insensitive), then
        /// a usable label. It returns false at the first failure, and only then does it change the
        /// state.
        /// </summary>
        public virtual bool modifyPromotionState(com.tormelin.PromotionState modstate, int index, System.String name, System.String desc, System.Object label, ErrorHandler handler)
        {
            bool ret;
            if (EMPTY.Equals(name))
            {
                handler.handleMessage(null, Res.getString(ResIDs.PROMOTION_NAME_REQUIRED_ERROR_MSG), null, 0, 0, MESSAGE_ERROR);
                return false;
            }
            else if (m_states != null)
            {
                for (int i = 0; i < m_states.Count; i++)
                {
                    // Disallow the entry of a promotion state that uses the same name as an existing one (Ignore Case)...
                    if (((System.Collections.IList) m_states)[i] is com.tormelin.PromotionState)
                    {
                        com.tormelin.PromotionState state = (com.tormelin.PromotionState)((System.Collections.IList) m_states)[i];
                        // The row at the given index is skipped, so renaming row 1 from "QA" to
                        // "qa" passes, while creating a new "qa" (index -1) is rejected.
                        if (name.Equals(state.getName(), StringComparison.OrdinalIgnoreCase) && index != i)
                        {
                            handler.handleMessage(null, Res.getString(ResIDs.PROMOTION_NAME_USED_ERROR_MSG), null, 0, 0, MESSAGE_ERROR);
                            return false;
                        }
                    }
                }
            }
    
            // A null label is reported as an error; picking the current-state entry passes a
            // string, not null.
            if (label == null)
            {
                handler.handleMessage(null, Res.getString(ResIDs.PROMOTION_LABEL_ERROR_MSG), null, 0, 0, MESSAGE_ERROR);
                ret = false;
            }
            else
            {
                // -2 marks an unrecognised label object: the method returns false without a
                // message and leaves the state unchanged. -1 stands for the current-state entry
                // from getViewLabels.
                int labelID = - 2;
                if (label is com.tormelin.Label)
                {
                    labelID = ((com.tormelin.Label)label).getID();
                }
                else if (label is System.String && ((System.String)label).Equals(Res.getString(ResIDs.CURRENT_PROMOTION_STATE)))
                {
                    labelID = - 1;
                }
    
                if (labelID == - 2)
                    return false;
                modstate.setName(name);
                modstate.setDescription(desc);
                // The label is looked up by ID through the view of the state's own promotion
                // model.
                modstate.setLabel(modstate.getPromotionModel().getView().findLabel(labelID));
                ret = true;
            }
            return ret;
        }
    
        /// <summary>
        /// Resolves a label's display name: null means the current state; otherwise the cache is
        /// searched, then the server's label catalog is refreshed for that one ID and its primary
        /// descriptor used.
        /// </summary>
        public virtual System.String getLabelName(com.tormelin.Label label)
        {
            if (label == null)
                return Res.getString(ResIDs.CURRENT_PROMOTION_STATE);
            int labelID = label.getID();
            // With no cached labels (setView not yet called), the result is an empty string
            // without a catalog lookup.
            if (m_cachedLabels != null)
            {
                for (int i = 0; i < m_cachedLabels.Length; i++)
                    if (m_cachedLabels[i].getID() == labelID)
                        return m_cachedLabels[i].getName();
    
                // The label is not cached yet, so refresh it from the label catalog.
                com.tormelin.Server srv = m_view.getServer();
                com.tormelin.Type labelType = srv.getTypes().LABEL;
                com.tormelin.Catalog catalog = labelType.getCatalog();
                int[] ids = new int[]{labelID};
                // Refreshes the catalog entry before reading it, so a label created after the
                // cache was filled can still be named.
                catalog.refreshIDs(ids);
                Object lp = labelType.getCatalog().getPrimaryDescriptor(labelID);
                if (lp != null)
                    return (System.String)lp;
            }
            return EMPTY;
        }
    
        /// <summary>
        /// First entry is the current-state string, followed by the cached labels that are view
        /// labels; these are the two label forms modifyPromotionState accepts.
        /// </summary>
        public virtual java.util.Vector getViewLabels()
        {
            java.util.Vector labels = new java.util.Vector();
            labels.addElement(Res.getString(ResIDs.CURRENT_PROMOTION_STATE));
            if (m_cachedLabels != null)
            {
                for (int i = 0; i < m_cachedLabels.Length; i++)
                    if (m_cachedLabels[i].isViewLabel())
                        labels.addElement(m_cachedLabels[i]);
            }
            return labels;
        }
    
        /// <summary>
        /// Searches only the cached labels; returns null when none match or setView has not been
        /// called.
        /// </summary>
        public virtual com.tormelin.Label getLabel(int labelID)
        {
            if (m_cachedLabels != null)
            {
                for (int i = 0; i < m_cachedLabels.Length; i++)
                    if (m_cachedLabels[i].getID() == labelID)
                        return m_cachedLabels[i];
            }
            return null;
        }
    
        /// <summary>
        /// Saves the edited states, in their current order, as the view's promotion model and
        /// reloads them. A failure is reported through the handler and leaves the list as edited.
        /// </summary>
        public virtual bool updateModel(ErrorHandler handler)
        {
            if (m_model == null)
                return false;
            try
            {
                // The array follows the list order, so moves made in the table become the saved
                // order of the states.
                com.tormelin.PromotionState[] states = new com.tormelin.PromotionState[m_states.Count];
                m_states.CopyTo(states);
                m_model.setPromotionStates(states);
                m_model.update();
                // After a successful save, the list is rebuilt from the view's refreshed promotion
                // model.
                resetModel();
                return true;
            }
            catch (System.Exception e)
            {
                // The exception is wrapped for the handler; m_states and m_model are left as they
                // were.
                handler.handleError(null, null, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e), m_view, null, 0, 0, MESSAGE_ERROR);
                return false;
            }
        }
    
        /// <summary>
        /// Requires a view to be set; discards any unsaved edits in the working list.
        /// </summary>
        public virtual void  resetModel()
        {
            m_view.refreshPromotionModel();
            m_model = m_view.getPromotionModel();
            initModel();
        }
    
        private void  initModel()
        {
            // A new list is created rather than clearing the old one, so earlier references to the
            // old list are not changed.
            m_states = new ArrayList();
    
            com.tormelin.PromotionState[] states = m_model.getPromotionStates();
            for (int i = 0; i < states.Length; i++)
            {
                ((IList) m_states).Add(states[i]);
            }
        }
    
        public virtual int getRowCount()
        {
            if (m_states == null)
                return 0;
            return m_states.Count;
        }
    
        public virtual  int getColumnCount()
        {
            return COLUMN_COUNT;
        }
    
        public virtual ITableColumn getTableColumn(int col)
        {
            // No bounds check: column 0 is the state column and column 1 the label column.
            return m_columns[col];
        }
    
        public virtual Object getRowObject(int row)
        {
            if (m_states != null && row >= 0 && row < getRowCount())
            {
                return m_states[row];
            }
            return null;
        }
    
        private void  createColumns()
        {
            m_columns = new ITableColumn[COLUMN_COUNT];
            m_columns[STATE_INDEX] = new StateColumn(this);
            m_columns[LABEL_INDEX] = new LabelColumn(this);
        }

        private com.tormelin.View m_view;
        private ArrayList m_states;
        private com.tormelin.Label[] m_cachedLabels;
        private com.tormelin.PromotionModel m_model;
        /// <summary>
        /// Sets the size of m_columns; must be at least 2 because createColumns fills indices 0 and
        /// 1.
        /// </summary>
        private int COLUMN_COUNT = 2;
        private const int STATE_INDEX = 0;
        private const int LABEL_INDEX = 1;
        private ITableColumn[] m_columns;
    }
}
