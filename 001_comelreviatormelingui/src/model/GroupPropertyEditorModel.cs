/*
 * Offers the server's active groups as combo choices, identified by group ID and sorted by name
 * through GroupNameView. When the initial value is shown, -1 leads the list and displays as an
 * empty string. The server must be set, through a constructor or setServer, before values or
 * display text are requested.
 */
using System.Windows.Forms;
using System.ComponentModel;
using com.ms.vjsharp.cor;
namespace com.elrevia.tormelin.gui.model
{
	public class GroupPropertyEditorModel:ComboPropertyEditorModel
	{
		private void  InitBlock()
		{
			m_server = null;
			m_showInitialValue = true;
		}
		public GroupPropertyEditorModel():base()
		{
			InitBlock();
		}
		public GroupPropertyEditorModel(com.tormelin.Server server, int initialValue):base(initialValue,false)
		{
			InitBlock();
			m_server = server;
		}
		public GroupPropertyEditorModel(com.tormelin.Server server, int initialValue, bool sort):base(initialValue,sort)
		{
			InitBlock();
			m_server = server;
		}
		public GroupPropertyEditorModel(com.tormelin.Server server, int initialValue, bool sort, bool showInitialValue):base(initialValue,sort)
		{
			InitBlock();
			m_server = server;
			m_showInitialValue = showInitialValue;
		}
		
		public virtual void  setServer(com.tormelin.Server server)
		{
			m_server = server;
		}
		
		/// <summary>
		/// Example: with three active groups and m_showInitialValue true, the array has four slots,
		/// with -1 first and the sorted IDs at positions 1 to 3; without it, the IDs start at
		/// position 0. In the first case the array also passes through addIfNeeded with the initial
		/// value.
		/// </summary>
		public override int[] getAllPossibleValues()
		{
			com.tormelin.Group[] groups = m_server.getActiveGroups();
			L10N.sort(groups, new GroupPropertyEditorModel.GroupNameView(this));
			int nPossibleValues = groups.Length;
			
			int[] vals;
			int offset = 0;
			if (m_showInitialValue)
			{
				vals = new int[nPossibleValues + 1];
				vals[0] = - 1;
				offset = 1;
			}
			else
			{
				vals = new int[nPossibleValues];
				offset = 0;
			}
			for (int i = 0; i < nPossibleValues; i++)
			{
				vals[i + offset] = groups[i].getID();
			}
			
			if (m_showInitialValue)
				return addIfNeeded(vals, getInitialValue());
			else
				return vals;
		}
		
		/// <summary>
		/// Gives an empty string for -1 and the group's name when the server finds the ID;
		/// otherwise it gives a formatted resource string that holds the number.
		/// </summary>
		[JavaFlags(4)]
		public override string getValueDisplay(int value)
		{
			if (value == - 1)
			{
				return EMPTY_STRING;
			}
			com.tormelin.Group group = m_server.findGroup(value);
			if (group != null)
			{
				return group.getName();
			}
			else
			{
				return Res.formatKey(ResIDs.GROUP_PROPERTY_EDITOR_VALUE_DISPLAY, new object[]{new java.lang.Integer(value)});
			}
		}
		/// <summary>
		/// Supplies the name used to sort groups; it casts its argument, so only Group objects may
		/// be passed.
		/// </summary>
		[InnerAttribute()]
		[JavaFlags(32)]
		[JavaInterfaces("1;com/elrevia/tormelin/gui/model/StringView;")]
		public class GroupNameView:StringView
		{
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), JavaFlags(32770)]
			private GroupPropertyEditorModel m_model;
			public virtual string getText(object o)
			{
				return ((com.tormelin.Group) o).getName();
			}
			
			public GroupNameView(GroupPropertyEditorModel a)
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
		private const string EMPTY_STRING = "";
		private com.tormelin.Server m_server;
		/// <summary> Indicates whether to show the initial value.</summary>
		private bool m_showInitialValue;
	}
}
