// Stands in for the native data-access connection calls (connection manager, provider registry, connection property dictionary, data store creation) and the map's feature source configuration (FDL file), over the data-access stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Autodesk.Gis.Fdo.ClientServices;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.DataStore;
using Autodesk.Gis.Fdo.Connections;

public unsafe struct FdoIConnectionPropertyDictionary { public GisIDisposable m_base; }
public unsafe struct JalnoRelFdoFeatureSourceConfiguration { public GisIDisposable m_base; }

/// <summary>A feature source configuration: the provider and the connection property values, kept in an XML file.</summary>
public sealed class FeatureSourceConfiguration
{
    public string ProviderName;
    public readonly List<KeyValuePair<string, string>> Properties = new List<KeyValuePair<string, string>>();

    public static FeatureSourceConfiguration Load(string path)
    {
        var conf = new FeatureSourceConfiguration();
        if (!File.Exists(path))
            return conf;
        var doc = new XmlDocument();
        doc.Load(path);
        conf.ProviderName = doc.DocumentElement.GetAttribute("provider");
        foreach (XmlElement e in doc.DocumentElement.SelectNodes("Property"))
            conf.Properties.Add(new KeyValuePair<string, string>(e.GetAttribute("name"), e.InnerText));
        return conf;
    }

    public void Save(string path)
    {
        var doc = new XmlDocument();
        var root = doc.AppendChild(doc.CreateElement("FeatureSourceConfiguration")) as XmlElement;
        root.SetAttribute("provider", ProviderName);
        foreach (var p in Properties)
        {
            var e = (XmlElement)root.AppendChild(doc.CreateElement("Property"));
            e.SetAttribute("name", p.Key);
            if (!string.IsNullOrEmpty(p.Value))
                e.InnerText = p.Value;
        }
        doc.Save(path);
    }
}

public static unsafe class FdoNative
{
    static T Target<T>(void* p) where T : class { return (T)GisObjectHelper.Target((GisIDisposable*)p); }

    public static string[] GetProviderNames()
    {
        var names = new List<string>();
        foreach (Provider p in FeatureAccessManager.GetProviderRegistry().GetProviders())
            names.Add(p.Name);
        return names.ToArray();
    }

    public static FdoIConnection* CreateConnection(string providerName)
    {
        return GisObjectHelper.Create<FdoIConnection>(FeatureAccessManager.GetConnectionManager().CreateConnection(providerName));
    }

    public static FdoIConnectionPropertyDictionary* GetConnectionProperties(FdoIConnection* connection)
    {
        return GisObjectHelper.Create<FdoIConnectionPropertyDictionary>(Target<IConnection>(connection).ConnectionInfo.ConnectionProperties);
    }

    public static int Open(FdoIConnection* connection) { return (int)Target<IConnection>(connection).Open(); }

    public static void Close(FdoIConnection* connection) { Target<IConnection>(connection).Close(); }

    /// <summary>Creates the data store named by <paramref name="file"/> with the connection's provider.</summary>
    public static void CreateDataStore(FdoIConnection* connection, string file)
    {
        using (var command = (ICreateDataStore)Target<IConnection>(connection).CreateCommand(CommandType.CreateDataStore))
        {
            command.DataStoreProperties.SetProperty("File", file);
            command.Execute();
        }
    }

    public static string[] GetPropertyNames(FdoIConnectionPropertyDictionary* dictionary) { return Target<IConnectionPropertyDictionary>(dictionary).PropertyNames; }
    public static string GetProperty(FdoIConnectionPropertyDictionary* dictionary, string name) { return Target<IConnectionPropertyDictionary>(dictionary).GetProperty(name); }
    public static void SetProperty(FdoIConnectionPropertyDictionary* dictionary, string name, string value) { Target<IConnectionPropertyDictionary>(dictionary).SetProperty(name, value); }
    public static string GetPropertyDefault(FdoIConnectionPropertyDictionary* dictionary, string name) { return Target<IConnectionPropertyDictionary>(dictionary).GetPropertyDefault(name); }
    public static bool IsPropertyRequired(FdoIConnectionPropertyDictionary* dictionary, string name) { return Target<IConnectionPropertyDictionary>(dictionary).IsPropertyRequired(name); }
    public static bool IsPropertyEnumerable(FdoIConnectionPropertyDictionary* dictionary, string name) { return Target<IConnectionPropertyDictionary>(dictionary).IsPropertyEnumerable(name); }
    public static string[] EnumeratePropertyValues(FdoIConnectionPropertyDictionary* dictionary, string name) { return Target<IConnectionPropertyDictionary>(dictionary).EnumeratePropertyValues(name); }

    /// <summary>The configuration held in the file, or an empty one when the file does not exist.</summary>
    public static JalnoRelFdoFeatureSourceConfiguration* LoadConfiguration(string file)
    {
        return GisObjectHelper.Create<JalnoRelFdoFeatureSourceConfiguration>(FeatureSourceConfiguration.Load(file));
    }

    public static string GetProviderName(JalnoRelFdoFeatureSourceConfiguration* conf) { return Target<FeatureSourceConfiguration>(conf).ProviderName; }

    public static string[] GetPropertyNames(JalnoRelFdoFeatureSourceConfiguration* conf)
    {
        var names = new List<string>();
        foreach (var p in Target<FeatureSourceConfiguration>(conf).Properties)
            names.Add(p.Key);
        return names.ToArray();
    }

    public static string GetProperty(JalnoRelFdoFeatureSourceConfiguration* conf, string name)
    {
        foreach (var p in Target<FeatureSourceConfiguration>(conf).Properties)
            if (p.Key == name)
                return p.Value;
        return null;
    }

    /// <summary>The configuration takes the provider and every property value of the dictionary.</summary>
    public static void SetConfiguration(JalnoRelFdoFeatureSourceConfiguration* conf, string providerName, FdoIConnectionPropertyDictionary* dictionary)
    {
        var c = Target<FeatureSourceConfiguration>(conf);
        var d = Target<IConnectionPropertyDictionary>(dictionary);
        c.ProviderName = providerName;
        c.Properties.Clear();
        foreach (string name in d.PropertyNames)
            c.Properties.Add(new KeyValuePair<string, string>(name, d.GetProperty(name)));
    }

    public static void SaveConfiguration(JalnoRelFdoFeatureSourceConfiguration* conf, string file) { Target<FeatureSourceConfiguration>(conf).Save(file); }
}
