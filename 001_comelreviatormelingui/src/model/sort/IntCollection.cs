namespace com.elrevia.tormelin.gui.model.sort
{
    using System.Runtime.CompilerServices;

    using System;
    using com.elrevia.tormelin.gui.model.sort;
    using com.tormelin;
    using com.tormelin.util;

    using java.lang;
    using System = global::System;
    /// <summary>
    /// Computes one int sort key per list row at construction. compareDest then compares those keys
    /// by row index.
    /// </summary>
    public class IntCollection : com.elrevia.tormelin.gui.model.sort.PropertySortCollection
    {
        private int[] m_dest;
        private bool m_ascending;

        public IntCollection(ViewMemberList list, com.tormelin.Filter.Grouping info, Property prop) : base(list, info, prop)
        {
            m_ascending = true;

            m_ascending = info.isAscending();
            int len = list.size();
            m_dest = new int[len];
            // Status is tested before the general EnumeratedProperty branch. Swapping these tests
            // would route status through the generic branch.
            if (prop is File.Type.StatusProperty)
            {
                // special logic applied for status sorting
                EnumeratedValue[] allValues = ((EnumeratedProperty) prop).getAllValues();
                int knownStatusCount = allValues.Length;
                // Three extra slots cover status codes missing from getAllValues. For these, the
                // sort order is the code itself.
                int maxInt = (knownStatusCount + 3);
                int[] values = new int[maxInt];
                int[] sortOrders = new int[maxInt];
                for (int i = allValues.Length - 1; i >= 0; i--)
                {
                    values[i] = allValues[i].getCode();
                    sortOrders[i] = allValues[i].getSortOrder();
                }
                values[knownStatusCount] = SDKDisplayNames.FILE_STATUS_MODIFIED_AND_DELETED_REMOTELY;
                values[knownStatusCount + 1] = SDKDisplayNames.FILE_STATUS_DELETED_REMOTELY;
                values[knownStatusCount + 2] = SDKDisplayNames.FILE_STATUS_DELETED_LOCALLY;
                sortOrders[knownStatusCount] = SDKDisplayNames.FILE_STATUS_MODIFIED_AND_DELETED_REMOTELY;
                sortOrders[knownStatusCount + 1] = SDKDisplayNames.FILE_STATUS_DELETED_REMOTELY;
                sortOrders[knownStatusCount + 2] = SDKDisplayNames.FILE_STATUS_DELETED_LOCALLY;

                int[] sortArray = new int[maxInt];
                int i2 = maxInt;
                // Builds a direct table from code to sortOrder, valid only if every code lies in
                // 0..maxInt-1. The first code out of range stops the loop with i2 >= 0 and selects
                // the scan path.
                while (--i2 >= 0)
                {
                    int value_Renamed = values[i2];
                    if (value_Renamed < 0 || value_Renamed >= maxInt)
                    {
                        // this should not happen / legacy / protective logic
                        // immediately fall-through to next loop (much less efficient
                        // so optimized away to given sortOrder construction path)
                        break;
                    }
                    // if we have not fallen through the Loop to this line then we can optimize on the sortOrders:
                    sortArray[value_Renamed] = sortOrders[i2];
                }
                // i2 reaches -1 only when every code fits the table. Table slots that no code
                // fills keep sort order 0.
                if (i2 == - 1)
                {
                    // quickest code path: we have not fallen out of the above loop (so arrays are valid and efficient, such as Integer.MIN_VALUE does not occur)
                    // hence bypass all the checks the code below needs to perform
                    for (int i = 0; i < len; i++)
                    {
                        int sortOrder;
                        try
                        {
                            File fileMember = (File) list.getAt(i);
                            var status = fileMember.getStatus();
                            int value = SDKDisplayNames.getNewStatusIntegerValue(fileMember, status);
                            // A code of -1, or any exception, gets sortArray.Length. That key is
                            // past every real sort order when those orders are smaller than the
                            // array length.
                            if (value == - 1)
                                sortOrder = (sortArray.Length);
                            else
                                sortOrder = sortArray[value];
                        }
                        catch (System.Exception e)
                        {
                            sortOrder = sortArray.Length; /* unmanaged */
                        }
                        m_dest[i] = sortOrder;
                    }
                }
                else
                {
                    // have to do scans!
                    for (int i = 0; i < len; i++)
                    {
                        // Codes with no match, and failures, keep values.Length as their key.
                        int sortOrder = values.Length; // unmanaged: is really just the sort order + 1
                        try
                        {
                            File fileMember = (File) list.getAt(i);
                            var status = fileMember.getStatus();
                            int value = SDKDisplayNames.getNewStatusIntegerValue(fileMember, status);
                            for (int j = 0; j < values.Length; j++)
                                if (values[j] == value)
                                {
                                    sortOrder = sortOrders[j];
                                    break;
                                }
                        }
                        catch (System.Exception e)
                        {
                        }
                        m_dest[i] = sortOrder;
                    }
                }
            }
            else if (prop is EnumeratedProperty)
            {
                // special logic applied for all enumerated values
                EnumeratedValue[] allValues = ((EnumeratedProperty) prop).getAllValues();
                int maxInt = allValues.Length;
                int[] values = new int[maxInt];
                int[] sortOrders = new int[maxInt];
                for (int i = allValues.Length - 1; i >= 0; i--)
                {
                    values[i] = allValues[i].getCode();
                    sortOrders[i] = allValues[i].getSortOrder();
                }

                // if the sort order values are quite small numbers or mostly continuous
                // the following we will result in the most efficient access
                // optimized for |sortOrder| << sortOrder.ToString().length (typically the case)
                // this optimizes for O(1) access!  In court of law, we dare not say O(n) here but it is close. Scanning the array is quite fast.
                int[] sortArray = new int[maxInt];
                int i2 = maxInt;
                while (--i2 >= 0)
                {
                    int value_Renamed = values[i2];
                    // Unlike the status branch, the bound here is allValues.Length, with no extra
                    // slots.
                    if (value_Renamed < 0 || value_Renamed >= allValues.Length)
                    {
                        // this should not happen / legacy / protective logic
                        // immediately fall-through to next loop (much less efficient
                        // so optimized away to given sortOrder construction path)
                        break;
                    }
                    // if we have not fallen through the Loop to this line then we can optimize on the sortOrders:
                    sortArray[value_Renamed] = sortOrders[i2];
                }
                if (i2 == - 1)
                {
                    // quickest code path: we have not fallen out of the above loop (so arrays are valid and efficient, such as Integer.MIN_VALUE does not occur)
                    // hence bypass all the checks the code below needs to perform
                    for (int i = 0; i < len; i++)
                    {
                        int value_Renamed_1;
                        int sortOrder;
                        try
                        {
                            TypedResource fileMember = (TypedResource) list.getAt(i);
                            value_Renamed_1 = fileMember.getIntegerValue(prop);
                            if (value_Renamed_1 == - 1)
                                sortOrder = (sortArray.Length);
                            else
                                sortOrder = sortArray[value_Renamed_1];
                        }
                        catch (System.Exception e)
                        {
                            sortOrder = sortArray.Length;
                        }
                        m_dest[i] = sortOrder;
                    }
                }
                else
                {
                    // have to do scans!
                    for (int i = 0; i < len; i++)
                    {
                        int sortOrder = values.Length; // unmanaged: is really just the sort order + 1
                        try
                        {
                            TypedResource fileMember = (TypedResource) list.getAt(i);
                            int value_Renamed_1 = fileMember.getIntegerValue(prop);
                            for (int j = 0; j < values.Length; j++)
                                if (values[j] == value_Renamed_1)
                                {
                                    sortOrder = sortOrders[j];
                                    break;
                                }
                        }
                        catch (System.Exception e)
                        {
                        }
                        m_dest[i] = sortOrder;
                    }
                }
            }
            else if (prop is ObjectProperty)
            {
                // this is for status enumerations which are in the File table (which is invoked for folders as well as its overridden by the above!)
                for (int i = 0; i < len; i++)
                {
                    System.Object result;
                    result = list.getAt(i).getValue(prop);
                    // Null gets -1. A result that is neither null nor a TypedResource keeps the
                    // default key 0.
                    if (result == null)
                        m_dest[i] = (- 1);
                    if (result is TypedResource) // latest file, label, component etc. or possibly even View or Filter but not too sure about File Status
                        m_dest[i] = ((TypedResource) result).getID();
                }
            }
            // keep the following for advanced sorting of any link!! as we are processing VMIDs in here!
            else if (prop is ChangePackage.Type.ProcessItemProperty)
            {
                for (int i = 0; i < len; i++) {
                    LinkValue link=(LinkValue)list.getAt(i).getValue(prop);
                    // An empty link sorts with key -1, the same as any real link whose VMID is -1.
                    int vmid=-1; // I still don't really know if this is the best choice for empty link values!@(negative VMIDs are indeed possible in 1-way links)
                    if (link!=null)
                        vmid=link.getVMID();
                    m_dest[i] = vmid;
                }
            }
            else
            {
                // A null value or a value that is not an Integer falls back to 0.
                for (int i = 0; i < len; i++)
                {
                    int value_Renamed = 0;
                    try
                    {
                        value_Renamed = ((Integer) list.getAt(i).getValue(prop)).intValue();
                    }
                    catch (System.Exception e)
                    {
                    }
                    m_dest[i] = value_Renamed;
                }
            }
        }

        public override void  reorder(Integer[] map)
        {
            int[] new_dest = new int[map.Length];
            for (int i=0; i<map.Length; i++)
                new_dest[i] = m_dest[map[i].intValue()];
            m_dest = new_dest;
        }
        public override int compareDest(int x, int y)
        {
            if (m_ascending)
                return m_dest[x] - m_dest[y];
            return m_dest[y] - m_dest[x];
        }
    }
}
