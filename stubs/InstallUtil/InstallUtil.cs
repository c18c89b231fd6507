// Stand-in for the .NET Framework's installutil.exe: the host that runs an assembly's [RunInstaller(true)]
// installers, as Windows Installer runs the setup's custom actions. Mono's installutil cannot host them: it
// takes no /name=value parameters, never sets Installer.Context, and runs Install for /u too.
//   mono InstallUtil.exe [/u] [/name=value ...] assembly.dll
// Installing runs Install then Commit (Rollback when Install fails); /u runs Uninstall. The parameters reach
// the installers' Context.Parameters as given. No state is kept between runs.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;

public static class InstallUtil
{
  [STAThread]
  public static int Main(string[] args)
  {
    bool uninstall = false;
    string path = null;
    InstallContext context = new InstallContext();
    foreach (string arg in args)
    {
      if (arg == "/u" || arg == "-u")
        uninstall = true;
      else if ((arg.StartsWith("/") || arg.StartsWith("-")) && arg.Contains("="))
        context.Parameters[arg.Substring(1, arg.IndexOf('=') - 1)] = arg.Substring(arg.IndexOf('=') + 1);
      else
        path = arg;
    }

    // As the installer assembly's own host would, assemblies it needs are found beside it.
    AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
    {
      string file = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), new AssemblyName(e.Name).Name + ".dll");
      return File.Exists(file) ? Assembly.LoadFrom(file) : null;
    };

    foreach (Type type in Assembly.LoadFrom(path).GetTypes().Where(t => t.IsSubclassOf(typeof(Installer))))
    {
      RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
      if (run == null || !run.RunInstaller)
        continue;

      Installer installer = (Installer)Activator.CreateInstance(type);
      installer.Context = context;
      IDictionary state = new Hashtable();
      try
      {
        if (uninstall)
        {
          installer.Uninstall(state);
        }
        else
        {
          try
          {
            installer.Install(state);
          }
          catch
          {
            installer.Rollback(state);
            throw;
          }
          installer.Commit(state);
        }
      }
      catch (Exception ex)
      {
        Console.Error.WriteLine(type.FullName + ": " + ex.Message);
        return 1;
      }
      Console.WriteLine(type.FullName + (uninstall ? ": uninstalled." : ": installed."));
    }
    return 0;
  }
}
