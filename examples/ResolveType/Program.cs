namespace GacInstaller.Examples
{
  using System;
  using System.ComponentModel.Design;
  using Eco.Interfaces;
  using Eco.Support;

  /// <summary>
  /// Prints the library's version numbers, then resolves each type name given on the command line.
  /// </summary>
  static class Program
  {
    static void Main(string[] args)
    {
      Console.WriteLine("Version {0}.{1}, revision {2}", VersionInfo.MajorVersion, VersionInfo.MinorVersion, VersionInfo.Revision);
      foreach (string typeName in args)
      {
        Type type = TypeSupport.ResolveType(typeName, (ITypeResolutionService)null, null);
        Console.WriteLine("{0}: {1}", typeName, type == null ? "not found" : type.AssemblyQualifiedName);
      }
    }
  }
}
