using System;
namespace com.elrevia.tormelin.gui.model
{
	/// <summary> This is a model class used to present a list of enumerated valeues.
	/// @since TormeLin SDK 5.2
	/// 
	/// </summary>
	/// <seealso cref="OptionPropertyEditorModel">
	/// </seealso>
	/// <seealso cref="com.elrevia.tormelin.common.enum.EnumProperty">
	/// </seealso>
	/// <seealso cref="com.elrevia.tormelin.common.enum.EnumeratedValue">
	/// </seealso>
    [com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Comparator;")]
    public class EnumPropertyEditorModel:ComboPropertyEditorModel, java.util.Comparator
    {
        // Constant to declare the class we expected to get for setProperty
        private const System.String PROP_NOT_ENUM_EXCEPTION = "property is not of type enumerated: ";

        // Constant for a blank selection
        private const int BLANK_SELECTION = - 1;

        // Constant to display for a blank selection
        private const System.String BLANK_SELECTION_DISPLAY = " ";

        // Property for which we list choices
        private com.tormelin.EnumeratedProperty m_prop;
        
        /// <summary> Default constructor setting up a combo without options.
        /// </summary>
        public EnumPropertyEditorModel()
        {
        }
        
        /// <summary> Basic constructor.
        /// 
        /// </summary>
        /// <param name="prop">The EnumeratedProperty whose values will be shown in this combo.
        /// </param>
        /// <param name="initialValue">The value for which we should select the first instance
        /// of in this combo.
        /// </param>
        public EnumPropertyEditorModel(com.tormelin.Property prop, int[] initialValue):base(initialValue, false)
        {
            if (!(prop is com.tormelin.EnumeratedProperty))
                throw new java.lang.IllegalArgumentException(PROP_NOT_ENUM_EXCEPTION + prop.getName());
            m_prop = (com.tormelin.EnumeratedProperty) prop;
        }
        
        /// <summary> Basic constructor for a single initial value.</summary>
        public EnumPropertyEditorModel(com.tormelin.Property prop, int initialValue):this(prop, new int[]{initialValue}, false)
        {
        }

        /// <summary> Single initial value, sorting the enumerated values if asked.</summary>
        public EnumPropertyEditorModel(com.tormelin.Property prop, int initialValue, bool sort):this(prop, new int[]{initialValue}, sort)
        {
        }

        /// <summary> Constructor that lets you specify whether to sort the enumerated values.
        /// 
        /// </summary>
        /// <param name="prop">The EnumeratedProperty whose values will be shown in this combo.
        /// </param>
        /// <param name="initialValue">The value for which we should select the first instance
        /// of in this combo.
        /// </param>
        /// <param name="sort">True to sort the enumerated values, false otherwise.
        /// @since TormeLin SDK 5.2
        /// 
        /// </param>
        public EnumPropertyEditorModel(com.tormelin.Property prop, int[] initialValue, bool sort):base(initialValue, sort)
        {
            if (!(prop is com.tormelin.EnumeratedProperty))
                throw new java.lang.IllegalArgumentException(PROP_NOT_ENUM_EXCEPTION + prop.getName());

            m_prop = (com.tormelin.EnumeratedProperty) prop;
        }
        
        /// <summary> Compare the getDisplayName() of two EnumeratedValue objects.</summary>
        public virtual int compare(System.Object e1, System.Object e2)
        {
            System.String name1 = ((com.tormelin.EnumeratedValue) e1).getDisplayName();
            System.String name2 = ((com.tormelin.EnumeratedValue) e2).getDisplayName();

            // Ordinal comparison: case-sensitive and culture-independent.
            return System.String.CompareOrdinal(name1, name2);
        }
        
        /// <summary> This method sets the enumerated property part of 
        /// this editor model.
        /// 
        /// </summary>
        /// <param name="prop">
        /// </param>
        public virtual void  setProperty(com.tormelin.Property prop)
        {
            if (!(prop is com.tormelin.EnumeratedProperty))
                throw new java.lang.IllegalArgumentException(PROP_NOT_ENUM_EXCEPTION + prop.getName());

            m_prop = (com.tormelin.EnumeratedProperty) prop;
        }
        public virtual com.tormelin.Property getProperty()
        {
            return m_prop;
        }
        
        /// <summary> This method overrides the base class to perform the sorting and blank
        /// line insertion if specified.
        /// 
        /// </summary>
        /// <returns> The possible values to be represented in this property.
        /// </returns>
        public override int[] getAllPossibleValues()
        {
            com.tormelin.EnumeratedValue[] values = m_prop.getAllValues();
            // The sort runs on the array returned by getAllValues and reorders it in place.
            values = sortEnumeratedValues(values);
            
            System.Collections.ArrayList integers = new System.Collections.ArrayList();
            System.Collections.ArrayList currentList = new System.Collections.ArrayList();

            int[] getInitList = getInitialValue();
            for (int i = 0; i < getInitList.Length; ++i)
                currentList.Add(getInitList[i]);

            // The blank entry, code -1, comes first in the list when blank selection is enabled.
            if (m_blankSelection)
            {
                com.tormelin.EnumeratedValue noneValue = new com.tormelin.EnumeratedValue(BLANK_SELECTION, BLANK_SELECTION_DISPLAY);
                int noneCode = noneValue.getCode();
                integers.Add(noneCode);
            }
            
            for (int i = 0; i < values.Length; ++i)
            {
                com.tormelin.EnumeratedValue val = values[i];
                int valCode = val.getCode();
                // Disabled values stay in the list only if they are among the initial values, so
                // existing selections can still be shown.
                if (!val.isDisabled())
                    integers.Add(valCode);
                else 
                {
                    if (currentList.Contains(valCode))
                        integers.Add(valCode);
                }
            }
            
            int[] ret = new int[integers.Count];
            for (int i = 0; i < integers.Count; ++i)
                ret[i] = ((System.Int32) integers[i]);
            
            return ret;
        }

        /// <summary> Sorts the enumerated values by their sort order.
        /// </summary>
        /// <param name="evs">Enumerated values to sort</param>
        /// <returns>The same enumerated value instances in sort order</returns>
        public static com.tormelin.EnumeratedValue[] sortEnumeratedValues(com.tormelin.EnumeratedValue[] evs)
        {            
            EnumSorter es = new EnumSorter();
            // Arrays.sort is stable, so values with equal sort order keep the order getAllValues
            // returned them in.
            java.util.Arrays.sort((System.Object[]) evs, es);
            return evs;
        }

        /// <summary> 
		/// This nested class helps in sorting the list of enumerated values.
		///
		/// @since TormeLin SDK 5.3 Build 300
		/// </summary>
        [com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Comparator;")]
        private class EnumSorter : java.util.Comparator
        {
            public virtual int compare(System.Object e1, System.Object e2)
            {
                int sort1 = ((com.tormelin.EnumeratedValue) e1).getSortOrder();
                int sort2 = ((com.tormelin.EnumeratedValue) e2).getSortOrder();
                
                if (sort1 < sort2)
                    return - 1;
                else if (sort1 == sort2)
                    return 0;
                
                return 1;
            }
        }
        
        /// <summary> This method gets the icon associated with the specified enumerated value, 
        /// 
        /// </summary>
        /// <seealso cref="com.elrevia.tormelin.gui.view.ItemPropertyIcons#getItemEnumIcon">
        /// </seealso>
        public override com.elrevia.tormelin.gui.view.IconInfo getValueIcon(int enumValue)
        {
            return com.elrevia.tormelin.gui.view.ItemPropertyIcons.getItemEnumIcon(m_prop, enumValue);
        }
        
        /// <summary> This method looks up the displayName corresponding to the specified 
        /// enumerated value.
        /// 
        /// </summary>
        /// <param name="value"> The enumerated value being requested.
        /// </param>
		[com.ms.vjsharp.cor.JavaFlags(4)]
        public override System.String getValueDisplay(int value)
        {
            // -1 is not a real enumerated code, so it is caught here before the lookup in the
            // property.
            if (value == BLANK_SELECTION)
                return BLANK_SELECTION_DISPLAY;
            
            com.tormelin.EnumeratedValue enumValue = m_prop.findValue(value);
            
            return getValueDisplay(enumValue);
        }
        
        /// <summary> This method looks up the displayName corresponding to the specified 
        /// enumerated value.
        /// 
        /// </summary>
        /// <param name="ev"> The enumerated value being requested.
        /// </param>
        public static System.String getValueDisplay(com.tormelin.EnumeratedValue ev)
        {
            if (ev == null)
                return System.String.Empty;

            System.String indent = System.String.Empty;

            // Three spaces of indent per hierarchy level. Example: depth 2 gives six spaces before
            // the name.
            int level = ev.getDepthInHierarchy();

            for (int i = 0; i < level;++i)
                indent = indent + "   ";

            return indent + ev.getDisplayName();
        }
    }
}
