/*
 * Registers the Gantry component as a plugin. initialize stores the display action, the options
 * name and an options pane under fixed keys, and getID returns the shared
 * GantryConstants.GANTRY_ID. Performing the action opens a new GantryForm.
 */
using com.elrevia.gantry.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.ms.vjsharp.cor;

namespace com.elrevia.gantry.gui.model {
  public class GantryPlugin : Plugin {

    public GantryPlugin() {
    }

    public override void initialize() {
      this.putValue("ActionInfoKey", Res.getActionInfo(ResIDs.GANTRY_PLUGIN_DISPLAY_NAME_ACTION));
      this.putValue("OptionsNameKey", Res.getActionInfo(ResIDs.GANTRY_PLUGIN_OPTIONS_DISPLAY_NAME_ACTION));
      this.putValue("OptionsPanelKey", new GantryOptionsPane());
    }

    public override string getID() {
      return GantryConstants.GANTRY_ID;
    }

    /// <summary>
    /// Each call creates and shows a separate form, and the source and handler arguments are not
    /// used.
    /// </summary>
    public override void performAction(object source, ErrorHandler handler) {
      GantryForm form = new GantryForm();
      form.Show();
    }

    /// <summary>
    /// Always reports enabled, whatever the source or handler.
    /// </summary>
    public override bool isEnabled(object source, ErrorHandler handler) {
      return true;
    }

    [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
    [JavaFlags(4227077)]
    public virtual object MemberwiseClone() {
      ms.vjsharp.lang.ObjectImpl.clone(this);
      return base.MemberwiseClone();
    }

    [JavaFlags(4227073)]
    public override string ToString() {
      return ms.vjsharp.lang.ObjectImpl.jloToString(this);
    }
  }
}
