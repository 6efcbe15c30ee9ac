using System;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Exposes a table column as a read-only property of a row object.
	/// </summary>

	public partial class TableColumnDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private ITableColumn m_col;
		/// <summary>
		/// The descriptor's name only has to be unique among the columns, since display names may
		/// be empty or repeat; the column's display name is shown.
		/// </summary>
		public TableColumnDescriptor(ITableColumn col) : base("column" + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(col), null)
		{
			m_col = col;
		}
		public override string DisplayName
		{
			get
			{
				return m_col.getColumnDisplayName();
			}
		}
		/// <summary>
		/// Every column reads as a string and cannot be written. SetValue and ResetValue do
		/// nothing.
		/// </summary>
		public override bool CanResetValue(object o)
		{
			return false;
		}
		public override bool ShouldSerializeValue(object o)
		{
			return false;
		}
		public override object GetValue(object o)
		{
			// The cell value is the column's display text for the row object, not the raw field.
			return m_col.getDisplayValue(o);
		}
		public override void SetValue(object o, object v)
		{
		}
		public override void ResetValue(object o)
		{
		}
		
		public override System.Type ComponentType
		{
			get
			{
				return typeof(System.Object);
			}
		}
		
		public override System.Type PropertyType
		{
			get
			{
				return typeof(System.String);
			}
		}
		
		public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}
	}
}
