// Stand-in for the J# runtime (vjslib): java.lang.Throwable over System.Exception.
namespace java.lang
{
    public class Throwable : System.Exception
    {
        public Throwable() { }

        public Throwable(string message) : base(message) { }

        public Throwable(string message, System.Exception cause) : base(message, cause) { }

        public virtual string getMessage()
        {
            return base.Message;
        }

        public virtual void printStackTrace(java.io.PrintWriter writer)
        {
            writer.println(ToString());
        }

        public override string ToString()
        {
            string message = getMessage();
            string name = GetType().FullName;
            return message == null ? name : name + ": " + message;
        }
    }
}
