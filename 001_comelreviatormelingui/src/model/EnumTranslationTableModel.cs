/*
 * Backs a three-column table for editing the display-name translations of enumerated values: enum
 * code, default translation, and the translation in the chosen display locale. setEnumValues loads
 * the values into a hashtable keyed by code and into a sorted code array. That array's order
 * defines the rows, and each row object is the boxed code. The nested column classes take the
 * boxed code from getRowObject and call the model's private getters, so every cell lookup goes
 * through the same hashtable. setDisplayLocale picks the locale that the third column shows and
 * that setTranslation writes to, so it must be called before any edit.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{
    using com.elrevia.tormelin.gui.model.action;
    using com.tormelin;
    using com.tormelin.util;
    using com.elrevia.tormelin.gui.util;

    /// <include file='doc/EnumTranslationTableModel.xml' path='doc/class[@name="EnumTranslationTableModel"]/*' />
    public class EnumTranslationTableModel : com.elrevia.tormelin.gui.model.ITableModel
    {
        #region Public Methods

        /// <include file='doc/EnumTranslationTableModel.xml' path='doc/member[@name="EnumTranslationTableModel.EnumTranslationTableModel"]/*' />
        public EnumTranslationTableModel()
            : base()
        {
            // Starts with no rows and no locale. The columns are built once here and reused after
            // every later setEnumValues call.
            this.m_codes = new int[0];
            this.m_locale = null;
            this.m_enums = new Hashtable();
            this.fixColumns();
        }

        /// <include file='doc/EnumTranslationTableModel.xml' path='doc/member[@name="EnumTranslationTableModel.setEnumValues"]/*' />
        public virtual void setEnumValues(EnumeratedValue[] enums)
        {
            // Clearing both structures first means each call replaces the previous set entirely; a
            // null array leaves the table with zero rows.
            this.m_enums.clear();
            this.m_codes = new int[0];
            if (enums != null)
            {
                this.m_codes = new int[enums.Length];
                for (int i = 0; i < enums.Length; i++)
                {
                    EnumeratedValue value = enums[i];
                    this.m_codes[i] = value.getCode();
                    // Duplicate codes keep two entries in m_codes but only the last value in the
                    // hashtable. For example, codes {3, 1, 3} give rows 1, 3, 3, and both code-3
                    // rows show the later value.
                    this.m_enums.put(new java.lang.Integer(value.getCode()), value);
                }
            }
            // Rows are ordered by ascending code whatever the input order, e.g. codes {5, 2, 9}
            // become rows 2, 5, 9. getRowObject and getRowCount both read this sorted array.
            QuickSort.sortInts(this.m_codes);
        }

        /// <include file='doc/EnumTranslationTableModel.xml' path='doc/member[@name="EnumTranslationTableModel.getTranslationsForCode"]/*' />
        public virtual Translations getTranslationsForCode(int code)
        {
            // Expects a code loaded by setEnumValues, since the looked-up value is dereferenced
            // without a null check.
            return ((EnumeratedValue)this.m_enums.get(new java.lang.Integer(code))).getDisplayNameTranslations();
        }

        /// <include file='doc/EnumTranslationTableModel.xml' path='doc/member[@name="EnumTranslationTableModel.setDisplayLocale"]/*' />
        public virtual void setDisplayLocale(java.util.Locale l)
        {
			this.m_locale = l;
        }

        /// <include file='doc/EnumTranslationTableModel.xml' path='doc/member[@name="EnumTranslationTableModel.setTranslation"]/*' />
        public virtual void setTranslation(int code, String txt, ErrorHandler handler)
        {
            Translations t = this.getTranslationsForCode(code);
            // Null or empty text means clear. For the invariant locale, the handler receives an
            // error message and nothing changes. For any other locale, that locale's entry is
            // removed from the value's Translations. Non-empty text is stored under the current
            // display locale, which must be set because Equals is called on it.
            if (txt == null || txt.Length == 0)
            {
                if (this.m_locale.Equals(INVARIANT))
                    handler.handleMessage(null, Res.getString(ResIDs.EMPTY_TRANSLATION_TEXT_ERR),
                                          null, 0, 0, 0);
                else
                    t.removeLocale(this.m_locale);
            }
            else
                t.setTranslation(this.m_locale, txt);
        }
        #endregion

        #region ITableModel Members

        /// <include file='doc/ITableModel.xml' path='doc/member[@name="ITableModel.getRowCount"]/*' />
        public virtual int getRowCount()
        {
            return this.m_codes.Length;
        }

        /// <include file='doc/ITableModel.xml' path='doc/member[@name="ITableModel.getColumnCount"]/*' />
        public virtual int getColumnCount()
        {
            return 3;
        }

        /// <include file='doc/ITableModel.xml' path='doc/member[@name="ITableModel.getTableColumn"]/*' />
        public virtual com.elrevia.tormelin.gui.model.ITableColumn getTableColumn(int col)
        {
            return this.m_columns[col];
        }

        /// <include file='doc/ITableModel.xml' path='doc/member[@name="ITableModel.getRowObject"]/*' />
        public virtual Object getRowObject(int row)
        {
            // An out-of-range row yields null, which every column renders as an empty string.
            if ((row >= 0) && (row < this.m_codes.Length))
                return new java.lang.Integer(this.m_codes[row]);
            return null;
        }
        #endregion

        #region Private Methods

        private String getDefault(int code)
        {
            Translations t = this.getTranslationsForCode(code);
            return t.getDefault();
        }

        private String getLocal(int code)
        {
            // With no display locale, the translation column shows empty text instead of looking
            // anything up.
            if (this.m_locale == null)
                return EMPTY;
            Translations t = this.getTranslationsForCode(code);
            return t.getTranslation(this.m_locale);
        }

        private bool isDisabled(int code)
        {
            bool expression = true;
            EnumeratedValue value = (EnumeratedValue)this.m_enums.get(new java.lang.Integer(code));
            // A code counts as disabled only when its value exists and isEnabled returns false.
            // Unknown codes are treated as enabled.
            return value != null && value.isEnabled() != expression;
        }

        private void fixColumns()
        {
            // The order of this array is the table's column order, and its size must agree with
            // the fixed 3 returned by getColumnCount.
            this.m_columns = new com.elrevia.tormelin.gui.model.ITableColumn[3];
            this.m_columns[0] =
                new EnumCodeColumn(this);
            this.m_columns[1] =
                new DefaultTranslationColumn(this);
            this.m_columns[2] =
				new TranslationColumn(this);
        }
        #endregion

        #region Columns

        /// <summary>
        /// Shows the numeric code. It uses the disabled-value resource pattern when the code is
        /// disabled and a plain {0} pattern otherwise, so enabled code 7 displays as 7. As nested
        /// classes, the columns can call the model's private methods, which is how every column
        /// reads its cells.
        /// </summary>
        public class EnumCodeColumn : com.elrevia.tormelin.gui.model.ITableColumn
        {
            public EnumCodeColumn(EnumTranslationTableModel model)
            {
                this.m_model = model;
            }

            public virtual String getDisplayValue(Object rowObject)
            {
                if (rowObject != null && rowObject is java.lang.Integer)
                {
                    int code = ((java.lang.Integer)rowObject).intValue();
                    String format = this.m_model.isDisabled(code) ? Res.getString(ResIDs.DISABLED_ENUM_DISPLAY) : "{0}"; //NOI18N
                    return java.text.MessageFormat.format(format, new Object[] { new java.lang.Integer(code) });
                }
                return EMPTY;
            }

            public virtual String getColumnDisplayName()
            {
                return Res.getString(ResIDs.ENUM_CODE_COLUMN_NAME);
            }

            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }

            public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(Object rowObject)
            {
                return null;
            }

            public virtual bool isBold(Object rowObject)
            {
                return false;
            }

            private EnumTranslationTableModel m_model;
        }

        /// <summary>
        /// Shows the default translation of the value whose boxed code is the row object;
        /// non-Integer or null row objects give empty text.
        /// </summary>
        public class DefaultTranslationColumn : com.elrevia.tormelin.gui.model.ITableColumn
        {
            public DefaultTranslationColumn(EnumTranslationTableModel model)
            {
                this.m_model = model;
            }

            public virtual String getDisplayValue(Object rowObject)
            {
                if (rowObject != null && rowObject is java.lang.Integer)
                {
                    int code = ((java.lang.Integer)rowObject).intValue();
                    return this.m_model.getDefault(code);
                }
                return EMPTY;
            }

            public virtual String getColumnDisplayName()
            {
                return Res.getString(ResIDs.DEFAULT_TRANSLATION_COLUMN);
            }

            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }

            public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(Object rowObject)
            {
                return null;
            }

            public virtual bool isBold(Object rowObject)
            {
                return false;
            }

            private EnumTranslationTableModel m_model;
        }

        /// <summary>
        /// Shows the translation for the current display locale. This is the text that
        /// setTranslation changes.
        /// </summary>
        public class TranslationColumn : com.elrevia.tormelin.gui.model.ITableColumn
        {
            public TranslationColumn(EnumTranslationTableModel model)
            {
                this.m_model = model;
            }

            public virtual String getDisplayValue(Object rowObject)
            {
                if (rowObject != null && rowObject is java.lang.Integer)
                {
                    int code = ((java.lang.Integer)rowObject).intValue();
                    return this.m_model.getLocal(code);
                }
                return EMPTY;
            }

            public virtual String getColumnDisplayName()
            {
                return Res.getString(ResIDs.TRANSLATION_COLUMN);
            }

            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }

            public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(Object rowObject)
            {
                return null;
            }

            public virtual bool isBold(Object rowObject)
            {
                return false;
            }

            private EnumTranslationTableModel m_model;
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Sorted codes, one per row, indexed by row number.
        /// </summary>
        private int[] m_codes;
		private java.util.Locale m_locale;
        /// <summary>
        /// Maps boxed codes to their EnumeratedValue objects; it is the single source for every
        /// column's cell values.
        /// </summary>
        private Hashtable m_enums;
        private com.elrevia.tormelin.gui.model.ITableColumn[] m_columns;
        #endregion

        #region CLASS FIELDS
        private const String EMPTY = ""; //NOI18N
		/// <summary>
		/// Locale with empty language, country and variant. setTranslation compares against it to
		/// refuse clearing a translation.
		/// </summary>
		private static readonly java.util.Locale INVARIANT = new java.util.Locale("", "", "");
        #endregion
    }
}
