using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Eco.Interfaces;

// Information about this assembly is defined by the following attributes.
// Change them to the values specific to your project.

[assembly: AssemblyTitle("GacInstaller")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration(VersionInfo.AssemblyConfiguration)]
[assembly: AssemblyCompany(VersionInfo.AssemblyCompany)]
[assembly: AssemblyProduct(VersionInfo.AssemblyProduct)]
[assembly: AssemblyCopyright(VersionInfo.AssemblyElreviaCopyright)]
[assembly: AssemblyTrademark(VersionInfo.AssemblyEcoTrademark)]
[assembly: AssemblyCulture(VersionInfo.AssemblyCulture)]

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion(VersionInfo.AssemblyFileVersion)]
[assembly: AssemblyDelaySign(false)]
[assembly: AssemblyKeyFile("")]
[assembly: AssemblyKeyName("")]

[assembly:CLSCompliant(false)]
