/*
 * Drives the Status field of a change request through its workflow. Each time the status is read
 * or changed, the choices for Status are narrowed to the states reachable from the current one,
 * and the change may then set AddressedBy, AddressedIn and Responsibility. The narrowing is done
 * by getRestrictedStatus, which uses getVerifiedState and getClosedState to find the next state.
 * The inherited m_item, limitValues, propertyChanged and enableProperty are what connect this
 * class to the item being edited. m_userID caches the session user's ID between status changes.
 */
using com.tormelin;
using Integer = java.lang.Integer;

namespace com.elrevia.tormelin.gui.model
{
    public class CRWorkflowHandler : WorkflowHandler
    {
        /// <summary>
        /// Holds the current session user's ID once it has been resolved. It stays -1 until then,
        /// and also when the server cannot find that user.
        /// </summary>
        private int m_userID;

        public CRWorkflowHandler(){ m_userID = -1; }

        /// <summary>
        /// Narrows the Status choices to the states allowed from the status the item already holds,
        /// so the first list shown matches the one a later change would produce.
        /// </summary>
        public override void initializeProperties()
        {
            PropertyCollection pc = m_item.getType().getProperties();
            int stat = m_item.getIntegerValue( pc.find("Status") );
            Integer[] vals = getRestrictedStatus( stat );
            limitValues( m_item.getType().getProperties().find( "Status" ), vals );
        }

        /// <summary>
        /// Only an Integer value for the property named "Status" is handled. Other properties, and
        /// a Status value of another type, are ignored. The choices are narrowed before
        /// statusValueChanged runs its side effects.
        /// </summary>
        public override void processPropertyChange(Property prop, object value)
        {
            if( prop.getName().Equals( "Status" ) && value is Integer )
            {
                int stat = ((Integer)value).intValue();
                Integer[] vals = getRestrictedStatus( stat );
                limitValues( prop, vals );
                statusValueChanged(stat);
            }
        }

        /// <summary>
        /// Names are compared case-sensitively, and only "Status" and "Synopsis" are required.
        /// </summary>
        public override bool isRequired( Property prop )
        {
            if( "Status".Equals( prop.getName() ) )
                return true;
            else if( "Synopsis".Equals( prop.getName() ) )
                return true;
            else
                return false; 
        }

        /// <summary>
        /// Returns the Status values a change request may move to, including the current one. An
        /// unrecognised status gives an empty array. For example, FIXED gives {OPEN, FIXED,
        /// VERIFIED_FIXED}, and VERIFIED_FIXED gives {OPEN, VERIFIED_FIXED, CLOSED_FIXED}.
        /// </summary>
        public virtual Integer[] getRestrictedStatus( int stat)
        {
            Integer[] ints = new Integer[0];
            // NEW may stay NEW, go to OPEN or go straight to any of the six resolution states.
            if( stat == ChangeRequest.Status.NEW.getID() )
            {
                ints = new Integer[8];
                 ints[0] = new Integer( ChangeRequest.Status.NEW.getID() );
                 ints[1] = new Integer( ChangeRequest.Status.OPEN.getID() );
                 ints[2] = new Integer( ChangeRequest.Status.CANNOT_REPRODUCE.getID() );
                 ints[3] = new Integer( ChangeRequest.Status.AS_DESIGNED.getID() );
                 ints[4] = new Integer( ChangeRequest.Status.FIXED.getID() );
                 ints[5] = new Integer( ChangeRequest.Status.DOCUMENTED.getID() );
                 ints[6] = new Integer( ChangeRequest.Status.IS_DUPLICATE.getID() );
                 ints[7] = new Integer( ChangeRequest.Status.DEFERRED.getID() );
            }
            else if( stat == ChangeRequest.Status.OPEN.getID() ||
                stat == ChangeRequest.Status.IN_PROGRESS.getID() )
            {
                 // OPEN and IN_PROGRESS may switch between each other or move to any resolution
                 // state, but cannot go back to NEW.
                 ints = new Integer[8];
                 ints[0] = new Integer( ChangeRequest.Status.OPEN.getID() );
                 ints[1] = new Integer( ChangeRequest.Status.IN_PROGRESS.getID() );
                 ints[2] = new Integer( ChangeRequest.Status.CANNOT_REPRODUCE.getID() );
                 ints[3] = new Integer( ChangeRequest.Status.AS_DESIGNED.getID() );
                 ints[4] = new Integer( ChangeRequest.Status.FIXED.getID() );
                 ints[5] = new Integer( ChangeRequest.Status.DOCUMENTED.getID() );
                 ints[6] = new Integer( ChangeRequest.Status.IS_DUPLICATE.getID() );
                 ints[7] = new Integer( ChangeRequest.Status.DEFERRED.getID() );
            }
            else if(   stat == ChangeRequest.Status.CANNOT_REPRODUCE.getID() ||
                       stat == ChangeRequest.Status.AS_DESIGNED.getID() ||
                       stat == ChangeRequest.Status.FIXED.getID() ||
                       stat == ChangeRequest.Status.DOCUMENTED.getID() ||
                       stat == ChangeRequest.Status.IS_DUPLICATE.getID() ||
                       stat == ChangeRequest.Status.DEFERRED.getID() )
            {
                // A resolved state may be reopened, kept as it is, or moved to its matching
                // verified state.
                ints = new Integer[3];
                    ints[0] = new Integer( ChangeRequest.Status.OPEN.getID() );
                    ints[1] = new Integer( stat );
                    ints[2] = new Integer( getVerifiedState( stat ) );
            }
            else if(   stat == ChangeRequest.Status.VERIFIED_CANNOT_REPRODUCE.getID() ||
                       stat == ChangeRequest.Status.VERIFIED_AS_DESIGNED.getID() ||
                       stat == ChangeRequest.Status.VERIFIED_FIXED.getID() ||
                       stat == ChangeRequest.Status.VERIFIED_DOCUMENTED.getID() ||
                       stat == ChangeRequest.Status.VERIFIED_IS_DUPLICATE.getID() ||
                       stat == ChangeRequest.Status.VERIFIED_DEFERRED.getID() )
            {
                // A verified state may be reopened, kept as it is, or moved to its matching closed
                // state.
                ints = new Integer[3];
                    ints[0] = new Integer( ChangeRequest.Status.OPEN.getID() );
                    ints[1] = new Integer( stat );
                    ints[2] = new Integer( getClosedState( stat ) );
            }
            else if(   stat == ChangeRequest.Status.CLOSED_CANNOT_REPRODUCE.getID() ||
                       stat == ChangeRequest.Status.CLOSED_AS_DESIGNED.getID() ||
                       stat == ChangeRequest.Status.CLOSED_FIXED.getID() ||
                       stat == ChangeRequest.Status.CLOSED_DOCUMENTED.getID() ||
                       stat == ChangeRequest.Status.CLOSED_IS_DUPLICATE.getID() ||
                       stat == ChangeRequest.Status.CLOSED_DEFERRED.getID() )
            {
                // A closed state may only be reopened or kept as it is.
                ints = new Integer[2];
                ints[0] = new Integer( ChangeRequest.Status.OPEN.getID() );
                ints[1] = new Integer( stat );
            }
            // If stat matched no branch, ints is still the empty array.
            return ints;
        }

