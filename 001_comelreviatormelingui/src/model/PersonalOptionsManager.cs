using System;
using com.elrevia.tormelin;
using com.tormelin;
using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.model {
  /// <summary>
  /// Moves option values between registered PersonalOptionControls and a TormeLinClientOptions set,
  /// with a separate default options instance as a fallback on load.
  /// </summary>
  public class PersonalOptionsManager {
		public PersonalOptionsManager() {
				 m_controls = new java.util.ArrayList();
				 m_keyMap = new Hashtable();
				 // setClientOptions must be called before configureControls, save or validation,
				 // since those read m_options directly.
				 m_options = null;
				 m_default = new TormeLinClientOptions();
		  }

	  public virtual TormeLinClientOptions getClientOptions() {
		return m_options;
	  }

	  public virtual void setClientOptions(TormeLinClientOptions opts) {
		m_options = opts;
	  }

	  //
	  // API for refreshing contents of the UI controls
	  //

	  /* Inform the manager that the controls will be assigned. Each control will ask the
	   * manager for the value assigned to the option key that it manages.
	   */
	  public virtual void addControl(PersonalOptionControl c)
	  {
		m_controls.add(c);
		// Controls are indexed by key so validation can find the control to focus; a second
		// control with the same key replaces the first in this map but both stay in m_controls.
		m_keyMap.put(c.getOptionKey(), c);
	  }

	  public virtual void clearControls()
	  {
		m_controls.clear();
		m_keyMap.clear();
	  }

	  /* Tell all the registered controls to refresh their contents using the tied
	   * option values.
	   */
	  public virtual void configureControls()
	  {
		int numControls = m_controls.size();
		for (int i = 0; i < numControls; ++i) {
		  PersonalOptionControl c = (PersonalOptionControl)m_controls.get(i);
		  String key = c.getOptionKey();
		  String val = getOptionValue(key);

		  c.setOptionValue(val);
		}
	  }

	  //
	  // API for saving the UI contents
	  //

	  private String getOptionValue(String key) {
		String val = m_options.getOption(key, null);
		if (val == null) {
		  val = m_default.getOption(key, null);
		}
		return val;
	  }
			  /* Validates and saves the values of the UI controls to the constructor-owned
	   * client options.
	   *
	   * Must be matched in operation by the configureControls() method.
	   * Attributes can be parsed by the PersonalOptionControl subclass, if it manages
	   * a complicated setting, such as most types of numbers, URLs, et al.
	   */
			  public virtual bool save(ErrorHandler h) {
		// Validation runs only when some value changed, and nothing is written if validation
		// fails, though the changed values stay in m_options in memory.
		if (saveControlSettings()) {
		  // A non-number for the refresh time must not seem to be saved
		  if (validateSettings(h)) {
			m_options.save();
			return true;
		  }
		}
		return false;
	  }

	  public virtual bool saveControlSettings() {
		int numControls = m_controls.size();
		bool dirty = false;
		for (int i = 0; i < numControls; ++i) {
		  PersonalOptionControl c = (PersonalOptionControl)m_controls.get(i);
		  String key = c.getOptionKey();
		  String curValue = m_options.getOption(key, null);
		  String newValue = c.getOptionValue();

		  // A null from a control means it has nothing to store, so the key keeps its current
		  // value.
		  if (newValue != null && !sameValue(curValue, newValue)) {
						m_options.setOption(key, newValue);
						dirty = true;
		  }
		 }
		 return dirty;
	  }

	  /// <summary>
	  /// Null-aware equality: two nulls match, one null does not.
	  /// </summary>
	  private bool sameValue(String a, String b) {
		if (a == null) {
		  if (b == null) {
			return true;
		  } else {
			return false;
		  }
		} else if (b == null) {
		  return false;
		}
		return a.Equals(b);
	  }

	  private PersonalOptionControl isManagingKey(String key)
	  {
		return (PersonalOptionControl)m_keyMap.get(key);
	  }

	  /* Validates the values of the UI controls to the constructor-owned
	   * client options.
	   *
	   * Must be matched in operation by the configureControls() and savePolicies() methods.
	   * Validation can be parsed by the PersonalOptionControl subclass, if it manages
	   * a complicated setting, such as most types of numbers, URLs, et al.
	   */
			  public virtual bool validateSettings(ErrorHandler h) {
	    // Refresh time is checked in minutes, 1 to 1440, with scale 1.
	    if (!verifyNumberField("Workspace::Auto Refresh",
						   "Workspace::Refresh Time",
						     1, 1440, 1, h)) {
	      return false;
	    }

	    // The instant-refresh bounds are only checked when the Falcon option is enabled; both use
	    // 5 to 3600.
	    if (getEnabled("Workspace::Falcon")) {
	      if (!verifyNumberField("Workspace::Instant Refresh",
				     "Workspace::Instant Refresh Min Time",
				     5, 3600, 1, h)) {
		return false;
	      }
	      if (!verifyNumberField("Workspace::Instant Refresh",
				     "Workspace::Instant Refresh Max Time",
		       5, 3600, 1, h)) {
		return false;
	      }
	    }

	    const int minMinutes = 1;
	    const int maxMinutes = 1440;
	    // Scale for the per-type check intervals: a stored value must lie between 60 and 86400,
	    // i.e. 1 to 1440 minutes multiplied by 60, while the warning still quotes 1 and 1440.
	    const int inSeconds = 60;
	    Server currentServer = ExtraPersonalOptions.getCurrentServer();
	    if (currentServer != null) {
	      // This method can be called before the Options Dialog is
	      // initialized.  We want to ignore this case.
	      TypeCollection types = currentServer.getTypes();
	      String[] typeNames = ExtraPersonalOptions.getComponentOrder(currentServer);
	      for (int i = 0; i < typeNames.Length; i++) {
		com.tormelin.Type type = types.find(typeNames[i]);
		// Only tabbed component types other than file, folder and audit get a new-item check
		// interval.
		if (!SDKTypeUtils.isTabbedComponent(type)) {
		  continue;
		}
		if (SDKTypeUtils.isFile(type)
		    || SDKTypeUtils.isFolder(type)
					|| SDKTypeUtils.isAudit(type)
					) {
		  continue;
		}
		if (!verifyNumberField(ExtraPersonalOptions.getCheckNewItemActivatedKey(typeNames[i], currentServer),
				       ExtraPersonalOptions.getCheckNewItemIntervalKey(typeNames[i], currentServer),
				       minMinutes, maxMinutes, inSeconds, h)) {
		  return false;
		}
	      }
	    }
	    return true;
	  }

	  private bool verifyNumberField(String enabledKey, String valueKey,
					 int minimum, int maximum, int scale, ErrorHandler h) {
	    PersonalOptionControl c = isManagingKey(valueKey);
	    // A key with no registered control counts as valid, since there is nothing to focus or
	    // correct.
	    if (c == null) {
	      return true;
	    }
	    if (getEnabled(enabledKey)) {
	      try {
		String val = m_options.getOption(valueKey, null);
		// A missing or non-numeric value throws and is reported through the same range warning as
		// an out-of-range number.
		int num = java.lang.Integer.parseInt(val);

		// The range is compared after scaling; for example scale 60 and bounds 1 to 1440 accept 60
		// to 86400.
		if (num < (scale * minimum) || num > (scale * maximum)) {
		  UserInput.showWarning(h,
			Res.formatKey(ResIDs.INTEGER_MINUTES_RANGE_WARNING_MSG,
			  new Object[] { new java.lang.Integer(minimum), new java.lang.Integer(maximum) }));
		  c.requestFocus();
		  return false;
		}
	      } catch (Exception) {
		UserInput.showWarning(h,
		  Res.formatKey(ResIDs.INTEGER_MINUTES_RANGE_WARNING_MSG,
		    new Object[] { new java.lang.Integer(minimum), new java.lang.Integer(maximum) }));
		c.requestFocus();
		return false;
	      }
	    }
	    return true;
	  }

	  /// <summary>
	  /// True for any stored value other than "0"; a missing key counts as "0", i.e. disabled.
	  /// </summary>
	  private bool getEnabled(String key) {
	    bool noVal = true;
	    String val = m_options.getOption(key, "0");
	    return val.Equals("0") ^ noVal;
	  }

	  public virtual Object MemberwiseClone() {
		return base.MemberwiseClone();
	  }

	  public override String ToString() {
		return GetType().FullName + "@" + GetHashCode().ToString("x");
	  }

			Hashtable m_keyMap;
			java.util.ArrayList m_controls;
			// option management
			TormeLinClientOptions m_options;
			TormeLinClientOptions m_default;
			}
		}
