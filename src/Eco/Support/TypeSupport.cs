/*
 * Resolves a type name to a Type in stages. It first asks an ITypeResolutionService, then tries a
 * static cache of assemblies that yielded types before. Last, it walks the loaded assemblies and
 * the assemblies they reference. Assemblies whose PublicKeyToken equals VersionInfo.PublicKey are
 * searched ahead of the rest. The static fields are shared by all callers: the cache, the IDE flag
 * and a running timer.
 */
namespace Eco.Support
{

  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Reflection;

  // Contains support routines for types.

  public sealed class TypeSupport
  {
    /// <summary>
    /// When true, an assembly that yields a type is cached only if its PublicKeyToken equals
    /// VersionInfo.PublicKey.
    /// </summary>
    public static bool IsRunningInIDE = false;
    /// <summary>
    /// Maps each assembly to itself, so it works as a set. Nothing here removes entries.
    /// </summary>
    static Dictionary<Assembly, Assembly> likelyAssemblies = new Dictionary<Assembly, Assembly>();

    /// <summary>
    /// Assemblies whose full name starts with "System." or "mscorlib" are skipped entirely. On a
    /// miss, the names of referenced assemblies are queued only if both collections are given.
    /// </summary>
    static Type GetTypeFromAssembly(Assembly assembly, string typeName, Dictionary<string, Assembly> queuedAssemblies, Queue<AssemblyName> asmNameQueue)
    {
      if (assembly.FullName.StartsWith("System."))
        return null;

      if (assembly.FullName.StartsWith("mscorlib"))
        return null;

      Type type = assembly.GetType(typeName);
      if (type != null)
      {
        // Cache the assembly in case we need it again...
        if ((!IsRunningInIDE) || (GetAssemblyNameValue(assembly,"PublicKeyToken") == Interfaces.VersionInfo.PublicKey))
          likelyAssemblies[assembly] = assembly;

        return type;
      }

      if ((asmNameQueue != null) && (queuedAssemblies != null))
      {
        // Enqueue referenced assemblies...
        AssemblyName[] refs = assembly.GetReferencedAssemblies();
        foreach (AssemblyName refName in refs)
        {
          // The same name can be queued more than once before it loads, but EnqueueAssembly then
          // ignores the loaded duplicate.
          if (!queuedAssemblies.ContainsKey(refName.FullName))
            asmNameQueue.Enqueue(refName);
        }
      }
      return null;
    }

    public static string GetAssemblyNameValue(string fullName, string name)
    {
      string[] nvpairs = fullName.Split(',');
      foreach (string nvpair in nvpairs)
      {
        string pair = nvpair.Trim();
        string[] nv = pair.Split('=');
        if (nv.Length != 2)
          continue;
        if (nv[0].Trim() == name)
          return nv[1].Trim();
      }
      return "";
    }

    public static string GetAssemblyNameValue(Assembly assembly, string name)
    {
      return GetAssemblyNameValue(assembly.FullName,name);
    }

    //
    // Resolves a type string to a Type instance. The string can optionally
    // be the assembly qualified type name if needed.
    //
    public static Type ResolveType(string typeName, ISite site, Type requiredSuperclass)
    {
      ITypeResolutionService ts = null;
      if (site != null)
        ts = site.GetService(typeof(ITypeResolutionService)) as ITypeResolutionService;
      return ResolveType(typeName, ts, requiredSuperclass);
    }

    /// <summary>
    /// Wall-clock time added up across calls. Early returns of null add nothing to it.
    /// </summary>
    public static TimeSpan elapsedTime = new TimeSpan();

    public static Type ResolveType(string typeName, ITypeResolutionService trs, Type requiredSuperclass)
    {
      DateTime start = DateTime.Now;
      if (string.IsNullOrEmpty(typeName))
        return null;


      // 1. Use service...

      Type type = null;
      if (trs != null)
        type = trs.GetType(typeName);

      //
      // 2. Look in loaded assemblies. Reflection and the like may have
      //    been loaded through Load/From, in which case we wouldn't find the type.
      //    So, we keep searching...
      //
      if (type == null)
      {
        // Look in likely places first...
        foreach (Assembly cachedAssembly in likelyAssemblies.Values)
        {
          // Passing no queues means a miss here loads and queues nothing.
          type = GetTypeFromAssembly(cachedAssembly, typeName,null,null);
          if (type != null)
            break;
        }

        // Still no luck?...
        if (type == null)
        {
          // Keyed by full name, so no assembly is searched twice in one call.
          Dictionary<string, Assembly> queuedAssemblies = new Dictionary<string, Assembly>();
          Queue<Assembly> queue = new Queue<Assembly>();
          Queue<Assembly> ecoQueue = new Queue<Assembly>();
          Queue<AssemblyName> asmNameQueue = new Queue<AssemblyName>();

          foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
          {
            EnqueueAssembly(asm, queue, ecoQueue, queuedAssemblies);
          }

          while ((type == null) && ((queue.Count > 0) || (ecoQueue.Count > 0) || (asmNameQueue.Count > 0)))
          {
            // References are loaded only once both assembly queues are empty, so everything
            // already in the domain is searched first.
            while ((ecoQueue.Count == 0) && (queue.Count == 0) && (asmNameQueue.Count > 0))
            {
              AssemblyName asmName = asmNameQueue.Dequeue();
              try
              {
                // Just load it into the domain if it hasn't already been done for us...
                Assembly asm = Assembly.Load(asmName);
                // A name that fails to load is dropped by the catch below.
                EnqueueAssembly(asm, queue, ecoQueue, queuedAssemblies);
              }
              catch
              {
                // Ignore assemblies that don't load...
              }
            }
            Assembly assembly;
            // If every pending name failed to load, both queues are empty and null is returned
            // here, without the superclass check.
            if (ecoQueue.Count > 0)
              assembly = ecoQueue.Dequeue();
            else
              if (queue.Count > 0)
                assembly = queue.Dequeue();
              else
                return null;
            // On a miss, this assembly's references join the name queue, so the walk widens level
            // by level.
            type = GetTypeFromAssembly(assembly, typeName, queuedAssemblies, asmNameQueue);
          }
        }
      }
      DateTime end = DateTime.Now;
      elapsedTime = elapsedTime.Add(end - start);
      // IsSubclassOf returns false for the type itself and for interfaces it implements, so those
      // results also become null.
      if ((type != null) && (requiredSuperclass != null) && (!type.IsSubclassOf(requiredSuperclass)))
        type = null;
      return type;
    }

    /// <summary>
    /// An assembly whose full name is already recorded is ignored. Otherwise its PublicKeyToken
    /// picks the queue and its full name is recorded.
    /// </summary>
    private static void EnqueueAssembly(Assembly assembly, Queue<Assembly> queue, Queue<Assembly> ecoQueue, Dictionary<string, Assembly> queuedAssemblies)
    {
      if (queuedAssemblies.ContainsKey(assembly.FullName))
        return;
      if (GetAssemblyNameValue(assembly,"PublicKeyToken") == Interfaces.VersionInfo.PublicKey)
        ecoQueue.Enqueue(assembly);
      else
        queue.Enqueue(assembly);
      queuedAssemblies.Add(assembly.FullName, assembly);
    }

    public static bool IsNullable(Type type)
    {
      // Only the name is compared, so the open definition Nullable<> also matches.
      return ((type != null) && (type.IsGenericType) && (type.Name == "Nullable`1"));
    }
  }

}
