/*
 * Keeps Item references in a growable array whose first elementCount slots are the live contents,
 * and exposes them both as a java.util list (get, size, add, remove, clear) and through typed
 * getAt, setAt and addAll calls. Every constructor copies its source into a new array, so later
 * changes to the source are not seen here. add and both addAll overloads call assureArrayLength
 * before writing past elementCount. remove shifts later items down and nulls the freed slot. Both
 * fields are public, so outside code that edits them must keep elementCount within the array
 * length.
 */
#pragma warning disable 109
namespace com.elrevia.tormelin.gui.model {
    
    
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/quavavio/tormelin/Items;")]
    public class QuavavioItemCollection : java.util.AbstractList, com.quavavio.tormelin.Items {
        
        /// <summary>
        /// Number of live items; slots from this index up to the array length are spare capacity.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public int elementCount;
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public com.quavavio.tormelin.Item[] elementData;
        
        public QuavavioItemCollection() : 
                base() {
            // Starts with a zero-length array; the first add grows it to ten slots through
            // assureArrayLength.
            this.elementData = new com.quavavio.tormelin.Item[0];
        }
        
        public QuavavioItemCollection(com.quavavio.tormelin.Item item) : 
                base() {
            this.elementData = new com.quavavio.tormelin.Item[1];
            this.elementData[0] = item;
            this.elementCount = 1;
        }
        
        public QuavavioItemCollection(java.util.List items) : 
                base() {
            this.elementCount = items.size();
            this.elementData = new com.quavavio.tormelin.Item[this.elementCount];
            // The array is sized to exactly size(), so List.toArray fills this array in place
            // rather than allocating another one.
            items.toArray(this.elementData);
        }
        
        
        public QuavavioItemCollection(com.quavavio.tormelin.Item[] items) : 
                base() {
            // A null array gives an empty collection instead of throwing.
            if ((items != null)) {
                this.elementCount = items.Length;
                this.elementData = new com.quavavio.tormelin.Item[items.Length];
                java.lang.System.arraycopy(((object)(items)), 0, ((object)(this.elementData)), 0, this.elementCount);
            }
            else {
                this.elementData = new com.quavavio.tormelin.Item[0];
            }
        }
        
        
        public QuavavioItemCollection(QuavavioItemCollection items) : 
                base() {
            this.elementCount = items.elementCount;
            // Copies only the live prefix, so the new array has no spare capacity even if the
            // source had some.
            this.elementData = new com.quavavio.tormelin.Item[this.elementCount];
            java.lang.System.arraycopy(((object)(items.elementData)), 0, ((object)(this.elementData)), 0, this.elementCount);
        }
        
        public QuavavioItemCollection(com.quavavio.tormelin.Items items) : 
                base() {
            this.elementCount = items.size();
            this.elementData = new com.quavavio.tormelin.Item[this.elementCount];
            // Filled from the last index down, but each item lands at its source index, so the
            // final order matches the source.
            for (int i = (this.elementCount - 1); (i >= 0); i += -1) {
                this.elementData[i] = items.getAt(i);
            }
        }
        
        
        /// <summary>
        /// Adapts the collection through ItemsWrapper and then reuses the Items constructor.
        /// </summary>
        public QuavavioItemCollection(com.tormelin.ViewMemberCollection items) : 
                this(((com.quavavio.tormelin.Items)(new ItemsWrapper(items)))) {
        }
        
        /// <summary>
        /// arr must hold at least size() slots or arraycopy throws; it is filled in place and
        /// returned, and its slots past size() are left untouched.
        /// </summary>
        public virtual com.quavavio.tormelin.Item[] toArray(com.quavavio.tormelin.Item[] arr) {
            java.lang.System.arraycopy(((object)(this.elementData)), 0, ((object)(arr)), 0, this.elementCount);
            return arr;
        }
        
        
        /// <summary>
        /// Reads the backing array directly, so an index between size() and the array length does
        /// not throw.
        /// </summary>
        public override object get(int index) {
            return this.elementData[index];
        }
        
