/*
 * Creates a server object directly from its connection info by handing it to
 * ServerConnectionsModel.newServer.
 */
using System;

namespace com.elrevia.tormelin.url
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/url/ServerFactory;")]
	public class SimpleServerFactory:com.elrevia.tormelin.url.ServerFactory
	{
		public virtual com.tormelin.Server getServer(System.String username, System.Char[] password, com.tormelin.ServerInfo serverInfo)
		{
			// The username and password parameters are ignored, so the result depends on
			// serverInfo alone.
			return com.elrevia.tormelin.gui.model.ServerConnectionsModel.newServer(serverInfo);
		}
		
		public SimpleServerFactory()
		{
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public virtual System.Object MemberwiseClone()
		{
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
            // Text from ObjectImpl.jloToString, since the class has no fields.
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
