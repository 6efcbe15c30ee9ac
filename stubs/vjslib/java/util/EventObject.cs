// Stand-in for the J# runtime (vjslib): java.util.EventObject, an event that knows its source.
namespace java.util
{
    public class EventObject
    {
        [System.NonSerialized]
        protected object source;

        public EventObject(object source)
        {
            if (source == null)
                throw new java.lang.IllegalArgumentException("null source");
            this.source = source;
        }

        public virtual object getSource()
        {
            return source;
        }

        /// <summary>The J# form of Object.clone, which subclasses override.</summary>
        public new virtual object MemberwiseClone()
        {
            return base.MemberwiseClone();
        }

        public override string ToString()
        {
            return GetType().FullName + "[source=" + source + "]";
        }
    }
}