        public virtual com.quavavio.tormelin.Item getAt(int index) {
            return this.elementData[index];
        }
        
        public virtual void setAt(int index, com.quavavio.tormelin.Item item) {
            this.elementData[index] = item;
        }
        
        
        /// <summary>
        /// Copies count items from items[start] into this array at index without changing
        /// elementCount, so anything written at or past size() stays outside size().
        /// </summary>
        public virtual void setAt(int index, com.quavavio.tormelin.Item[] items, int start, int count) {
            java.lang.System.arraycopy(((object)(items)), start, ((object)(this.elementData)), index, count);
        }
        
        
        public override int size() {
            return this.elementCount;
        }
        
        
        /// <summary>
        /// assureArrayLength(1) guarantees a free slot before the write at elementCount.
        /// </summary>
        public override bool add(object o) {
            this.assureArrayLength(1);
            this.elementData[this.elementCount++] = ((com.quavavio.tormelin.Item)(o));
            return true;
        }
        
        /// <summary>
        /// For example, with 4 items remove(1) copies items 2..3 to 1..2, nulls slot 3 and leaves 3
        /// items. An index outside 0..size()-1 changes nothing and returns null.
        /// </summary>
        public override object remove(int location) {
            com.quavavio.tormelin.Item removedElement = ((com.quavavio.tormelin.Item)(null));
            if (((location >= 0) 
                        && (location < this.elementCount))) {
                removedElement = this.elementData[location];
                if ((location < (this.elementCount - 1))) {
                    java.lang.System.arraycopy(((object)(this.elementData)), (location + 1), ((object)(this.elementData)), location, (this.elementCount - location - 1));
                }
                this.elementData[--this.elementCount] = ((com.quavavio.tormelin.Item)(null));
            }
            return removedElement;
        }
        
        /// <summary>
        /// Nulls each live slot from the end while counting down, and keeps the array's capacity.
        /// </summary>
        public override void clear() {
            while ((this.elementCount > 0)) {
                this.elementData[--this.elementCount] = ((com.quavavio.tormelin.Item)(null));
            }
        }
        
        
        /// <summary>
        /// Grows only when fewer than length slots are free, and then by at least ten. An empty
        /// collection gets ten slots on its first add, and adding 25 items to a full 10-slot array
        /// makes it 35 slots.
        /// </summary>
        private void assureArrayLength(int length) {
            if ((length > (this.elementData.Length - this.elementCount))) {
                if ((length < 10)) {
                    length = (int)(10);
                }
                com.quavavio.tormelin.Item[] newData = new com.quavavio.tormelin.Item[(this.elementData.Length + length)];
                java.lang.System.arraycopy(((object)(this.elementData)), 0, ((object)(newData)), 0, this.elementCount);
                this.elementData = newData;
            }
        }
        
        /// <summary>
        /// A null list is ignored. Items are written backward into the slots after elementCount,
        /// and elementCount is raised once all of them are in place.
        /// </summary>
        public virtual void addAll(com.quavavio.tormelin.Items list) {
            if ((list != null)) {
                int moreCount = list.size();
                this.assureArrayLength(moreCount);
                for (int i = (moreCount - 1); (i >= 0); i += -1) {
                    this.elementData[(this.elementCount + i)] = list.getAt(i);
                }
                this.elementCount += moreCount;
            }
        }
        
        public virtual void addAll(com.quavavio.tormelin.Item[] items) {
            if ((items != null)) {
                int moreCount = (int)(items.Length);
                this.assureArrayLength(moreCount);
                java.lang.System.arraycopy(((object)(items)), 0, ((object)(this.elementData)), this.elementCount, moreCount);
                this.elementCount += moreCount;
            }
        }
    }
}


#pragma warning restore 109
