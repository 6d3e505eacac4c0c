/*
 * Looks up FDO providers in the registry obtained from FeatureAccessManager. Names lists each
 * registered provider's name, Providers finds one provider by name, and Info wraps a provider in
 * an FdoProviderHelperInfo summary. Each call fetches the provider collection anew, so nothing is
 * cached between calls.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Autodesk.Gis.Fdo.ClientServices;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
  #region FdoProviderHelper
  public class FdoProviderHelper
  {

    #region Constructor(s)

    protected FdoProviderHelper ()
    {
    }

    #endregion

    #region Properties

    public static ArrayList Names
    {
      get
      {
        ProviderCollection pProviderColl = FeatureAccessManager.GetProviderRegistry ().GetProviders ();

        ArrayList nameArray = new ArrayList ();
        for (int i = 0; i < pProviderColl.Count; i++)
          nameArray.Add (pProviderColl[i].Name);

        return nameArray;
      }
    }

    #endregion

    #region Indexers

    public static Autodesk.Gis.Fdo.ClientServices.Provider Providers (string name)
    {
      Debug.Assert (null != name);

      ProviderCollection pProviderColl = FeatureAccessManager.GetProviderRegistry ().GetProviders ();
      // An unknown name returns null instead of throwing.
      if (!pProviderColl.Contains ( name ))
        return null;

      int nIndex = pProviderColl.IndexOf ( name );
      return pProviderColl[nIndex];
    }

    #endregion

    #region Methods

    public static FdoProviderHelperInfo Info (Provider pProvider)
    {
      return new FdoProviderHelperInfo ( pProvider );
    }

    #endregion
  }
  #endregion
}
