using System;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Embedded editor operation.
	/// </summary>
	public class EmbeddedEditorOp : com.elrevia.tormelin.gui.model.action.Operation
	{
		/// <summary>
		/// The id both names this operation and is the command passed to the editor, so one class
		/// serves every embedded editor command.
		/// </summary>
		public EmbeddedEditorOp(System.String id) : base()
		{
			m_id = id;
		}

		/// <summary>
		/// The getID() method returns this operation's unique ID. See ActionManager.getOp(String opID) for more info.
		/// </summary>
		/// <returns>The unique ID for this operation.</returns>
		public override System.String getID()
		{
			return m_id;
		}

		/// <summary>
		/// Performs this operation in response to the user's request.
		/// </summary>
		/// <param name="source">Calling source.</param>
		/// <param name="handler">For displaying error messages.</param>
		public override void performAction(System.Object source, ErrorHandler handler)
		{
            // A source of any other type, including null, is ignored, since the is test fails on
            // null.
            if (source is EmbeddedEditorContext)
            {
                ((EmbeddedEditorContext)source).executeOperation(m_id);
                // Logged only after the editor has run the command.
                TormeLinLogger.getDefaultLogger().logMessage(getID());
            }
		}

		/// <summary>
		/// Queries this operation to determine if it is enabled.
		/// </summary>
		/// <param name="source">Calling source of this operation.</param>
		/// <param name="handler">UI adapter that may be used to provide feedback, like busy icons, etc.</param>
		/// <returns> Whether or not this operation is enabled.</returns>
		public override bool isEnabled(System.Object source, ErrorHandler handler)
		{
            // The editor context decides availability per command id, so each command can be
            // enabled on its own.
            if (source is EmbeddedEditorContext)
                return ((EmbeddedEditorContext)source).isEnabled(m_id);
            return false;
		}

		/// <summary>
		/// Public and mutable, so changing it afterwards changes both the reported id and the
		/// command that is run.
		/// </summary>
		public System.String m_id;
	}
}
