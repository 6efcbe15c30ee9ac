/*
 * Holds an ordered list of view members and converts it to and from other item containers: plain
 * arrays, Java collections, IViewMembers lists and the wrapped Items form. It also filters members
 * by ID or by their isNew flag, and it passes refresh and populate requests on to the base
 * collection's cache. For sorting, sortByIndex returns a sorted permutation of positions and
 * reorder applies such a permutation to the list. The only state shared between instances is the
 * static integerCache, which getIndexArray grows and copies from.
 */
using System;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormelin;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model
{
	[JavaInterfaces("1;com/elrevia/tormelin/gui/model/IViewMembers;")]
	public class ViewMemberList : com.tormelin.ViewMemberCollection, IViewMembers
	{
		/// <summary>
		/// Holds boxed indexes so that entry n is Integer(n). It only ever grows, to the largest
		/// size that has been requested, and every instance of the class shares it.
		/// </summary>
		private static java.lang.Integer[] integerCache;

		public ViewMemberList()
		{
		}

		/// <summary>
		/// A null item leaves the list empty, because addValid's type test fails for null.
		/// </summary>
		public ViewMemberList(com.tormelin.ViewMember item)
		{
			addValid(item);
		}

		/// <summary>
		/// A null array gives an empty list. Otherwise the members are added in array order through
		/// the base collection.
		/// </summary>
		public ViewMemberList(com.tormelin.ViewMember[] items)
		{
			bool flag = items != null;
			if (flag)
			{
				base.addAll(items);
			}
		}

		public ViewMemberList(IViewMembers items)
		{
			addAll(items);
		}

		public ViewMemberList(java.util.Collection items)
		{
			addAll(items);
		}

		public ViewMemberList(com.quavavio.tormelin.Items items)
		{
			addAll(items);
		}

		/// <summary>
		/// Always passes true to the base, so this method can only lock the list and never unlock
		/// it.
		/// </summary>
		public new virtual void setReadOnly()
		{
			base.setReadOnly(true);
		}

		/// <summary>
		/// The index of the member itself (not an equal one), or -1 if it is not in the list.
		/// </summary>
		public virtual int positionOf(object vm)
		{
			for (int i = 0; i < size(); i++)
			{
				if (@get(i) == vm)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Returns true only when obj is a ViewMember and the add reports a change. Null and
		/// objects of other types are ignored and return false.
		/// </summary>
		public virtual bool addValid(object obj)
		{
		    if (obj is com.tormelin.ViewMember)
		    {
		        var res = @add(obj);
		        if (res)
		            return true;
		    }
		    return false;
		}

		/// <summary>
		/// Every wrapped item is unwrapped and cast before anything is added. If a cast fails, the
		/// exception is thrown while the list is still unchanged. A null argument returns false.
		/// </summary>
		public virtual new bool addAll(com.quavavio.tormelin.Items items)
		{
			bool flag = items != null;
			bool result;
			if (flag)
			{
				int num = items.size();
				com.tormelin.ViewMember[] array = new com.tormelin.ViewMember[num];
				int i = 0;
				while (i < num)
				{
					array[i] = (com.tormelin.ViewMember)items.getAt(i).unwrap();
					i++;
				}
				result = base.addAll(array);
			}
			else
			{
				result = false;
			}
			return result;
		}

		public virtual bool addAll(IViewMembers list)
		{
			return list != null && base.addAll(list.toArray(null));
		}

		/// <summary>
		/// A ViewMemberCollection is first copied into a ViewMember array of its exact size and
		/// then added as an array. Other collections go to the base addAll, and null returns false.
		/// </summary>
		public override bool addAll(java.util.Collection items)
		{
			bool flag = items != null;
			bool result;
			if (flag)
			{
				bool flag2 = items is com.tormelin.ViewMemberCollection;
				if (flag2)
				{
					com.tormelin.ViewMemberCollection viewMemberCollection = (com.tormelin.ViewMemberCollection)items;
					result = addAll(viewMemberCollection.toArray(new com.tormelin.ViewMember[viewMemberCollection.size()]));
				}
				else
				{
					result = base.addAll(items);
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Reuses arr when it can hold every member; otherwise, including when arr is null, it
		/// allocates an array of exactly size().
		/// </summary>
		public virtual com.tormelin.ViewMember[] toArray(com.tormelin.ViewMember[] arr)
		{
			bool flag = arr == null || arr.Length < size();
			if (flag)
			{
				arr = new com.tormelin.ViewMember[size()];
			}
			base.toArray(arr);
			return arr;
		}

		/// <summary>
		/// Keeps only the members that are Items, in list order, so the result can be shorter than
		/// the list.
		/// </summary>
		public virtual com.tormelin.Item[] toItemArray()
		{
			com.tormelin.ViewMember[] array = toArray(null);
			java.util.Vector vector = new java.util.Vector();
			for (int i = 0; i < array.Length; i++)
			{
				bool flag = array[i] is com.tormelin.Item;
				if (flag)
				{
					vector.add(array[i]);
				}
			}
			return (com.tormelin.Item[])vector.toArray(new com.tormelin.Item[0]);
		}

		public virtual com.tormelin.ViewMemberCollection toElreviaItems()
		{
			com.tormelin.Item[] items = toItemArray();
			return new com.tormelin.ViewMemberCollection((com.tormelin.ViewMember[])items);
		}

		/// <summary>
		/// The wrapper copies the Item members once, when it is constructed. Later changes to this
		/// list do not change its getAt or size results.
		/// </summary>
		public virtual com.quavavio.tormelin.Items toQuavaVioItems()
		{
			return new ViewMemberList.QuavaVioItems(this);
		}

		/// <summary>
		/// Keeps a member when "its ID is in itemIDs" equals validIsMatch. For example, with IDs
		/// {3,5} and members 3, 4 and 5, true keeps 3 and 5, and false keeps 4. The result follows
		/// this list's order, not the order of itemIDs.
		/// </summary>
		public virtual IViewMembers getFromIDs(int[] itemIDs, bool validIsMatch)
		{
			Hashtable hashtable = new Hashtable(itemIDs.Length);
			for (int i = 0; i < itemIDs.Length; i++)
			{
				java.lang.Integer integer = new java.lang.Integer(itemIDs[i]);
				// Each ID is stored as both key and value, so the contains test further down finds
				// it whether it checks keys or values.
				hashtable.put(integer, integer);
			}
			ViewMemberList viewMemberList = new ViewMemberList();
			java.util.Iterator it = iterator();
			while (it.hasNext())
			{
				com.tormelin.ViewMember viewMember = (com.tormelin.ViewMember)it.next();
				bool flag = hashtable.contains(new java.lang.Integer(viewMember.getID())) == validIsMatch;
				if (flag)
				{
					viewMemberList.add(viewMember);
				}
			}
			return viewMemberList;
		}

		public virtual int[] getIDs()
		{
			int[] array = new int[size()];
			java.util.Iterator it = iterator();
			for (int i = 0; it.hasNext(); array[i++] = ((com.tormelin.ViewMember)it.next()).getID())
			{
			}
			return array;
		}

		/// <summary>
		/// Keeps the members whose isNew() equals validIsNew, in list order.
		/// </summary>
		public virtual IViewMembers getValid(bool validIsNew)
		{
			ViewMemberList viewMemberList = new ViewMemberList();
			java.util.Iterator it = iterator();
			while (it.hasNext())
			{
				com.tormelin.ViewMember viewMember = (com.tormelin.ViewMember)it.next();
				bool flag = viewMember.isNew() == validIsNew;
				if (flag)
				{
					viewMemberList.add(viewMember);
				}
			}
			return viewMemberList;
		}

		public virtual int[] getValidIDs()
		{
			// Uses false, so only members that are not new contribute IDs.
			IViewMembers viewMembers = getValid(false);
			int num = viewMembers.size();
			int[] array = new int[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = viewMembers.getAt(i).getID();
			}
			return array;
		}

		/// <summary>
		/// With null, the whole cache is refreshed. Otherwise only the listed properties are
		/// refreshed.
		/// </summary>
		public virtual void refresh(Property[] properties)
		{
			bool flag = properties == null;
			if (flag)
			{
				getCache().refresh();
			}
			else
			{
				getCache().refresh(new PropertyCollection(properties));
			}
		}

		/// <summary>
		/// Does nothing if the list is empty, if the first member's server is null or disconnected,
		/// or if none of the names resolves to a property. Names that do not resolve are skipped.
		/// </summary>
		public virtual void populate(string[] propertyNames)
		{
			bool flag = this.size() > 0;
			if (flag)
			{
				// The first member's type is used to resolve the names for the whole list.
				com.tormelin.Type type = getAt(0).getType();
				Server server = type.getServer();
				bool flag2 = server == null || !server.isConnected();
				if (!flag2)
				{
					ObjectList l = new ObjectList();
					for (int i = 0; i < propertyNames.Length; i++)
					{
						bool flag3 = type.getProperties().find(propertyNames[i]) != null;
						if (flag3)
						{
							l.add(type.getProperties().find(propertyNames[i]));
						}
					}
					bool flag4 = l.size() > 0;
					if (flag4)
					{
						Property[] array = new Property[l.size()];
						l.toArray(array);
						populate(array);
					}
				}
			}
		}

		public virtual void populate(Property[] properties)
		{
			bool flag = properties == null;
			if (flag)
			{
				getCache().populate();
			}
			else
			{
				getCache().populate(new PropertyCollection(properties));
			}
		}

		/// <summary>
		/// Leaves the list's order untouched and returns positions 0..size-1 sorted by sc. Calling
		/// reorder with this result applies the sort.
		/// </summary>
		public virtual java.lang.Integer[] sortByIndex(com.tormelin.util.SortCompare sc)
		{
			java.lang.Integer[] indexArray = ViewMemberList.getIndexArray(this.size());
			QuickSort.sortArray(indexArray, sc);
			return indexArray;
		}

		/// <summary>
		/// Extends the shared cache from its current length up to size, then returns a fresh copy
		/// of the first size entries. The copy is needed because QuickSort sorts the returned array
		/// in place. For example, with a cache of length 3 and size 5, slots 3 and 4 are filled and
		/// entries 0..4 are copied.
		/// </summary>
		private static java.lang.Integer[] getIndexArray(int size)
		{
			int num;
			if (ViewMemberList.integerCache == null)
			{
				num = 0;
				ViewMemberList.integerCache = new java.lang.Integer[size];
			}
			else
			{
				num = ViewMemberList.integerCache.Length;
				bool flag = size > ViewMemberList.integerCache.Length;
				if (flag)
				{
					java.lang.Integer[] dst = new java.lang.Integer[size];
					java.lang.System.arraycopy(ViewMemberList.integerCache, 0, dst, 0, num);
					ViewMemberList.integerCache = dst;
				}
			}
			while (num < ViewMemberList.integerCache.Length)
			{
				ViewMemberList.integerCache[num] = new java.lang.Integer(num);
				num++;
			}
			java.lang.Integer[] array = new java.lang.Integer[size];
			java.lang.System.arraycopy(ViewMemberList.integerCache, 0, array, 0, size);
			return array;
		}

		/// <summary>
		/// Returns a new list with the members swapped pairwise from both ends. This list stays
		/// unchanged.
		/// </summary>
		public virtual ViewMemberList reverseOrder()
		{
			com.tormelin.ViewMember[] array = toArray(null);
			int i = 0;
			int num = array.Length - 1;
			while (i < num)
			{
				com.tormelin.ViewMember viewMember = array[i];
				array[i] = array[num];
				array[num] = viewMember;
				i++;
				num--;
			}
			return new ViewMemberList(array);
		}

		/// <summary>
		/// Position i of the new order takes the member at old index map[i]. Only the first
		/// min(map.Length, size) entries are read, and indexes at or beyond size are skipped, so
		/// the list can come out shorter. The old contents are cleared before the new order is
		/// added.
		/// </summary>
		public virtual void reorder(java.lang.Integer[] map)
		{
			com.tormelin.ViewMember[] array = toArray(null);
			int num = java.lang.Math.min(map.Length, array.Length);
			java.util.Vector vector = new java.util.Vector();
			for (int i = 0; i < num; i++)
			{
				int num2 = map[i].intValue();
				bool flag = num2 < array.Length;
				if (flag)
				{
					vector.add(array[num2]);
				}
			}
			clear();
			base.addAll(vector.toArray());
		}

		public override string ToString()
		{
			return "toString removed for j# sake";
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227077)]
		public override object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		/// <summary>
		/// A snapshot of the outer list's Item members. getAt wraps an element on each call, and
		/// getViewMemberList returns the live outer list.
		/// </summary>
		[JavaFlags(33)]
		[JavaInterfaces("1;com/quavavio/tormelin/Items;")]
		[InnerAttribute]
		public class QuavaVioItems : com.quavavio.tormelin.Items
		{
			[JavaFlags(0)]
			public com.tormelin.Item[] items;
			[JavaFlags(32770)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            private ViewMemberList nf;
			public virtual com.quavavio.tormelin.Item getAt(int index)
			{
				return com.quavavio.tormelin.Item.wrap(this.items[index]);
			}

			public virtual int size()
			{
				return this.items.Length;
			}

			public virtual ViewMemberList getViewMemberList()
			{
				return nf;
			}

			public QuavaVioItems(ViewMemberList a)
			{
				nf = a;
				this.items = this.nf.toItemArray();
			}
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override string ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
	}
}
