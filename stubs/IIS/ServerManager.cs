// Stand-in for Microsoft.Web.Administration, the IIS 7+ configuration API, which no package registry serves.
// It holds only the members that CyraNia's code calls. As IIS does, it keeps the configuration in
// applicationHost.config under %windir%\System32\inetsrv\config: ServerManager reads the file when made and
// CommitChanges writes it back. Off Windows, set the windir variable to a folder holding that file
// (stubs/IIS/applicationHost.config is the one a fresh IIS installs). There is no worker process behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
  public enum ObjectState { Starting = 0, Started = 1, Stopping = 2, Stopped = 3, Unknown = 4 }
  public enum ManagedPipelineMode { Integrated = 0, Classic = 1 }
  public enum StartMode { OnDemand = 0, AlwaysRunning = 1 }
  public enum ProcessModelIdentityType { LocalSystem = 0, LocalService = 1, NetworkService = 2, SpecificUser = 3, ApplicationPoolIdentity = 4 }

  public class ServerManager
  {
    private readonly string m_path;
    private readonly XDocument m_document;

    public ServerManager()
    {
      m_path = Path.Combine(System.Environment.GetEnvironmentVariable("windir") ?? "", "System32", "inetsrv", "config", "applicationHost.config");
      m_document = XDocument.Load(m_path);
      XElement host = m_document.Root.Element("system.applicationHost");
      ApplicationPools = new ApplicationPoolCollection(host.Element("applicationPools"), this);
      Sites = new SiteCollection(host.Element("sites"));
    }

    public ApplicationPoolCollection ApplicationPools { get; private set; }

    public SiteCollection Sites { get; private set; }

    public void CommitChanges()
    {
      m_document.Save(m_path);
    }

    // Whether the pool is in the configuration as last saved: what the running server knows of.
    internal bool IsCommitted(string poolName)
    {
      return XDocument.Load(m_path).Descendants("applicationPools").Elements("add").Any(e => (string)e.Attribute("name") == poolName);
    }
  }

  public abstract class ConfigurationElement
  {
    internal ConfigurationElement(XElement element)
    {
      Element = element;
    }

    internal XElement Element { get; private set; }

    internal string Get(string name, string defaultValue)
    {
      return (string)Element.Attribute(name) ?? defaultValue;
    }

    internal void Set(string name, object value)
    {
      Element.SetAttributeValue(name, value);
    }
  }

  public abstract class ConfigurationElementCollectionBase<T> : IEnumerable<T> where T : ConfigurationElement
  {
    private readonly XElement m_parent;
    private readonly string m_name;
    private readonly Func<XElement, T> m_create;

    internal ConfigurationElementCollectionBase(XElement parent, string name, Func<XElement, T> create)
    {
      m_parent = parent;
      m_name = name;
      m_create = create;
    }

    public T this[int index]
    {
      get { return m_create(m_parent.Elements(m_name).ElementAt(index)); }
    }

    internal T AddElement(XElement element)
    {
      m_parent.Add(element);
      return m_create(element);
    }

    public void Remove(T element)
    {
      element.Element.Remove();
    }

    public IEnumerator<T> GetEnumerator()
    {
      return m_parent.Elements(m_name).Select(m_create).ToList().GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }

  public sealed class ApplicationPoolCollection : ConfigurationElementCollectionBase<ApplicationPool>
  {
    internal ApplicationPoolCollection(XElement parent, ServerManager manager) : base(parent, "add", e => new ApplicationPool(e, manager))
    {
    }

    public ApplicationPool this[string name]
    {
      get { return this.FirstOrDefault(p => p.Name == name); }
    }

    public ApplicationPool Add(string name)
    {
      return AddElement(new XElement("add", new XAttribute("name", name)));
    }
  }

  public sealed class ApplicationPool : ConfigurationElement
  {
    private readonly ServerManager m_manager;

    internal ApplicationPool(XElement element, ServerManager manager) : base(element)
    {
      m_manager = manager;
    }

    public string Name
    {
      get { return Get("name", null); }
    }

    public bool AutoStart
    {
      get { return bool.Parse(Get("autoStart", "true")); }
      set { Set("autoStart", value.ToString().ToLowerInvariant()); }
    }

    public string ManagedRuntimeVersion
    {
      get { return Get("managedRuntimeVersion", "v4.0"); }
      set { Set("managedRuntimeVersion", value); }
    }

    public bool Enable32BitAppOnWin64
    {
      get { return bool.Parse(Get("enable32BitAppOnWin64", "false")); }
      set { Set("enable32BitAppOnWin64", value.ToString().ToLowerInvariant()); }
    }

    public ManagedPipelineMode ManagedPipelineMode
    {
      get { return (ManagedPipelineMode)Enum.Parse(typeof(ManagedPipelineMode), Get("managedPipelineMode", "Integrated")); }
      set { Set("managedPipelineMode", value); }
    }

    public StartMode StartMode
    {
      get { return (StartMode)Enum.Parse(typeof(StartMode), Get("startMode", "OnDemand")); }
      set { Set("startMode", value); }
    }

    public ApplicationPoolProcessModel ProcessModel
    {
      get
      {
        if (Element.Element("processModel") == null)
          Element.Add(new XElement("processModel"));
        return new ApplicationPoolProcessModel(Element.Element("processModel"));
      }
    }

    // With no worker processes behind the stand-in, a pool runs when the server starts it: when it is
    // set to start automatically.
    public ObjectState State
    {
      get { return AutoStart ? ObjectState.Started : ObjectState.Stopped; }
    }

    // As on IIS, only a pool that the saved configuration holds and that runs can be recycled.
    public ObjectState Recycle()
    {
      if (!m_manager.IsCommitted(Name) || State != ObjectState.Started)
        throw new InvalidOperationException("The application pool '" + Name + "' is not running.");
      return State;
    }
  }

  public sealed class ApplicationPoolProcessModel : ConfigurationElement
  {
    internal ApplicationPoolProcessModel(XElement element) : base(element)
    {
    }

    public ProcessModelIdentityType IdentityType
    {
      get { return (ProcessModelIdentityType)Enum.Parse(typeof(ProcessModelIdentityType), Get("identityType", "ApplicationPoolIdentity")); }
      set { Set("identityType", value); }
    }
  }

  public sealed class SiteCollection : ConfigurationElementCollectionBase<Site>
  {
    internal SiteCollection(XElement parent) : base(parent, "site", e => new Site(e))
    {
    }
  }

  public sealed class Site : ConfigurationElement
  {
    internal Site(XElement element) : base(element)
    {
    }

    public string Name
    {
      get { return Get("name", null); }
    }

    public long Id
    {
      get { return long.Parse(Get("id", "0")); }
    }

    // A site set to start with the server runs.
    public ObjectState State
    {
      get { return bool.Parse(Get("serverAutoStart", "true")) ? ObjectState.Started : ObjectState.Stopped; }
    }

    public ApplicationCollection Applications
    {
      get { return new ApplicationCollection(Element); }
    }

    public BindingCollection Bindings
    {
      get { return new BindingCollection(Element.Element("bindings") ?? new XElement("bindings")); }
    }
  }

  public sealed class BindingCollection : ConfigurationElementCollectionBase<Binding>
  {
    internal BindingCollection(XElement parent) : base(parent, "binding", e => new Binding(e))
    {
    }
  }

  public sealed class Binding : ConfigurationElement
  {
    internal Binding(XElement element) : base(element)
    {
    }

    public string Protocol
    {
      get { return Get("protocol", null); }
    }

    // bindingInformation is "address:port:host name", "*" standing for every address.
    public IPEndPoint EndPoint
    {
      get
      {
        string[] parts = Get("bindingInformation", "*:80:").Split(':');
        return new IPEndPoint(parts[0] == "*" ? IPAddress.Any : IPAddress.Parse(parts[0]), int.Parse(parts[1]));
      }
    }
  }

  public sealed class ApplicationCollection : ConfigurationElementCollectionBase<Application>
  {
    internal ApplicationCollection(XElement parent) : base(parent, "application", e => new Application(e))
    {
    }

    public Application this[string path]
    {
      get { return this.FirstOrDefault(a => a.Path == path); }
    }

    public Application Add(string path, string physicalPath)
    {
      return AddElement(new XElement("application", new XAttribute("path", path),
        new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", physicalPath))));
    }
  }

  public sealed class Application : ConfigurationElement
  {
    internal Application(XElement element) : base(element)
    {
    }

    public string Path
    {
      get { return Get("path", null); }
    }

    public string ApplicationPoolName
    {
      get { return Get("applicationPool", "DefaultAppPool"); }
      set { Set("applicationPool", value); }
    }

    public VirtualDirectoryCollection VirtualDirectories
    {
      get { return new VirtualDirectoryCollection(Element); }
    }
  }

  public sealed class VirtualDirectoryCollection : ConfigurationElementCollectionBase<VirtualDirectory>
  {
    internal VirtualDirectoryCollection(XElement parent) : base(parent, "virtualDirectory", e => new VirtualDirectory(e))
    {
    }

    public VirtualDirectory this[string path]
    {
      get { return this.FirstOrDefault(v => v.Path == path); }
    }
  }

  public sealed class VirtualDirectory : ConfigurationElement
  {
    internal VirtualDirectory(XElement element) : base(element)
    {
    }

    public string Path
    {
      get { return Get("path", null); }
    }

    public string PhysicalPath
    {
      get { return Get("physicalPath", null); }
    }
  }
}
