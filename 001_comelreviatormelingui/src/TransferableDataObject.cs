using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Drag data for a TransferableObject: its source, stored under the source's own type, which
	/// is what the drop targets ask for, and its plain text form for other programs.
	/// </summary>
	public class TransferableDataObject : DataObject
	{
		public TransferableDataObject(TransferableObject transferable)
		{
			object source = transferable.getSource();
			if (source != null)
				SetData(source.GetType(), source);
			string text = transferable.getTextRepresentation("plain");
			if (text != null)
				SetData(DataFormats.UnicodeText, text);
		}
	}
}
