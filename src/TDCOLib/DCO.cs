namespace TDCOLib {
  /// <summary>
  /// Base interface of IDCO in the host's type library; nothing here calls its members.
  /// </summary>
  public interface ICustomTMDco {
  }
}
