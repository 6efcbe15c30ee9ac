/*
 * Carries the collaborators a URL resolution works with: a server factory, an authenticator and a
 * server finder. They are held as mutable properties with no checks. All three start null and stay
 * so until set, and the setters accept null as well.
 */
using System;

namespace com.elrevia.tormelin.url
{
	public class ResolveContext
	{
        public ResolveContext()
        {
            // m_finder is not assigned here and keeps its default of null.
            m_serverFactory = null;
            m_auth = null;
        }
        private ServerFactory m_serverFactory;
        private TormeLinAuthenticator m_auth;
        private ServerFinder m_finder;

        public virtual ServerFactory getServerFactory()
        {
            return m_serverFactory;
        }
        public virtual void setServerFactory(ServerFactory factory)
        {
            this.m_serverFactory = factory;
        }
        public virtual TormeLinAuthenticator getAuthenticator()
        {
            return m_auth;
        }
        public virtual void setAuthenticator(TormeLinAuthenticator auth)
        {
            this.m_auth = auth;
        }
        public virtual ServerFinder getServerFinder()
        {
            return m_finder;
        }
        public virtual void setServerFinder(ServerFinder finder)
        {
            this.m_finder = finder;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            // Shallow copy, so a clone shares the same factory, authenticator and finder
            // instances.
            return base.MemberwiseClone();
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
