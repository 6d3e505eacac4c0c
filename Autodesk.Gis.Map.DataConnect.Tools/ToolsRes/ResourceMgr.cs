/*
 * Lazily creates one shared ResourceMgr that looks up objects, streams and strings in the
 * assembly's resources under a fixed base name. An optional culture can be set through
 * CultureInfo, and callers reach the instance through Instance. Each getter reads the culture
 * once: when it is set, the culture is passed to ResourceManager; when it is null, ResourceManager
 * uses the current UI culture.
 */
using System.Globalization;
using System.IO;
using System.Resources;

namespace Autodesk.Gis.Map.DataConnect.Tools.ToolsRes
{
  #region ResourceMgr
  internal class ResourceMgr
  {
    private const string ResourceBaseName = "Autodesk.Gis.Map.DataConnect.Tools.JalnoRelDataConnectToolsRes";

    protected static ResourceMgr _instance = null;
    protected ResourceManager _pResourceManager;
    protected CultureInfo _pCultureInfo;

    #region Constructor(s)

    protected ResourceMgr ()
    {
      _pCultureInfo = null;
      _pResourceManager = new ResourceManager ( ResourceBaseName, GetType ().Assembly );
    }

    #endregion

    #region Properties

    public static ResourceMgr Instance
    {
      get
      {
        // Created on first access and reused afterwards.
        if (null == _instance)
          _instance = new ResourceMgr ();

        return _instance;
      }
    }

    public ResourceManager ResourceManager
    {
      get
      {
        // Recreated whenever the field is null, so the property never returns null.
        if (null == _pResourceManager)
          _pResourceManager = new ResourceManager ( ResourceBaseName, GetType ().Assembly );

        return _pResourceManager;
      }
    }

    public CultureInfo CultureInfo
    {
      get { return _pCultureInfo; }
      set { _pCultureInfo = value; }
    }

    #endregion

    #region Methods

    public object GetObject (string name)
    {
      CultureInfo culture = _pCultureInfo;
      if (null != culture)
        return ResourceManager.GetObject ( name, culture );

      return ResourceManager.GetObject ( name );
    }

    public UnmanagedMemoryStream GetStream (string name)
    {
      CultureInfo culture = _pCultureInfo;
      if (null != culture)
        return ResourceManager.GetStream ( name, culture );

      return ResourceManager.GetStream ( name );
    }

    public string GetString (string name)
    {
      string strValue;
      CultureInfo culture = _pCultureInfo;
      if (null != culture)
        strValue = ResourceManager.GetString ( name, culture );
      else
        strValue = ResourceManager.GetString ( name );

      // A missing string gives an empty string instead of null, so callers can use the result
      // directly. GetObject and GetStream still return null for missing resources.
      if (null == strValue)
        strValue = string.Empty;

      return strValue;
    }

    #endregion
  }
  #endregion
}
