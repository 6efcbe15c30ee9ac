/*
 * Sorts projects, views or folders by name for the shared QuickSort utility. Names are compared
 * with the locale collator from L10N when one is available, otherwise by a lowercase ordinal
 * comparison. Two objects of different kinds, or of any other type, compare as equal.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{
    public class ProjectViewFolderSortCompare : com.tormelin.util.SortCompare
    {
        /// <summary>
        /// May be null; each comparison then falls back to a lowercase ordinal comparison instead
        /// of collation.
        /// </summary>
        private java.text.Collator m_collator;

        public ProjectViewFolderSortCompare()
        {
            m_collator = L10N.getCollator();
        }
    
        /// <summary>
        /// Handles all three kinds because compareProjects branches on the runtime type of both
        /// arguments.
        /// </summary>
        public virtual int compare(Object a, Object b)
        {
            return compareProjects(a, b);
        }
    
        /// <summary>
        /// Both arguments must be the same one of the three kinds; a Project against a View returns
        /// 0, so mixed arrays keep no defined order between kinds.
        /// </summary>
        public virtual int compareProjects(Object a, Object b)
        {
            if ((a is com.tormelin.Project) && (b is com.tormelin.Project))
            {
                com.tormelin.Project project1 = (com.tormelin.Project)a;
                com.tormelin.Project project2 = (com.tormelin.Project)b;
    
                String name1 = project1.getName();
                String name2 = project2.getName();
    
                if (m_collator == null)
                {
                    // Lower-cases both names with the current culture and then compares ordinally,
                    // so "apple" sorts before "Banana" because "apple" is less than "banana"; only
                    // the sign of the result matters.
                    return System.String.Compare((System.String)name1.ToLower(System.Globalization.CultureInfo.CurrentCulture), (System.String)name2.ToLower(System.Globalization.CultureInfo.CurrentCulture), System.StringComparison.Ordinal);
                }
    
                return m_collator.compare(name1, name2);
            }
            else if ((a is com.tormelin.View) && (b is com.tormelin.View))
            {
                com.tormelin.View view1 = (com.tormelin.View)a;
                com.tormelin.View view2 = (com.tormelin.View)b;
    
                String name1 = view1.getName();
                String name2 = view2.getName();
    
                if (m_collator == null)
                {
                    return System.String.Compare((System.String)name1.ToLower(System.Globalization.CultureInfo.CurrentCulture), (System.String)name2.ToLower(System.Globalization.CultureInfo.CurrentCulture), System.StringComparison.Ordinal);
                }
    
                return m_collator.compare(name1, name2);
            }
            else if ((a is com.tormelin.Folder) && (b is com.tormelin.Folder))
            {
                com.tormelin.Folder folder1 = (com.tormelin.Folder)a;
                com.tormelin.Folder folder2 = (com.tormelin.Folder)b;
    
                String name1 = folder1.getName();
                String name2 = folder2.getName();
    
                if (m_collator == null)
                {
                    return System.String.Compare((System.String)name1.ToLower(System.Globalization.CultureInfo.CurrentCulture), (System.String)name2.ToLower(System.Globalization.CultureInfo.CurrentCulture), System.StringComparison.Ordinal);
                }
    
                return m_collator.compare(name1, name2);
            }       
    
            // not supported.
            return 0;
        }
    }
}
