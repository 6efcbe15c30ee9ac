using System;
using System.Windows.Forms;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
namespace com.elrevia.tormelin.gui.view
{
	using Application = System.Windows.Forms.Application;
	
	/// <summary>This class provides software that needs a separate application
	/// context that can be shared by model objects, yet have a different
	/// client context than the default application.
	/// </summary>
	public class GUIApplication:com.tormelin.Application
	{
		public System.Object frameParent;
		public com.elrevia.tormelin.gui.model.ErrorHandler errorHandler;

		public GUIApplication(System.String name):base(name, null)
		{
		}
		
		public virtual void  setFrameParent(System.Object parent)
		{
			frameParent = parent;
		}

		public virtual void  setErrorHandler(com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			errorHandler = handler;
		}

		/// <summary>
		/// Each call builds a fresh context from the current frame parent and error handler, so set
		/// those before resolving.
		/// </summary>
		private com.elrevia.tormelin.gui.model.LogOnContext getLogOnContext(com.tormelin.ServerInfo info)
		{
			com.elrevia.tormelin.gui.model.ServerConnectionsModel model = com.elrevia.tormelin.gui.model.ServerConnectionsModel.getDefault();

			int numConnections = model.numConnections(info, false);
			com.elrevia.tormelin.gui.model.LogOnContext logOnContext = new com.elrevia.tormelin.gui.model.LogOnContext();
			logOnContext.setServerInfo(info);
			logOnContext.setAuthenticator(new com.elrevia.tormelin.gui.TormeLinAuthenticator(frameParent));
			logOnContext.setPasswordChooser(new com.elrevia.tormelin.gui.TormeLinPasswordChooser(frameParent));
			// With more than one connection to this server counted, the logon dialog is always
			// shown instead of being skipped.
			logOnContext.setAlwaysShow(numConnections > 1);
			logOnContext.setForceUserLogon(true);
			logOnContext.setErrorHandler(errorHandler);
			return logOnContext;
		}

		public override com.tormelin.Server resolveToNewServer(com.tormelin.ServerInfo info, com.tormelin.util.GUID repositoryID, System.String username, System.String password)
		{
			com.elrevia.tormelin.gui.model.LogOnContext logOnContext = getLogOnContext(info);
			logOnContext.setUserName(username);
			logOnContext.setPassword(password);
			return com.elrevia.tormelin.gui.model.ServerConnectionsModel.getDefault().logOn(logOnContext);
		}

		public override com.tormelin.Server resolveServer(com.tormelin.util.GUID repositoryID, System.String userName, System.String password)
		{
			if (repositoryID == null)
				com.tormelin.util.Assert.nullArgument("GUID", "repositoryID");
			
			// Existing server connections are tried first; candidate servers are looked up only
			// when none yields a server.
			com.tormelin.Server server = resolveUsingServerCollection(repositoryID, userName);
			if (server != null)
			{
				// No need to look for other repositories if we successfully logged
				// at least once on to the server using that repository.
				return server;
			}
			
			System.String[] repositoryIDs = findRepositoryID(repositoryID);
			int max = repositoryIDs.Length;
			for (int i = 0;i < max; ++i)
			{
				com.tormelin.ServerInfo serverInfo = resolveServerInfo(repositoryIDs[i]);
				// A null result means the user cancelled password entry, so the search stops and
				// the remaining servers are not prompted for.
				server = resolveToNewServer(serverInfo, repositoryID, userName, password);
				if (server != null)
				{
					// must succeed only against our target repository, and
					// not any other repository
					if (!isTargetRepositoryID(server, repositoryID))
					{
						// A logon that reached a server holding a different repository is dropped,
						// and the search moves on to the next candidate.
						server.disconnect();
						server = null;
					}
				}
				else
				{
					// User cancelled password entry
					break;
				}
				if (server != null)
					return server;
			}
			
			// Null when no candidate was found, none holds the target repository, or the user
			// cancelled.
			return null;
		}
	}
}
