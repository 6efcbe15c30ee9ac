// Stand-in for the J# runtime (vjslib): java.lang.Throwable over System.Exception.
namespace java.lang
{
    public class Throwable : global::System.Exception
    {
        // Java keeps a detail message that may be null; .NET's Message never is.
        private readonly string m_detail;

        public Throwable() { }

        public Throwable(string message) : base(message)
        {
            m_detail = message;
        }

        public Throwable(string message, global::System.Exception cause) : base(message, cause)
        {
            m_detail = message;
        }

        public Throwable(global::System.Exception cause) : base(cause == null ? null : cause.ToString(), cause)
        {
            m_detail = cause == null ? null : cause.ToString();
        }

        public override string Message
        {
            get { return m_detail ?? base.Message; }
        }

        public virtual string getMessage()
        {
            return m_detail;
        }

        public virtual string getLocalizedMessage()
        {
            return getMessage();
        }

        public virtual void printStackTrace()
        {
            global::System.Console.Error.WriteLine(stackText());
        }

        public virtual void printStackTrace(java.io.PrintWriter writer)
        {
            writer.println(stackText());
        }

        public virtual void printStackTrace(java.io.PrintStream stream)
        {
            stream.println(stackText());
        }

        private string stackText()
        {
            global::System.Text.StringBuilder text = new global::System.Text.StringBuilder(ToString());
            string trace = StackTrace;
            if (trace != null)
            {
                foreach (string line in trace.Split('\n'))
                {
                    string frame = line.Trim();
                    // A null array appends nothing here; Java's append(char[]) throws
                    // NullPointerException for it.
                    if (frame.StartsWith("at "))
                        text.Append(global::System.Environment.NewLine).Append('\t').Append(frame);
                }
            }
            // The cause is printed only through its ToString, so a Throwable cause shows its class
            // name and message but none of its frames; Java prints the cause's own "at" lines
            // after "Caused by:".
            if (InnerException != null)
                text.Append(global::System.Environment.NewLine).Append("Caused by: ").Append(InnerException.ToString());
            return text.ToString();
        }

        /// <summary>The J# form of Object.clone, which subclasses override.</summary>
        public new virtual object MemberwiseClone()
        {
            return base.MemberwiseClone();
        }

        public override string ToString()
        {
            string message = getLocalizedMessage();
            string name = GetType().FullName;
            return message == null ? name : name + ": " + message;
        }
    }
}
