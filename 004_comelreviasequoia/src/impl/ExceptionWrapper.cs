/*
 * Wraps an untyped exception argument so log code can read its message, stack trace and text
 * without knowing what kind it is. The constructor keeps it either as a Java Throwable or as a
 * .NET Exception. Each getter checks the Java field first, then the .NET one, and then falls back.
 */
using System;

namespace com.elrevia.sequoia.impl
{
    public class ExceptionWrapper
    {
        private java.lang.Throwable m_exception;
        private Exception m_DotNetException;
        private string m_invalidMessage;
        public ExceptionWrapper(object exception)
        {
            m_exception = null;
            m_DotNetException = null;
            m_invalidMessage = "Invalid Exception";

            // Null or any other object, such as a string, leaves both fields null, so
            // isValidException returns false.
            if (exception != null)
                if (exception is java.lang.Throwable)
                    m_exception = (java.lang.Throwable)exception;
                else if (exception is Exception)
                    m_DotNetException = (Exception)exception;
        }

        public virtual bool isValidException()
        {
                return (m_exception != null || m_DotNetException != null);
        }

        public virtual System.String getMessage()
        {
            if (m_exception != null)
                return m_exception.getMessage();
            if (m_DotNetException != null)
                return m_DotNetException.Message;
            return m_invalidMessage;
        }

        public virtual System.String getStackTrace()
        {
            if (m_exception != null)
            {
                // A Java exception writes its trace to a PrintWriter, so the trace is captured in
                // a StringWriter and returned as text.
                java.io.StringWriter writer = new java.io.StringWriter();
                java.io.PrintWriter printer = new java.io.PrintWriter(writer);
                m_exception.printStackTrace(printer);
                // Closing flushes the printer before the writer's text is read.
                printer.close();
                return writer.ToString();
            }
            if (m_DotNetException != null)
                return m_DotNetException.StackTrace;
            // Unlike getMessage, there is no fallback text here: null means no exception was
            // wrapped.
            return null;
        }

        public override System.String ToString()
        {
            if (m_exception != null)
                return m_exception.ToString();
            if (m_DotNetException != null)
                return m_DotNetException.ToString();
            return m_invalidMessage;
        }
    }
} // namespace com.elrevia.sequoia.impl
