/*
 * Checks that the library assembly's name and metadata attributes match the VersionInfo constants,
 * and pins the major, minor and revision numbers VersionInfo exposes.
 */
namespace GacInstaller.Tests
{
  using System;
  using System.Reflection;
  using Eco.Interfaces;
  using Eco.Support;
  using Xunit;

  /// <summary>
  /// The attributes that src/AssemblyInfo.cs stamps on the library, and the numbers VersionInfo parses.
  /// </summary>
  public class VersionInfoTests
  {
    [Fact]
    public void AssemblyCarriesVersionInfoConstants()
    {
      // Any type from the library would do; TypeSupport only serves to locate its assembly.
      Assembly library = typeof(TypeSupport).Assembly;
      Assert.Equal("GacInstaller", library.GetCustomAttribute<AssemblyTitleAttribute>().Title);
      Assert.Equal(new Version(1, 0, 0, 0), library.GetName().Version);
      // GetCustomAttribute returns null when the attribute is absent, so a missing attribute fails
      // here with a NullReferenceException rather than an inequality.
      Assert.Equal(VersionInfo.AssemblyConfiguration, library.GetCustomAttribute<AssemblyConfigurationAttribute>().Configuration);
      Assert.Equal(VersionInfo.AssemblyCompany, library.GetCustomAttribute<AssemblyCompanyAttribute>().Company);
      Assert.Equal(VersionInfo.AssemblyProduct, library.GetCustomAttribute<AssemblyProductAttribute>().Product);
      Assert.Equal(VersionInfo.AssemblyElreviaCopyright, library.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright);
      Assert.Equal(VersionInfo.AssemblyEcoTrademark, library.GetCustomAttribute<AssemblyTrademarkAttribute>().Trademark);
      Assert.Equal(VersionInfo.AssemblyCulture, library.GetName().CultureName);
      Assert.Equal(VersionInfo.AssemblyFileVersion, library.GetCustomAttribute<AssemblyFileVersionAttribute>().Version);
    }

    [Fact]
    public void VersionNumbersComeFromFileVersion()
    {
      // These literals follow the file version, so they must change whenever that constant does.
      Assert.Equal(5, VersionInfo.MajorVersion);
      Assert.Equal(0, VersionInfo.MinorVersion);
      Assert.Equal(3432, VersionInfo.Revision);
    }
  }
}
