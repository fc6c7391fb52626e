// Stand-in for the host's ruleset base class. The host program that loads the plug-in hands this
// class in; it is not available here, so this file holds only what Ruleset overrides and calls.
namespace DCAppleLib {
  using System;
  using System.Collections.Generic;
  using System.Globalization;

  /// <summary>
  /// The base of every ruleset: the calls the host makes, the stored settings, and the events
  /// handed back to the host.
  /// </summary>
  public abstract class RulesetBase {
    private readonly Dictionary<string, object> settings = new Dictionary<string, object>();
    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    /// <summary>
    /// Raised by FireEvent; the host subscribes to it.
    /// </summary>
    public event Action<string, object> HostEvent;

    public abstract int ShowRuleset();
    public abstract object GetRulesetControl();
    public abstract object GetUIResult();
    public abstract bool CanCloseRS();
    public abstract void OnNewMapOnOpen(string strRuleID, string strNewMapOnOpen);
    public abstract void OnNewMapOnClose(string strRuleID, string strNewMapOnClose);
    public abstract string GetRuleMapOnOpen(string strRuleID);
    public abstract string GetRuleMapOnClose(string strRuleID);
    public abstract string GetRuleset();

    public virtual void OnSet(string strName, object oValue) {
      values[strName] = oValue;
    }

    public virtual object OnGet(string strName) {
      object oValue;
      return values.TryGetValue(strName, out oValue) ? oValue : null;
    }

    public void AppData(string strKey, object oValue) {
      settings[strKey] = oValue;
    }

    /// <summary>
    /// The stored setting as text, "" when it is unset or null.
    /// </summary>
    public string AppString(string strKey) {
      object oValue;
      settings.TryGetValue(strKey, out oValue);
      return Convert.ToString(oValue, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A stored bool, or text such as "True"; anything else is false.
    /// </summary>
    public bool AppBool(string strKey) {
      bool bValue;
      return bool.TryParse(AppString(strKey), out bValue) && bValue;
    }

    /// <summary>
    /// A stored int, a slider's double cut to an int, or text such as "300"; anything else is 0.
    /// </summary>
    public int AppInt(string strKey) {
      double dValue;
      return double.TryParse(AppString(strKey), NumberStyles.Float, CultureInfo.InvariantCulture, out dValue) ? (int)dValue : 0;
    }

    public void FireEvent(string strName, object oValue) {
      HostEvent?.Invoke(strName, oValue);
    }
  }
}
