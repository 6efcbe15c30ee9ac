/*
 * Shows a single-select table of enumerated values and their translations, backed by an
 * EnumTranslationTableModel that the table keeps and registers as its model. Setting values or a
 * display locale forwards to that model and then fires a structure change so the view rebuilds.
 * The selected row maps back to an integer code through the model's row object.
 */
namespace com.elrevia.tormelin.gui
{
    using System;
    
	using EnumTranslationTableModel = com.elrevia.tormelin.gui.model.EnumTranslationTableModel;
	using Translations = com.tormelin.Translations;
	public class EnumTranslationTable:Table
	{
		private void  InitBlock()
		{
			// The table itself is passed as the owner window for error dialogs raised through this
			// handler.
			m_handler = new ErrorHandlerImpl(this);
		}
		private const  String  EMPTY="";
		private const  String  UNDEFINED_VALUE="";
		
		private EnumTranslationTableModel m_translationModel;
		private com.elrevia.tormelin.gui.model.ErrorHandler m_handler;
		public EnumTranslationTable()
        {
            InitBlock();
            m_translationModel = null;
            setTranslationModel(new EnumTranslationTableModel());
			setMultiSelect(false);
		}
		
		public virtual void  setTranslationModel(EnumTranslationTableModel model)
		{
			// The field is assigned before setModel so later getters and forwarding setters reach
			// the same model the view displays.
			m_translationModel = model;
			setModel(m_translationModel);
			fireStructureChanged();
		}
		
		public virtual EnumTranslationTableModel getTranslationModel()
		{
			return m_translationModel;
		}
		
		public virtual Translations getTranslationsForCode(int code)
		{
			return m_translationModel.getTranslationsForCode(code);
		}
		
		public virtual void  setEnumValues(com.tormelin.EnumeratedValue[] enums)
		{
			m_translationModel.setEnumValues(enums);
			fireStructureChanged();
		}
		
		public virtual void  setDisplayLocale(java.util.Locale l)
		{
			m_translationModel.setDisplayLocale(l);
			fireStructureChanged();
		}
		
		/// <summary> Returns the code of the currently selected enumerated value,
		/// or -1 unless exactly one row is selected
		/// </summary>
		public virtual int getSelectedEnumCode()
		{
			int[] arr = getSelectedRows();
			if (arr != null && arr.Length == 1)
			{
				int row = arr[0];
				if (row == - 1)
					return - 1;
				// The cast relies on the model storing each row object as a java.lang.Integer; for
				// example, selecting only row 2 returns the int held by the model's row object for
				// row 2.
				return ((java.lang.Integer) m_translationModel.getRowObject(row)).intValue();
			}
			return - 1;
		}
		
		public override void  startSelection()
		{
			// stub;
		}
		
		public override void  gatherSelection(System.Object o)
		{
			// stub;
		}
		
		public override void  endSelection()
		{
			// stub;
		}

	}
}
