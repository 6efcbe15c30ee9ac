/*
 * Switches a perspective context to the Search perspective and passes along an optional preset
 * text, which is given at construction or later through setTextField.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    public class OpenSearchOp : Operation
    {
        private string textField;

        public OpenSearchOp(string textField)
        {
            this.textField = textField;
        }

        public OpenSearchOp()
        {
        }

        public override string getID()
        {
            return "tormelin.open.search";
        }

        public override bool isEnabled(object desktop, ErrorHandler handler)
        {
            return true;
        }

        public override void performAction(object source, ErrorHandler handler)
        {
            // Any other kind of source is ignored without logging. The text may be null when the
            // parameterless constructor was used and no text was set afterwards.
            if (source is ViewPerspectiveContext)
            {
                ViewPerspectiveContext context = (ViewPerspectiveContext) source;
                context.showPerspective("Search", this.textField);
                TormeLinLogger.getDefaultLogger().logMessage(this.getID());
            }
        }

        public virtual void setTextField(string textField)
        {
            this.textField = textField;
        }
    }
}
