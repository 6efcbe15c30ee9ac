/*
 * Drives a list chooser over history columns, taking each column's advanced flag from the column
 * itself; ColumnNameView turns the chooser's items into display text.
 */
using System.Windows.Forms;
using System.ComponentModel;
using com.ms.vjsharp.cor;
namespace com.elrevia.tormelin.gui.model
{
	public class HistoryColumnChooserModel:AbstractListChooserModel
	{
		public HistoryColumnChooserModel()
		{
		}
		
		public override bool supportsAdvanced()
		{
			return true;
		}
		/// <summary>
		/// Any object that is not a history column counts as not advanced.
		/// </summary>
		[JavaFlags(4)]
		public override bool isAdvanced(object o)
		{
			if (o is IHistoryColumn)
			{
				return ((IHistoryColumn) o).isAdvanced();
			}
			return false;
		}
		[JavaFlags(4)]
		public override StringView getStringView()
		{
			return new HistoryColumnChooserModel.ColumnNameView(this);
		}
		
		/// <summary>
		/// Loads all columns as the choices, then selects those in showing; showing must not be
		/// null, because its length is read.
		/// </summary>
		public virtual void  init(IHistoryColumn[] all, IHistoryColumn[] showing)
		{
			initFromArray(all);
			for (int i = 0; i < showing.Length; i++)
				addToSelection(showing[i]);
		}
		[InnerAttribute()]
		[JavaFlags(32)]
		[JavaInterfaces("1;com/elrevia/tormelin/gui/model/StringView;")]
		public class ColumnNameView:StringView
		{
			[JavaFlags(32770)]
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private HistoryColumnChooserModel m_model;
			/// <summary>
			/// Shows the column's display name, or an empty string for any other object.
			/// </summary>
			public virtual string getText(object o)
			{
				if (o is IHistoryColumn)
					return ((IHistoryColumn) o).getColumnDisplayName();
				else
					return "";
			}
			
			public ColumnNameView(HistoryColumnChooserModel a)
			{
				m_model = a;
				if (a == null)
				{
					object tmp = com.ms.vjsharp.lang.ObjectImpl.getClass(a);
				}
			}
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[JavaFlags(4227077)]
			public virtual object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override string ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
	}
}
