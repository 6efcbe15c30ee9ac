using java.text;
using java.util;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;				

namespace com.elrevia.tormelin.url
{
	/// <summary>
	/// This class allows the creation of resolvers that can be keyed to a
	/// particular namespace.
	/// </summary>
	[JavaFlags(1056)]
	[JavaInterfaces("1;com/elrevia/tormelin/url/Resolver;")]
	public abstract class AbstractResolver : Resolver
	{
		/// <summary>
		/// Maps a namespace string to the resolver that handles segments in that namespace.
		/// </summary>
		private com.elrevia.tormelin.gui.util.Hashtable m_resolvers;
		private Resolver m_default;

		public AbstractResolver()
		{
			m_resolvers = new com.elrevia.tormelin.gui.util.Hashtable();
			m_default = null;
		}


		public abstract object[] getChoices(object context);
		public abstract bool sameName(object choice, Segment segment);
		public abstract int getID(object choice);
		public abstract string nameNotFoundMessage();
		public abstract string idNotFoundMessage();


		public virtual void register(System.String ns, Resolver r)
		{
			m_resolvers.put(ns, r);
			// The first resolver registered becomes the default; later registrations never replace
			// it.
			if (m_default == null)
				m_default = r;
		}


		/// <summary>
		/// Returns null for an unregistered namespace, but the default resolver when the namespace
		/// is null.
		/// </summary>
		public virtual Resolver getResolver(System.String @namespace)
		{
			// Handle the namespace is previous URL version that didn't have it
			if (@namespace == null)
				return m_default;
			return (Resolver)m_resolvers.get(@namespace);
		}


		/// <summary>
		/// Find a child object by search the given parent for the given child.<br>
		/// </summary>
		/// <param name="segment">
		/// @return the requested object, or null if it wasn't found
		/// </param>
		/// <throws>  java.net.MalformedURLException </throws>
		/// <thows>   com.elrevia.tormelin.url.ResourceNotFound </thows>
		[JavaThrownExceptions("2;java/net/MalformedURLException;com/elrevia/tormelin/url/ResourceNotFoundException;")]
		public virtual System.Object resolve(System.Object context, System.String name, int id, Segment segment, System.Boolean lastSegment, System.Boolean trailingSlash, java.util.Hashtable queryParams)
		{
			System.Object[] choices = getChoices(context);

			// Choices are scanned in the order getChoices returns them, and the first match wins.
			for (int i = 0; i < choices.Length; ++i)
			{
				// A non-null name selects matching by name and the id is ignored; otherwise only
				// the id is compared.
				if (name != null)
				{
					if (sameName(choices[i], segment))
						return choices[i];
				}
				else
				{
					if (id == getID(choices[i]))
						return choices[i];
				}
			}

			// Always throws, so the return below is never reached.
			throwResourceNotFound(name, id);
			return null;    // never called
		}


		[JavaThrownExceptions("1;com/elrevia/tormelin/url/ResourceNotFoundException;")]
		[JavaFlags(4)]
		public virtual void throwResourceNotFound(string name, int id)
		{
			// Formats the name or the id into the subclass message, using the same null-name rule
			// as resolve.
			string msg = "";

			if (name != null)
				msg = MessageFormat.format(this.nameNotFoundMessage(), new object[] { name });
			else
				msg = MessageFormat.format(this.idNotFoundMessage(), new object[] { new java.lang.Integer(id) });

			throw new com.elrevia.tormelin.url.ResourceNotFoundException(msg);
		}
	}
}