        /// <summary>
        /// Maps each of the six resolution states to its verified form. Any other value is returned
        /// as it is, so VERIFIED_FIXED stays VERIFIED_FIXED.
        /// </summary>
        public virtual int getVerifiedState( int current )
        {
            if( current == ChangeRequest.Status.CANNOT_REPRODUCE.getID() )
                return ChangeRequest.Status.VERIFIED_CANNOT_REPRODUCE.getID();
            else if( current == ChangeRequest.Status.AS_DESIGNED.getID() )
                return ChangeRequest.Status.VERIFIED_AS_DESIGNED.getID();
            else if( current == ChangeRequest.Status.FIXED.getID() )
                return ChangeRequest.Status.VERIFIED_FIXED.getID();
            else if( current == ChangeRequest.Status.DOCUMENTED.getID() )
                return ChangeRequest.Status.VERIFIED_DOCUMENTED.getID();
            else if( current == ChangeRequest.Status.IS_DUPLICATE.getID() )
                return ChangeRequest.Status.VERIFIED_IS_DUPLICATE.getID();
            else if( current == ChangeRequest.Status.DEFERRED.getID() )
                return ChangeRequest.Status.VERIFIED_DEFERRED.getID();
            else
                return current;
        }

         /// <summary>
         /// Maps each of the six verified states to its closed form. Any other value, including an
         /// unverified state, is returned as it is.
         /// </summary>
         public virtual int getClosedState( int current )
         {
            if( current == ChangeRequest.Status.VERIFIED_CANNOT_REPRODUCE.getID() )
                return ChangeRequest.Status.CLOSED_CANNOT_REPRODUCE.getID();
            else if( current == ChangeRequest.Status.VERIFIED_AS_DESIGNED.getID() )
                return ChangeRequest.Status.CLOSED_AS_DESIGNED.getID();
            else if( current == ChangeRequest.Status.VERIFIED_FIXED.getID() )
                return ChangeRequest.Status.CLOSED_FIXED.getID();
            else if( current == ChangeRequest.Status.VERIFIED_DOCUMENTED.getID() )
                return ChangeRequest.Status.CLOSED_DOCUMENTED.getID();
            else if( current == ChangeRequest.Status.VERIFIED_IS_DUPLICATE.getID() )
                return ChangeRequest.Status.CLOSED_IS_DUPLICATE.getID();
            else if( current == ChangeRequest.Status.VERIFIED_DEFERRED.getID() )
                return ChangeRequest.Status.CLOSED_DEFERRED.getID();
            else
                return current;
         }

