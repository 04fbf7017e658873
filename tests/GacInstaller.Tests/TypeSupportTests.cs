namespace GacInstaller.Tests
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Linq;
  using System.Reflection;
  using Eco.Interfaces;
  using Eco.Support;
  using Xunit;

  /// <summary>
  /// Every ResolveType test stays in this class: the library's cache of likely assemblies is static,
  /// and xunit runs the tests of one class one after another.
  /// </summary>
  public class ResolveTypeTests
  {
    static readonly ITypeResolutionService noService = null;

    [Fact]
    public void SearchWithoutServiceHonoursRequiredSuperclass()
    {
      Assert.Equal(typeof(TypeSupport), TypeSupport.ResolveType(typeof(TypeSupport).FullName, noService, null));
      Assert.Equal(typeof(ResolveTypeTests), TypeSupport.ResolveType(typeof(ResolveTypeTests).FullName, noService, typeof(object)));
      Assert.Null(TypeSupport.ResolveType(typeof(TypeSupport).FullName, noService, typeof(TypeSupport)));
      Assert.Null(TypeSupport.ResolveType(typeof(TypeSupport).FullName, noService, typeof(Exception)));
      Assert.Null(TypeSupport.ResolveType(null, noService, null));
      Assert.Null(TypeSupport.ResolveType("", noService, null));
    }

    [Fact]
    public void ServiceAndSiteAnswerFirst()
    {
      DesignerHost host = new DesignerHost();
      Assert.Equal(typeof(string), TypeSupport.ResolveType("System.String", (ITypeResolutionService)host, null));
      Assert.Equal(typeof(string), TypeSupport.ResolveType("System.String", (ISite)host, null));
      Assert.Equal(typeof(TypeSupport), TypeSupport.ResolveType(typeof(TypeSupport).FullName, (ISite)null, null));
    }

    /// <summary>
    /// A search that runs to the end loads every reference, so the on-demand load is checked first.
    /// System.Half stands for a type of the skipped "System." assemblies: netstandard, which xunit's
    /// references load, forwards System.String and would answer that name.
    /// </summary>
    [Fact]
    public void LoadsReferencesOnDemandThenSearchesToTheEnd()
    {
      Func<bool> visualBasicLoaded = () => AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "Microsoft.VisualBasic.Core");
      Assert.False(visualBasicLoaded());
      Type strings = TypeSupport.ResolveType("Microsoft.VisualBasic.Strings", noService, null);
      Assert.Equal("Microsoft.VisualBasic.Core", strings.Assembly.GetName().Name);
      Assert.True(visualBasicLoaded());

      Assert.Null(TypeSupport.ResolveType("No.Such.Type", noService, null));
      Assert.Null(TypeSupport.ResolveType("System.Half", noService, null));
    }

    /// <summary>
    /// Never called: it makes the test assembly reference Microsoft.VisualBasic.Core.
    /// </summary>
    static int VisualBasicLength(string text)
    {
      return Microsoft.VisualBasic.Strings.Len(text);
    }
  }

  public class TypeSupportTests
  {
    [Fact]
    public void ReadsValuesOfFullName()
    {
      string fullName = "Some.Library" + VersionInfo.AssemblySuffix;
      Assert.Equal(VersionInfo.AssemblyVersion, TypeSupport.GetAssemblyNameValue(fullName, "Version"));
      Assert.Equal("neutral", TypeSupport.GetAssemblyNameValue(fullName, "Culture"));
      Assert.Equal(VersionInfo.PublicKey, TypeSupport.GetAssemblyNameValue(fullName, "PublicKeyToken"));
      Assert.Equal("", TypeSupport.GetAssemblyNameValue(fullName, "Processor"));
      Assert.Equal("1.0.0.0", TypeSupport.GetAssemblyNameValue(typeof(TypeSupport).Assembly, "Version"));
    }

    [Fact]
    public void IsNullableTellsNullableTypes()
    {
      Assert.True(TypeSupport.IsNullable(typeof(int?)));
      Assert.True(TypeSupport.IsNullable(typeof(Nullable<>)));
      Assert.False(TypeSupport.IsNullable(typeof(int)));
      Assert.False(TypeSupport.IsNullable(typeof(List<int?>)));
      Assert.False(TypeSupport.IsNullable(null));
    }
  }

  /// <summary>
  /// What a designer host hands in: a site whose type-resolution service asks the runtime.
  /// </summary>
  class DesignerHost : ISite, ITypeResolutionService
  {
    public IComponent Component { get { return null; } }
    public IContainer Container { get { return null; } }
    public bool DesignMode { get { return true; } }
    public string Name { get; set; }

    public object GetService(Type serviceType)
    {
      return serviceType == typeof(ITypeResolutionService) ? this : null;
    }

    public Type GetType(string name)
    {
      return Type.GetType(name);
    }

    public Type GetType(string name, bool throwOnError)
    {
      return Type.GetType(name, throwOnError);
    }

    public Type GetType(string name, bool throwOnError, bool ignoreCase)
    {
      return Type.GetType(name, throwOnError, ignoreCase);
    }

    public Assembly GetAssembly(AssemblyName name)
    {
      return Assembly.Load(name);
    }

    public Assembly GetAssembly(AssemblyName name, bool throwOnError)
    {
      return Assembly.Load(name);
    }

    public string GetPathOfAssembly(AssemblyName name)
    {
      return Assembly.Load(name).Location;
    }

    public void ReferenceAssembly(AssemblyName name)
    {
    }
  }
}
