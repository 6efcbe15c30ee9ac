using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{	
	/// <summary>
	/// FederatedTraceServerSupport determines whether a given TormeLin Server is an origin
	/// server for which traces may also be requested from a remote federated server.
	/// </summary>
	
	public class FederatedTraceServerSupport
	{
		private FederatedTraceServerSupport()
		{
		}
		
		/// <summary>
		/// Only one instance exists; a subclass overriding getFederatedTraceServer cannot be
		/// returned here because the constructor is private.
		/// </summary>
		public static FederatedTraceServerSupport getDefaultFederatedTraceServerSupport()
		{
			return singleton;
		}
		
		/// <summary>
		/// Default implementation - always returns null.
		/// </summary>
		/// <param name="currentServer"></param>
		/// <returns></returns>
		public virtual Server getFederatedTraceServer(Server currentServer)
		{
			return null;
		}
		
		private static FederatedTraceServerSupport singleton = new FederatedTraceServerSupport();
	}
}
