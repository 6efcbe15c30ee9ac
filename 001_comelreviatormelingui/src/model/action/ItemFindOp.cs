/*
 * Finds an item in a container whose property text contains a search string, and selects it.
 * m_type holds the mode: find opens a dialog, while next and previous reuse the search stored in
 * the container's FindContext. actionStarted does all the work. It picks the start position and
 * the properties, shows the dialog when needed, and stores the settings back. It then scans one
 * item at a time toward the end of the list, selecting the first match. The per-item hooks are
 * no-ops, and no progress dialog is used.
 */
using System;
using com.tormelin;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui.model.action
{
	public partial class ItemFindOp : MultiItemsOperation
	{
		private const String EMPTY_STRING = "";
		private const String FIND = "find";
		private const String FIND_NEXT = "next";
		private const String FIND_PREVIOUS = "previous";

		private String m_type;

		public ItemFindOp ()
		{
			m_type = FIND;
		}
		public ItemFindOp (bool forward)
		{
			// This first value is always overwritten: true gives next, false gives previous.
			m_type = FIND;
			if (forward)
				m_type = FIND_NEXT;
			else
				m_type = FIND_PREVIOUS;
		}
		public override String getID ()
		{
			return "tormelin.item.find";
		}
		/*protected*/
		public override bool useProgressDialog()
		{
			return false;
		}
		/*protected*/
		public override String getSkippedMessage()
		{
			return EMPTY_STRING;
		}
		/*protected*/
		public override bool isItemEnabled (ViewMember item)
		{
			return true;
		}
		/*protected*/
		public override bool isEnabledForROView()
		{
			return true;
		}
		/*protected*/
		public override bool isEnabled (ItemContainer c, ErrorHandler h)
		{
			return true;
		}
		/*protected*/
		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			// Containers that are not searchable return false without acting.
			if (c is ISearchable)
			{
				ISearchable search = (ISearchable)c;
				FindContext fc = search.getFindContext();
				String findStr = fc.getFindText();
				Property[] findProps = fc.getFindProps();
				bool matchCase = fc.getMatchCase();
				bool forward = !m_type.Equals (FIND_PREVIOUS);
				IViewMembers all = c.getAllItems();
				IViewMembers selection = c.getSelectedItems();

				 // Searching starts at the selected row
				 int iStartPosition = 0;
				 // In find mode the start stays 0 until the dialog decides it.
				 if (m_type.Equals (FIND_NEXT))
					 iStartPosition = findStartPosition (all, selection, true);
				 else if (m_type.Equals (FIND_PREVIOUS))
					 iStartPosition = findStartPosition (all, selection, false);

				 // In find mode, or when nothing was stored, the properties are rebuilt. A
				 // filtered container uses its columns' properties, matched by ID; otherwise every
				 // property of the item type is used.
				 if (findProps == null || m_type.Equals (FIND))
				 {
					 com.tormelin.Type t = c.getItemType();
					 
					 if (c is IFilteredItems)
					 {						 
						 Filter.Column[] cols = ((IFilteredItems)c).getFilter().getColumns();
						 findProps = new Property[cols.Length];
						 for (int k = 0; k < cols.Length; k++)
						 {
							 int id = cols[k].getProperty().getID();
							 findProps[k] = t.getProperties().find (id);
						 }
					 }
					 else // not filtered, so search ALL properties
						 findProps = (Property[])t.getProperties().toArray(new Property[0]);
				 }

				 bool searchViaDlg = true;
				 // Next or previous with no earlier search text falls back to the dialog.
				 if (m_type.Equals (FIND) || findStr == null)
				 {
					FindComponent find = new FindComponent();
					find.setForward (forward);
					find.setProperties (findProps);

					if (m_type.Equals (FIND))
					{
						if (findStr != null)
							find.setFindText (findStr);

						Property[] oldProps = fc.getFindProps();
						// A single stored property is preselected as the field.
						if (oldProps != null && oldProps.Length == 1)
							find.setField (oldProps[0]);
						find.setMatchCase (matchCase);
					}

					// On cancel this is false, so nothing is stored or searched and the method
					// returns false.
					searchViaDlg = m_context.showOKCancel (find, (OkEnabler)null, c, 
						Res.getString (ResIDs.FIND_DIALOG_TITLE), find, Res.getActionInfo (ResIDs.FIND_DIALOG_FIND_BUTTON_ACTION));

					findStr = find.getFindText();
					forward = find.isForward();

					// With current set, the start is next to the selection in the chosen
					// direction; otherwise it is the first index forward, or the last backward.
					// For example, with 10 items backward it starts at 9.
					if (find.isCurrent())
						iStartPosition = findStartPosition (all, selection, forward);
					else
						iStartPosition = (!forward) ? (all.size() - 1) : 0;

					findProps = find.getProperties();
					matchCase = find.matchCase();
				 }
				 if (searchViaDlg) // don't do the search until the dialog is OK'd
				 {
					// Saved settings let later next and previous calls repeat this search.
					fc.setFindText (findStr);
					fc.setFindProps (findProps);
					fc.setMatchCase (matchCase);

					if (all.size() != 0)
					{
						// Backward scans step -1 down to -1, exclusive. Forward scans step 1 up to
						// the list size, exclusive. There is no wraparound: forward from 2 in 5
						// items checks 2, 3 and 4. A start already at the end checks nothing.
						int iEndPosition=-1;
						int iStep=-1;

						if (forward)
						{
							iStep = 1;
							iEndPosition = all.size();
						}

						// Searching starts at the selected row
						int findPosition = iStartPosition;

						// Work with a lower case version of the find string if match case is off
						String findStrMatchCase = (!matchCase) ? findStr.ToLower() : findStr;

						// Numeric properties are searched only when the text could be part of a
						// number. For example, "12.5" is searched there, but "abc" is not.
						bool isStrNumeric = isStringNumeric (findStrMatchCase);

						// The search stops at the end of the list.
						while (findPosition != iEndPosition)
						{
							ViewMember item = all.getAt(findPosition);

							// searching through property values
							for (int j = 0; j < findProps.Length; j++)
							{
								// numeric properties
								if (findProps[j] is IntegerProperty ||
									findProps[j] is LongIntegerProperty ||
									findProps[j] is DoubleProperty)
								{
									if (!isStrNumeric) // we need to make sure we're searching a number
										continue;

									// This is a substring match on the value's text: "3" matches a
									// value whose text is "130".
									String temp = item.getValue (findProps[j]).ToString();
									if (!matchCase)
										temp = temp.ToLower();
									if (temp.IndexOf (findStrMatchCase, StringComparison.Ordinal) != -1)
									{
										c.setSelectedItems (new ViewMemberList (item));
										return true;
									}
								}
								else // a string we can search
								{
									// Other properties are matched against their display text.
									String temp = SDKDisplayNames.getDisplayValue (item, findProps[j]);
									if (!matchCase)
										temp = temp.ToLower();
									if (temp.IndexOf (findStrMatchCase, StringComparison.Ordinal) != -1)
									{
										c.setSelectedItems (new ViewMemberList (item));
										return true;
									}
								}
							}
							findPosition += iStep;
						}
					}
					// The warning follows a full scan with no match, and also appears for an empty
					// list.
					m_context.showWarning (Res.formatKey (ResIDs.SEARCH_STRING_NOT_FOUND_MESSAGE, new Object[]{findStr}));
				}
			}
			return false;
		}
		/*protected*/
		public override void actionEnded (ItemContainer c, PostItemsOpEvent evt, ErrorHandler h)
		{
		}
		/*protected*/
		public override String getItemDisplayName (ViewMember item)
		{
			return Res.getString (ResIDs.FIND_ITEM_DISPLAY_NAME);
		}
		/*protected*/
		public override String getOperationDisplayName ()
		{
			return Res.getString (ResIDs.FIND_OPERATION_NAME);
		}
		/*protected*/
		public override int performSingleItemAction (ViewMember item, 
            bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
		{
			// Per-item work is unused here; the search happens in actionStarted.
			return 0;
		}
		/// <summary>
		/// Non-container contexts are ignored. The log line is written only when the container has
		/// an item type.
		/// </summary>
		public override void performAction(Object context, ErrorHandler h)
		{
			if (context is ItemContainer)
			{
				ItemContainer container = (ItemContainer)context;
				/*super.*/performItemsAction(container, h);
				TormeLinLogger logger  = TormeLinLogger.getDefaultLogger();
				if (((ItemContainer)context).getItemType() != null)
					logger.logMessage(getID() + " " + ((ItemContainer)context).getItemType().getDisplayName());
			}
		}
		/// <summary>
		/// Forward, the start is just after the last selected item, or 0. Backward, it is just
		/// before the first selected item, or the last index. Items are matched by reference. For
		/// example, with all=[A,B,C,D] and selection=[B,C], forward gives 3 and backward gives 0.
		/// </summary>
		private int findStartPosition (IViewMembers all, IViewMembers selection, 
			bool forward)
		{
			int pos;

			if (forward)
			{
				pos = 0;
				if (selection != null && all != null && selection.size() > 0)
				{
					ViewMember item = selection.getAt (selection.size()-1);
					for (int i = 0; i < all.size(); i++)
						if (all.getAt (i) == item)
						{
							// When the last item is selected this equals all.size(), so a forward
							// scan ends at once.
							pos = i+1;
							break;
						}
				}
			}
			else // backwards
			{
				pos = all.size() - 1;
				if (selection != null && all != null && selection.size() > 0)
				{
					ViewMember item = selection.getAt (0);
					for (int i = all.size() - 1; i >= 0; i--)
						if (all.getAt (i) == item)
						{
							// When the first item is selected this is -1, so a backward scan ends
							// at once.
							pos = i-1;
							break;
						}
				}
			}
			return pos;
		}
		/// <summary>
		/// True when the text can occur in a number's text: at least one digit, and nothing but
		/// digits, a decimal point or a minus sign.
		/// </summary>
		private bool isStringNumeric (String str)
		{
			bool digit = false;
			for (int i = 0; i < str.Length; i++)
			{
				char ch = str[i];
				if (Char.IsDigit (ch))
					digit = true;
				else if (ch != '.' && ch != '-')
					return false;
			}
			// For example, "-" or "." alone gives false, while "1.2.3" gives true.
			return digit;
		}
	}
}
