/*
 * Wraps an ItemCommentControl as a custom control. It binds the item at construction and rebinds
 * it on each non-init refresh, and updateComment both detects and saves changes, with doChange
 * choosing which.
 */
using java.lang;
using com.elrevia.tormelin.gui;
using System.Windows.Forms;
namespace com.elrevia.tormelin.gui
{
     public class CustomCommentControl : CustomControl
     {
      public CustomCommentControl(com.tormelin.ViewMember item) : base()
      {
	setControl(new ItemCommentControl());
	((ItemCommentControl)getControl()).setItem(item);
      }
       public override void setControlValue(com.tormelin.ViewMember it, bool init)
       {
	 if (init == false)
	 {
	   ((ItemCommentControl)getControl()).setItem(it);
	 }
       }
       public override bool doUpdateOfValue(com.tormelin.ViewMember it, bool doChange)
       {
	 return ((ItemCommentControl)getControl()).updateComment(doChange);
       }
     }
} // namespace end
