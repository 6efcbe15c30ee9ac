/*
 * Shows an ACL table model in a single-selection table; every model change goes through
 * setAclTableModel, which keeps its own reference for getAclTableModel and hands the same model to
 * the base table.
 */
using com.elrevia.tormelin.gui.model;
namespace com.elrevia.tormelin.gui
{
	public class AclTable : Table
	{
		// ------------------------------------------------------------------------
		private AclTableModel m_aclModel = null;
		// ------------------------------------------------------------------------
		public AclTable( )
		{
			setAclTableModel( new AclTableModel() );

			setMultiSelect( false );
		}

		// ------------------------------------------------------------------------
		public virtual void setAclTableModel( AclTableModel model )
		{
			m_aclModel = model;

			setModel( m_aclModel );

			// Fired only after the new model is installed, so the structure change reflects it.
			fireStructureChanged();
		}

		// ------------------------------------------------------------------------
		public virtual AclTableModel getAclTableModel()
		{
			return m_aclModel;
		}

		public override void startSelection()
		{
		}

		public override void gatherSelection( object o )
		{
		}

		public override void endSelection()
		{
		}
	}
}
