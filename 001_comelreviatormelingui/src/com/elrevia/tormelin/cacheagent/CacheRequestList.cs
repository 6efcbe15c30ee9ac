/*
 * Indexes cache requests three ways: by insertion order, by raw MD5, and by public MD5 hex. Each
 * table maps one hash to a vector of every request sharing it, so duplicate files are grouped.
 * getMD5Count counts distinct raw MD5s, while getRequestCount counts all requests.
 * setRequestStatus tallies finished requests for progress reporting.
 */
using System;
using com.elrevia.tormelin.gui.util;
namespace com.elrevia.tormelin.cacheagent
{
	public class CacheRequestList
	{
		private const int INITIAL_CAPACITY = 100;
		private Hashtable m_rawMD5Table;
		private Hashtable m_publicMD5Table;
		private java.util.Vector m_requestVector;
		private int m_reqsCompleted;
		public CacheRequestList()
		{
			m_rawMD5Table = new Hashtable(INITIAL_CAPACITY);
			m_publicMD5Table = new Hashtable(INITIAL_CAPACITY);
			m_requestVector = new java.util.Vector(INITIAL_CAPACITY);
			m_reqsCompleted = 0;
		}
		/// <summary>
		/// Adding the same MD5 twice gives one table entry holding two requests: getMD5Count
		/// returns 1 and getRequestCount returns 2.
		/// </summary>
		public virtual CacheRequest addRequest(com.tormelin.util.MD5 rawMD5, object reqArg)
		{
			CacheRequest request = new CacheRequest(rawMD5, reqArg);
			m_requestVector.addElement(request);
			// rawMD5 -> CacheRequest vector
			java.util.Vector vector = (java.util.Vector)(m_rawMD5Table.get(rawMD5));
			if (vector == null)
			{
				vector = new java.util.Vector();
				m_rawMD5Table.put(rawMD5, vector);
			}
			vector.addElement(request);
			string publicMD5 = request.getPublicMD5();
			// key on unencrypted hex for simple lookup after decode
			System.Object tempObject;
			tempObject = m_publicMD5Table.get(publicMD5);
			vector = (java.util.Vector)tempObject;
			if (vector == null)
			{
				vector = new java.util.Vector();
				m_publicMD5Table.put(publicMD5, vector);
			}
			vector.addElement(request);
			return request;
		}
		public virtual int getRequestsComplete()
		{
			return m_reqsCompleted;
		}
		public virtual CacheRequest[] getRequestArray()
		{
			int nRequests = m_requestVector.size();
			CacheRequest[] a = new CacheRequest[nRequests];
			m_requestVector.copyInto(a);
			return a;
		}
		/// <summary>
		/// Returns 0 for an empty list rather than dividing by zero. With 3 of 8 requests
		/// completed, the ratio is 37.5 before conversion to int.
		/// </summary>
		public virtual int getPercentComplete()
		{
			if (m_requestVector.size() == 0)
				return 0;
			return com.ms.vjsharp.util.Utilities.floatToInt((float)m_reqsCompleted / (float)m_requestVector.size() * 100);
		}
		public virtual java.util.Vector getPublicMD5Vector(string publicMD5)
		{
			return (java.util.Vector)(m_publicMD5Table.get(publicMD5));
		}
		/// <summary>
		/// Enumerates the distinct raw MD5 keys, in hashtable order rather than insertion order.
		/// </summary>
		public virtual java.util.Enumeration getMD5s()
		{
			return m_rawMD5Table.keys();
		}
		/// <summary>
		/// Returns null when no request has that MD5.
		/// </summary>
		public virtual java.util.Vector getMD5Vector(com.tormelin.util.MD5 rawMD5)
		{
			return (java.util.Vector)(m_rawMD5Table.get(rawMD5));
		}
		public virtual int getRequestCount()
		{
			return m_requestVector.size();
		}
		public virtual int getMD5Count()
		{
			return m_rawMD5Table.size();
		}
		/// <summary>
		/// Each call with a non-New status adds one to the completed count. The increment is locked
		/// on the list so that callers on several threads don't lose counts.
		/// </summary>
		public virtual void  setRequestStatus(CacheRequest request, int status, int failReason)
		{
			request.setStatus(status, failReason);
			if (status != CacheRequest.NewRequest)
			{
				lock (this) 
				{
					m_reqsCompleted++;
				}
			}
		}
	}
}
