/*
 * Finds device plugins among DLL files. Each file is first inspected in the reflection-only
 * context, so that its code cannot run, and is checked for the assembly-level
 * DevicePluginAttribute. Only files that pass are fully loaded. Then one instance is created from
 * each attribute's type and collected as a DeviceOption.
 */
using PeldeZa.Devices;
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
namespace PeldeZa
{
  [AttributeUsage(AttributeTargets.Assembly)]
  public sealed class DevicePluginAttribute : Attribute
  {
    public Type DeviceCentralType { get; private set; }

    public DevicePluginAttribute(Type deviceOptionType)
    {
      if (deviceOptionType == null) throw new ArgumentNullException("deviceOptionType");
      DeviceCentralType = deviceOptionType;
    }
  }

  public static class DevicesPluginLoader
  {
    #region Static Constructors
    static DevicesPluginLoader()
    {
      // Reflection-only loads do not resolve dependencies automatically. This handler looks first
      // for a DLL with the same name next to this assembly, and otherwise resolves by full name.
      AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve +=
        delegate (object sender, ResolveEventArgs e)
          {
            var assemblyName = new AssemblyName(e.Name);
            var dependentAssemblyFilename = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), assemblyName.Name) + ".dll";
            if (File.Exists(dependentAssemblyFilename)) return Assembly.ReflectionOnlyLoadFrom(dependentAssemblyFilename);
            return Assembly.ReflectionOnlyLoad(e.Name);
          };
    }
    #endregion

    #region Methods
    public static IEnumerable<DeviceOption> LoadDirectory(string path)
    {
      var deviceOptions = new List<DeviceOption>();
      // The extra EndsWith check keeps only names that really end in .dll, since the wildcard
      // search can also match longer extensions.
      foreach (var file in Directory.GetFiles(path, "*.dll").Where(name => name.ToLowerInvariant().EndsWith(".dll")))
        foreach (var deviceOption in LoadFile(file) ?? Enumerable.Empty<DeviceOption>()) deviceOptions.Add(deviceOption);
      return deviceOptions;
    }
    
    public static IEnumerable<DeviceOption> LoadFile(string file)
    {
      return ReflectionLoadFrom(file) ? LoadFrom(file) : null;
    }

    /// <summary>
    /// BadImageFormatException, raised for example by native DLLs or non-.NET files, means the file
    /// is not a plugin. Other load errors are not caught here.
    /// </summary>
    private static bool ReflectionLoadFrom(string file)
    {
      try
      {
        var assembly = Assembly.ReflectionOnlyLoadFrom(file);
        return assembly.HasAttribute<DevicePluginAttribute>();
      }
      catch (BadImageFormatException)
      {
        return false;
      }
    }

    private static IEnumerable<DeviceOption> LoadFrom(string file)
    {
      var assembly = Assembly.LoadFrom(file);
      var deviceOptions = new List<DeviceOption>();
      // Each attribute's type needs a public parameterless constructor for
      // Activator.CreateInstance.
      foreach (var attribute in assembly.GetAttributes<DevicePluginAttribute>()) deviceOptions.Add(Activator.CreateInstance(attribute.DeviceCentralType) as DeviceOption);
      return deviceOptions;
    }
    #endregion
  }
}
