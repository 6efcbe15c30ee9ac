/*
 * Wraps another Throwable as the cause of a runtime exception, so callers can get it back with
 * getException. The cause-only constructor takes its message from the cause, so passing a null
 * cause there throws.
 */
namespace com.elrevia.tormelin.gui {

    using System;

    public class NestedException : java.lang.RuntimeException {
	private java.lang.Throwable m_cause;

	private NestedException() {
	    this.m_cause = null;
	}

	public NestedException( String message ) : base( message ) {
	    this.m_cause = null;
	}

	public NestedException( String message, java.lang.Throwable cause ) : base( message ) {
	    this.m_cause = null;
	    this.m_cause = cause;
	}

	public NestedException( java.lang.Throwable cause ) : base( cause.getMessage() ) {
	    this.m_cause = null;
	    this.m_cause = cause;
	}

	public java.lang.Throwable getException() {
	    return this.m_cause;
	}
    }
}
