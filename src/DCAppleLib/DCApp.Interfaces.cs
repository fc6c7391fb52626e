/*
 * Declares the managed view of an application-info COM object, plus a storage-mode enum and an
 * application-list interface that hands out that object by name.
 */
namespace DCAppleLib {
  using System;
  using System.Runtime.InteropServices;

  #region COM Declarations
  /// <summary>
  /// No InterfaceType is given, so the interface is treated as dual. Declaration order fixes the
  /// vtable slots and the DispIds fix late-bound calls, so reordering members or changing an id
  /// breaks calls into the COM object.
  /// </summary>
  [ComImport(), Guid("66EFE87C-B962-439E-BB3D-093AD0EFCE9F")]
  public interface IDCAppInfo {
    [DispId(1)]
    string Name { [return: MarshalAs(UnmanagedType.BStr)]get; }
    [DispId(2)]
    string Version { [return: MarshalAs(UnmanagedType.BStr)]get; }
    [DispId(3)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetLastError();
    [DispId(6)]
    bool GetKeyValue([In, MarshalAs(UnmanagedType.BStr)] string bstrKey, [In] EStorageMode EStorageMode, [In] bool bEncoded, [MarshalAs(UnmanagedType.BStr)] out string pbstrRes);
    [DispId(7)]
    bool LockForEdit([In, MarshalAs(UnmanagedType.BStr)] string bstrVersionToLock, [MarshalAs(UnmanagedType.BStr)] out string pbstrNewVersion);
    [DispId(9)]
    bool Publish();
    [DispId(18)]
    bool SetKeyValueKXP([In, MarshalAs(UnmanagedType.BStr)] string bstrKXP, [In, MarshalAs(UnmanagedType.BStr)] string bstrValue);
    [DispId(21)]
    bool Save();
  }

  /// <summary>
  /// Where GetKeyValue looks for a stored setting.
  /// </summary>
  public enum EStorageMode {
    /// <summary>
    /// This is the only member, so its value is 0.
    /// </summary>
    storeDefault
  }

  /// <summary>
  /// The host's list of applications; OpenApplication gives the named application's info.
  /// </summary>
  public interface DirectAppList {
    bool OpenApplication([In, MarshalAs(UnmanagedType.BStr)] string bstrAppName, out IDCAppInfo ppAppInfo);
  }
  #endregion
}
