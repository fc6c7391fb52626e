/*
 * Declares COM interfaces for a data object and its setup nodes, with IDCO extending an otherwise
 * empty base interface.
 */
namespace TDCOLib {
  using System;
  using System.Runtime.InteropServices;

  #region Interfaces
  /// <summary>
  /// Member order sets the COM slots after those of the base interface, and the DispIds, which skip
  /// 2 and 6 to 8, must match the object's own ids.
  /// </summary>
  [ComImport(), Guid("69F9D30A-BEA7-4CC5-9A58-75A489B54C64")]
  public interface IDCO : ICustomTMDco {
    [DispId(1)]
    string Options { [return: MarshalAs(UnmanagedType.BStr)]get; [param: In, MarshalAs(UnmanagedType.BStr)]set; }
    [DispId(3)]
    string ID { [return: MarshalAs(UnmanagedType.BStr)]get; [param: In, MarshalAs(UnmanagedType.BStr)]set; }
    [DispId(4)]
    string Type { [return: MarshalAs(UnmanagedType.BStr)]get; [param: In, MarshalAs(UnmanagedType.BStr)]set; }
    /// <summary>
    /// This is a plain 32-bit integer, so no marshaling attribute is needed, unlike the string
    /// members.
    /// </summary>
    [DispId(5)]
    Int32 Status { get; [param: In]set; }
    [DispId(9)]
    string Text { [return: MarshalAs(UnmanagedType.BStr)]get; [param: In, MarshalAs(UnmanagedType.BStr)]set; }
  }

  [ComImport(), Guid("C905CD82-F1BE-4A96-A35A-F5D56F2C82CF")]
  public interface IDCOSetup {
    [DispId(1)]
    string Path { [return: MarshalAs(UnmanagedType.BStr)]get; [param: In, MarshalAs(UnmanagedType.BStr)]set; }
  }

  [ComImport(), Guid("97AB3418-FAB9-4E3C-97B8-A734991FCA04")]
  public interface IDCOSetupNode {
    [DispId(3)]
    string Name { [return: MarshalAs(UnmanagedType.BStr)]get; [param: In, MarshalAs(UnmanagedType.BStr)]set; }
    [DispId(4)]
    Int32 ObjectType { get; [param: In]set; }
  }
  #endregion
}
