/*
 * Adapts the Windows Forms message-filter hook so subclasses decide for each message whether it
 * stops there.
 */
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
   abstract public class MessageFilter : IMessageFilter
	{
      public MessageFilter()
      {}

      public bool PreFilterMessage(ref Message m)
      {
         // Message is a struct passed by value, so subclass changes to it don't reach the caller.
         return filterMessage(m);
      }

      abstract public bool filterMessage(Message m);
   }
}