         /// <summary>
         /// Applies the effects of the new status to related fields, then enables AddressedIn for
         /// every status except OPEN and NEW. A status that matches no branch, such as IN_PROGRESS
         /// or a verified or closed state, changes no fields, but AddressedIn is still enabled.
         /// </summary>
         public virtual void statusValueChanged( int status )
         {
            // Set only on the OPEN/NEW branch, where AddressedIn is cleared and must then be
            // locked.
            bool isOverride = false;
             PropertyCollection pc = m_item.getType().getProperties();
             // Reopening clears AddressedBy and AddressedIn to -1.
             if( status == ChangeRequest.Status.OPEN.getID() ||
                 status == ChangeRequest.Status.NEW.getID() )
             {
                     propertyChanged(
                       m_item.getType().getProperties().find( "AddressedBy" ),
                       new Integer( -1 )  );
                     propertyChanged(
                       m_item.getType().getProperties().find( "AddressedIn" ),
                       new Integer( -1 )  );
                     isOverride = true;
                 // This reads the Status the item holds, not the new status, to decide
                 // Responsibility. For NEW or a deferred state it is left alone. For OPEN the
                 // current value is sent again. Otherwise it is set to the AddressedBy value read
                 // from the item.
                 int stat = m_item.getIntegerValue( pc.find("Status") );
                 if( stat == ChangeRequest.Status.NEW.getID() ||
                     stat == ChangeRequest.Status.DEFERRED.getID() ||
                     stat == ChangeRequest.Status.VERIFIED_DEFERRED.getID() ||
                     stat == ChangeRequest.Status.CLOSED_DEFERRED.getID()  )
                 {  }
                 else if( stat == ChangeRequest.Status.OPEN.getID() )
                     propertyChanged( m_item.getType().getProperties().find( "Responsibility" ), new Integer( m_item.getIntegerValue( pc.find("Responsibility") ) ) ) ;
                 else
                     propertyChanged( m_item.getType().getProperties().find( "Responsibility" ), new Integer( m_item.getIntegerValue( pc.find("AddressedBy") ) ) ) ;

             }
             else if( status == ChangeRequest.Status.CANNOT_REPRODUCE.getID() ||
                 status == ChangeRequest.Status.AS_DESIGNED.getID() ||
                 status == ChangeRequest.Status.IS_DUPLICATE.getID()  )
             {
                 // The session user is resolved once and cached. If findUser returns null,
                 // m_userID goes back to -1, so the next status change tries again.
                 if( m_userID == -1 )
                 {
                    Server server = m_item.getServer();
                    int userid = server.getSession().getUser().getID();
                    m_userID = userid;
                    User finduser = server.findUser( userid );
                    if( finduser == null )
                        m_userID = -1;
                 }
                     // CANNOT_REPRODUCE, AS_DESIGNED and IS_DUPLICATE record the user as
                     // AddressedBy and hand Responsibility back to EnteredBy, leaving AddressedIn
                     // as it was.
                     propertyChanged(
                       m_item.getType().getProperties().find( "AddressedBy" ),
                       new Integer( m_userID ) );
                     propertyChanged( m_item.getType().getProperties().find( "Responsibility" ), new Integer( m_item.getIntegerValue( pc.find("EnteredBy") ) ) ) ;

             }
             else if( status == ChangeRequest.Status.FIXED.getID() ||
                 status == ChangeRequest.Status.DOCUMENTED.getID()  )
             {
                 // Same lazy lookup of the user as in the branch above.
                 if( m_userID == -1 )
                 {
                    Server server = m_item.getServer();
                    int userid = server.getSession().getUser().getID();
                    m_userID = userid;
                    User finduser = server.findUser( userid );
                    if( finduser == null )
                        m_userID = -1;
                 }
                     propertyChanged(
                       m_item.getType().getProperties().find( "AddressedBy" ),
                       new Integer( m_userID ) );
                     // FIXED and DOCUMENTED also set AddressedIn to -2, unlike the other
                     // resolution states.
                     propertyChanged(
                       m_item.getType().getProperties().find( "AddressedIn" ),
                       new Integer( -2 )  );
                     propertyChanged( m_item.getType().getProperties().find( "Responsibility" ), new Integer( m_item.getIntegerValue( pc.find("EnteredBy") ) ) ) ;
             }
             else if( status == ChangeRequest.Status.DEFERRED.getID() )
             {
                     // DEFERRED hands Responsibility back to EnteredBy, and AddressedBy and
                     // AddressedIn are not changed.
                     propertyChanged( m_item.getType().getProperties().find( "Responsibility" ), new Integer( m_item.getIntegerValue( pc.find("EnteredBy") ) ) ) ;
             }

             // AddressedIn is looked up again here, because every branch above must reach this
             // step.
             Property prop = m_item.getType().getProperties().find( "AddressedIn" );
             if( isOverride )
                 enableProperty( prop, false );
             else
                 enableProperty( prop, true );
         }
    }
}
