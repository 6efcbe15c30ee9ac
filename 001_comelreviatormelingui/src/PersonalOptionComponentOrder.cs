/*
 * Shows a component order option as a strip of tabs. setOptionValue keeps the raw string, parses
 * it into component identifiers through ExtraPersonalOptions, and rebuilds one tab per identifier
 * in that order, labelled with its display name. getOptionValue hands back the stored string
 * unchanged, and the option key comes from ExtraPersonalOptions rather than from a caller.
 * getPreferredSize measures the tab labels so a surrounding layout can size the strip to fit them.
 */
namespace com.elrevia.tormelin.gui
{
    [com.ms.vjsharp.cor.JavaInterfaces("2;com/elrevia/tormelin/gui/model/PersonalOptionControl;com/elrevia/tormelin/gui/SizableComponent;")]
    public class PersonalOptionComponentOrder : System.Windows.Forms.TabControl, com.elrevia.tormelin.gui.model.PersonalOptionControl, SizableComponent
    {
        /// <summary>
        /// Raw string from the last setOptionValue, returned as is. It stays null until the first
        /// call, so getOptionValue yields null before then.
        /// </summary>
        private System.String m_value;

        private System.ComponentModel.IContainer components = null;

        public PersonalOptionComponentOrder() : base()
        {
            PersonalOptionComponentOrder enclosingInstance = this;
            m_value = null;
            enclosingInstance.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            PersonalOptionComponentOrder enclosingInstance = this;
            components = new System.ComponentModel.Container();
            enclosingInstance.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            enclosingInstance.Size = new System.Drawing.Size(0, 20);
        }
        #endregion

        public virtual System.String getOptionKey()
        {
            // The key is fixed, so every instance reads and writes the same option.
            return com.elrevia.tormelin.gui.model.ExtraPersonalOptions.getComponentOrderKey();
        }

        public virtual System.String getOptionValue()
        {
            return m_value;
        }

        public virtual void setOptionValue(System.String val)
        {
            PersonalOptionComponentOrder enclosingInstance = this;

            m_value = val;
            // Layout stays suspended while the tabs are rebuilt, and the finally block resumes it
            // even if parsing or page creation throws.
            enclosingInstance.SuspendLayout();
            try
            {

                // This local array hides the components field inside this method. It holds the
                // parsed identifiers in display order.
                System.String[] components = com.elrevia.tormelin.gui.model.ExtraPersonalOptions.parseComponentOrder(val);

                // Old pages are removed first, so repeated calls replace the tabs instead of
                // adding to them.
                enclosingInstance.Controls.Clear();

                for (int i = 0; i < components.Length; ++i)
                {
                    System.String name = com.elrevia.tormelin.gui.model.SDKDisplayNames.getComponentTabName(components[i]);
                    System.Windows.Forms.TabPage t = new FormLayoutTabPage();
                    t.Location = new System.Drawing.Point(0, 0);
                    t.Size = new System.Drawing.Size(0, 0);
                    // Name keeps the identifier, Text the display name, and TabIndex the position
                    // in the order.
                    t.Name = components[i];
                    t.TabIndex = i;
                    t.Text = name;

                    enclosingInstance.Controls.Add(t);
                }

            }
            finally
            {
                enclosingInstance.ResumeLayout();
            }
        }

        public virtual void requestFocus()
        {

            PersonalOptionComponentOrder enclosingInstance = this;
            if (enclosingInstance.CanFocus)
                enclosingInstance.Focus();
        }

        public virtual System.Drawing.Size getPreferredSize()
        {

            PersonalOptionComponentOrder enclosingInstance = this;
            System.Drawing.Size _default = enclosingInstance.Size;
            System.Drawing.Graphics g = null;
            // Each label gets its measured width plus this pad. For example, labels measuring 40
            // and 30 pixels give a width of 40+15+30+15 = 100, and the height is the font height
            // plus 15.
            int pad = 15;
            int sum = 0;

            try
            {
                g = CreateGraphics();
                System.Drawing.Font f = Font;
                int size = enclosingInstance.Controls.Count;

                for (int i = 0; i < size; ++i)
                {
                    System.Windows.Forms.Control c = enclosingInstance.Controls[i];
                    // Only TabPage children count toward the width, and any other child control is
                    // skipped.
                    if (c is System.Windows.Forms.TabPage)
                    {
                        System.String txt = ((System.Windows.Forms.TabPage)c).Text;
                        int width = com.ms.vjsharp.util.Utilities.floatToInt(g.MeasureString(txt, f).Width);
                        sum += width + pad;
                    }
                }
                return new System.Drawing.Size(sum, f.Height + 15);

            }
            catch (System.Exception x)
            {
                java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(x);
                // If creating graphics or measuring throws, the current Size is returned instead.
                return _default;
            }
            finally
            {
                // The Graphics object is disposed on both the normal and the exception path.
                if (g != null) 
                    g.Dispose();
            }
        }
    }
}
