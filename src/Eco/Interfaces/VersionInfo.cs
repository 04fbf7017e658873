namespace Eco.Interfaces
{
  using System;

  public static class VersionInfo
  {
    #region "Constants"

    public const string ProductVersion            = "5.0";
    public const string AssemblyVersion           = "5.0.0.0";
    public const string AssemblyFileVersion       = "5.0.0.3432";
    public const string PublicKey                 = "46a833be9e90de8c";
    public const string AssemblySuffix            = ", Version="+AssemblyVersion+", Culture=neutral, PublicKeyToken="+PublicKey;
    public const string CopyrightYears            = "2002-2008";
    public const string AssemblyCompany           = "RalleVex";
    public const string AssemblyCulture           = "";
    public const string AssemblyProduct           = "ECO";
    public const string AssemblyEcoTrademark      = "ECO is a registered trademark";               
    public const string AssemblyElreviaCopyright  = "Copyright (c) "+CopyrightYears+" Elrevia Software Corporation";
    public const string AssemblyMixedCopyright    = "Copyright (c) "+CopyrightYears+" Elrevia Software Corporation, 2007, 2008 RalleVex";
    public const string AssemblyRalleVexCopyright = "Copyright (c) 2007, 2008 RalleVex";
    public const string AssemblyConfiguration     = "Retail";                                     

    #endregion

    /// <summary>
    /// Runs once, before any of the three properties is first read.
    /// </summary>
    static VersionInfo()
    {
      // "5.0.0.3432" splits into four parts: index 0 gives major 5, index 1 gives minor 0 and
      // index 3 gives revision 3432. Index 2 is not read.
      string[] version = AssemblyFileVersion.Split('.');
      majorVersion = int.Parse(version[0]);
      minorVersion = int.Parse(version[1]);
      revision = int.Parse(version[3]);
    }

    /// <summary>
    /// These fields are set only by the static constructor, and the properties below just return
    /// them.
    /// </summary>
    private static int majorVersion;
    private static int minorVersion;
    private static int revision;

    #region "Public Properties"

    public static int MajorVersion
    {
      get
      {
        return VersionInfo.majorVersion;
      }
    }

    public static int MinorVersion
    {
      get
      {
        return VersionInfo.minorVersion;
      }
    }

    public static int Revision
    {
      get
      {
        return VersionInfo.revision;
      }
    }

    #endregion
  }
}
