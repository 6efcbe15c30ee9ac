namespace com.elrevia.tormelin.gui.model
{
    using Project = com.tormelin.Project;
    using Server = com.tormelin.Server;
    using ServerInfo = com.tormelin.ServerInfo;
    using Hashtable = java.util.Hashtable;
    using Vector = java.util.Vector;
    
    /// <summary> This manages trying to open multiple Servers, and Project/Views which remember
    /// they were invalid, this means they failed authentication, or Project/View
    /// were deleted.  THe reason invalid Server hash off the Server object and the
    /// project/view hash off the project is it will keep us from accidently holding
    /// onto and invalid Server or Project instead of hanging it off those instances
    /// we create our own and do lookups, pointing to the latest server or project.
    /// </summary>
    /// <version>  	4.0
    /// </version>
    public class MultipleOpenMgr
    {
        /// <summary>
        /// One table holds three kinds of key: a server description string mapped to its
        /// ServerInfo, a Server mapped to failed project ids, and a Project mapped to failed view
        /// ids.
        /// </summary>
        private Hashtable m_invalidObjects = null;

        // Constructor
        public MultipleOpenMgr()
        {
            m_invalidObjects = new Hashtable();
        }

        /// <summary> Makes the passed in ServerInfo as a invalid object</summary>
        /// <param name="si">the serverInfo
        /// </param>
        public virtual void makeInvalidServer(ServerInfo si)
        {
            // Servers are keyed by description, so any ServerInfo with the same description counts
            // as invalid.
            m_invalidObjects.put(si.getDescription(), si);
        }

        /// <summary> Makes a project invalid.  projects are comprised of their
        /// associated port and project id so we can't just pass in a project.
        /// When we query for whether a project is invalid or not we cannot have
        /// an instance of that project either, because the id is unique only within
        /// a server, and cannot isn't hashing on project name, so we have to create it
        /// with the associated server.
        /// </summary>
        /// <param name="s">the server instance
        /// </param>
        /// <param name="projectId">the project id
        /// </param>
        public virtual void makeInvalidProject(Server s, int projectId)
        {
            // Project ids are kept per server because an id is unique only within its server.
            Vector projects = (Vector) m_invalidObjects.get(s);
            if (projects == null)
            {
                projects = new Vector();
                m_invalidObjects.put(s, projects);
            }
            // Adding the same id twice stores it twice; the contains check below still works, but
            // the list can grow.
            projects.add(new java.lang.Integer(projectId));
        }
        public virtual void makeInvalidView(Project p, int viewId)
        {
            // View ids are kept per project in the same way, under the Project as the key.
            Vector views = (Vector) m_invalidObjects.get(p);
            if (views == null)
            {
                views = new Vector();
                m_invalidObjects.put(p, views);
            }
            views.add(new java.lang.Integer(viewId));
        }

        /// <summary> returns true if the Serves was marked as invalid.  Said differently, true
        /// if it was marked as failing
        /// </summary>
        /// <param name="si">ServerInfo for this server
        /// </param>
        /// <returns> true if the sever was marked is invalid
        /// </returns>
        public virtual bool isInvalidServer(ServerInfo si)
        {
            return m_invalidObjects.containsKey(si.getDescription());
        }

        /// <summary> Returns true if the project was marked as invalid, said differently, true
        /// if it was marked as failing
        /// </summary>
        /// <param name="s">Server instance
        /// </param>
        /// <param name="projectId">Id of the project
        /// </param>
        /// <returns> true if the project was marked invalid
        /// </returns>
        public virtual bool isInvalidProject(Server s, int projectId)
        {
            Vector projects = (Vector) m_invalidObjects.get(s);
            if (projects == null)
                return false;
            // A boxed Integer is built for the lookup; contains compares by value, so a new box
            // still matches.
            return projects.contains(new java.lang.Integer(projectId));
        }
        public virtual bool isInvalidView(Project p, int viewId)
        {
            Vector views = (Vector) m_invalidObjects.get(p);
            if (views == null)
                return false;
            return views.contains(new java.lang.Integer(viewId));
        }
    }
}
