/*
 * Unchecked exception carrying a message and a flag that tells whoever catches it whether to show
 * the error.
 */
using System;
using java.lang;
using com.elrevia.tormelin;

namespace com.elrevia.tormelin.gui.model.action 
{    
    public class VetoOperationException : RuntimeException
    {
    
    	private bool m_display = true;

        public VetoOperationException(System.String message) : this(message, true)
        {
        }

		public VetoOperationException(System.String message, bool display) : base(message)
        {
			m_display = display;
        }

		/// <summary>
		/// True unless the two-argument constructor was given false.
		/// </summary>
		public virtual bool displayError()
		{
			return m_display;
		}
    }
}
