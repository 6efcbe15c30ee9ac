/*
 * Maps objects to values by identity. Each key is replaced by its identity hash code wrapped in an
 * Integer, so equal but distinct objects get separate entries. Null maps to the hash of a private
 * sentinel object.
 */
using System.Windows.Forms;
using com.ms.vjsharp.cor;
namespace com.elrevia.tormelin.gui.model
{
	public class IdentityMap
	{
		private void  InitBlock()
		{
			NULL = new object();
			NULL_HASH = new java.lang.Integer(java.lang.System.identityHashCode(NULL));
		}
		public IdentityMap(int capacity)
		{
			m_impl = null;
			InitBlock();
			m_impl = new java.util.HashMap(capacity);
		}
		
		public virtual void  put(object @object, object val)
		{
			IdentityMap enclosingInstance = this;
			
			object key = enclosingInstance.getKey(@object);
			m_impl.put(key, val);
		}
		
		/// <summary>
		/// The entries carry the Integer hash keys, not the original objects.
		/// </summary>
		public virtual java.util.Iterator getEntriesIterator()
		{
			return m_impl.entrySet().iterator();
		}
		
		public virtual object get(object @object)
		{
			IdentityMap enclosingInstance = this;
			
			object key = enclosingInstance.getKey(@object);
			return m_impl.get(key);
		}
		
		/// <summary>
		/// Null gets the sentinel's hash, computed once per map in InitBlock, so every null key
		/// lands on the same entry.
		/// </summary>
		private object getKey(object @object)
		{
			if (@object == null)
				return NULL_HASH;
			
			int hash = java.lang.System.identityHashCode(@object);
			return new java.lang.Integer(hash);
		}
		
		/// <summary>
		/// Prints every key and value to standard output between separator lines, writing NULL_HASH
		/// for a value that is that same Integer instance.
		/// </summary>
		public virtual void  debugDump()
		{
			java.util.Iterator it = m_impl.keySet().iterator();
			java.lang.System.@out.println("============");
			while (it.hasNext())
			{
				object key = it.next();
				
				object value = m_impl.get(key);
				
				java.lang.System.@out.println(new java.lang.StringBuffer().append(key).append(" = ").append((value != (object) NULL_HASH)?value:"NULL_HASH").ToString());
			}
			java.lang.System.@out.println("============");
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
		private java.util.Map m_impl;
		private object NULL;
		private java.lang.Integer NULL_HASH;
	}
}
