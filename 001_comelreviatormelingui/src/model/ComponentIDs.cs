/*
 * Holds string identifiers for the controls of a date-time chooser, a time chooser and a
 * query-editing dialog, so that code can refer to each control through one shared key.
 */
namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary>
	/// Carries no instance state; every member other than the constructor and the two object
	/// overrides is a compile-time constant.
	/// </summary>
	public class ComponentIDs
	{
		/// <summary>
		/// Each value spells its constant's name in camel case with an ID suffix, for example
		/// TIME_CHOOSER_HOURS_COMBO_ID gives "TimeChooserHoursComboID"; keep values distinct, since
		/// anything matching on the string could not tell two controls with the same value apart.
		/// </summary>
		public const System.String DATE_TIME_CHOOSER_DATE_BUTTON_ID = "DateTimeChooserDateButtonID";
		public const System.String TIME_CHOOSER_HOURS_COMBO_ID = "TimeChooserHoursComboID";
		public const System.String TIME_CHOOSER_MINUTES_COMBO_ID = "TimeChooserMinutesComboID";
		public const System.String TIME_CHOOSER_SECONDS_COMBO_ID = "TimeChooserSecondsComboID";
		public const System.String TIME_CHOOSER_AMPM_COMBO_ID = "TimeChooserAMPMComboID";
		/// <summary>
		/// Because these are const, their text is copied into each compiled caller, so a changed
		/// value reaches other assemblies only after they are rebuilt.
		/// </summary>
		public const System.String EDIT_QUERY_DIALOG_ID = "EditQueryDialogID";
		public const System.String EDIT_QUERY_DIALOG_VIEW_BUTTON_ID = "EditQueryDialogViewButtonID";
		public const System.String EDIT_QUERY_DIALOG_SAVE_BUTTON_ID = "EditQueryDialogSaveButtonID";
		public const System.String EDIT_QUERY_DIALOG_CANCEL_BUTTON_ID = "EditQueryDialogCancelButtonID";
		public const System.String EDIT_QUERY_DIALOG_NAME_TEXT_ID = "EditQueryDialogNameTextID";
		public const System.String EDIT_QUERY_DIALOG_PUBLIC_CHECK_ID = "EditQueryDialogPublicCheckID";
		public const System.String EDIT_QUERY_DIALOG_QUERY_TREE_ID = "EditQueryDialogQueryTreeID";
		public const System.String EDIT_QUERY_DIALOG_AND_BUTTON_ID = "EditQueryDialogAndButtonID";
		public const System.String EDIT_QUERY_DIALOG_OR_BUTTON_ID = "EditQueryDialogOrButtonID";
		public const System.String EDIT_QUERY_DIALOG_NOT_BUTTON_ID = "EditQueryDialogNotButtonID";
		public const System.String EDIT_QUERY_DIALOG_AND_OR_BUTTON_ID = "EditQueryDialogAndOrButtonID";
		public const System.String EDIT_QUERY_DIALOG_REMOVE_BUTTON_ID = "EditQueryDialogRemoveButtonID";
		public const System.String EDIT_QUERY_DIALOG_FIELDS_COMBO_ID = "EditQueryDialogFieldsComboID";
		public const System.String EDIT_QUERY_DIALOG_OPERATOR_COMBO_ID = "EditQueryDialogOperatorComboID";
		public const System.String EDIT_QUERY_DIALOG_VALUE_TEXT_ID = "EditQueryDialogValueTextID";
		public const System.String EDIT_QUERY_DIALOG_VALUE_COMBO_ID = "EditQueryDialogValueComboID";
		public const System.String EDIT_QUERY_DIALOG_VALUE_INT_ID = "EditQueryDialogValueIntID";
		public const System.String EDIT_QUERY_DIALOG_VALUE_DOUBLE_ID = "EditQueryDialogValueDoubleID";
		public const System.String EDIT_QUERY_DIALOG_VALUE_LONG_ID = "EditQueryDialogValueLongID";
		public const System.String EDIT_QUERY_DIALOG_VALUE_DATE_ID = "EditQueryDialogValueDateID";
		public const System.String EDIT_QUERY_DIALOG_VALUE_TIMESPAN_ID = "EditQueryDialogValueTimeSpanID";
		public const System.String EDIT_QUERY_DIALOG_ADVANCED_CHECK_ID = "EditQueryDialogAdvancedCheckID";
		public const System.String EDIT_QUERY_DIALOG_SHOW_DELETED_CHECK_ID = "EditQueryDialogShowDeletedCheckID";
		public const System.String EDIT_QUERY_DIALOG_ALPHA_CHECK_ID = "EditQueryDialogAlphaCheckID";
		public const System.String EDIT_QUERY_DIALOG_ADD_BUTTON_ID = "EditQueryDialogAddButtonID";
		public const System.String EDIT_QUERY_DIALOG_MODIFY_BUTTON_ID = "EditQueryDialogModifyButtonID";
		public const System.String EDIT_QUERY_DIALOG_DELETE_BUTTON_ID = "EditQueryDialogDeleteButtonID";
		public const System.String EDIT_QUERY_DIALOG_VIEW_TEXT_ID = "EditQueryDialogViewTextID";
		
		
		/// <summary>
		/// Instances hold nothing; the constants are reached through the type name.
		/// </summary>
		public ComponentIDs()
		{
			
		}
		
		
		/// <exception cref="CloneNotSupportedException">Clone not supported</exception>
		/// <returns></returns>
		public virtual System.Object MemberwiseClone()
		{
			// The result of this call is discarded; the returned copy comes from
			// base.MemberwiseClone, a shallow field copy, which copies nothing here because the
			// class has no instance fields.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		/// <summary></summary>
		/// <returns></returns>
		public override System.String ToString()
		{
			// The text comes from the runtime helper applied to this instance, not from any member
			// of this class.
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
