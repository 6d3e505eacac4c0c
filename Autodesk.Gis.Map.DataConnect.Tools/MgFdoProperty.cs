/*
 * Holds one connection property's name, flags, value, default and allowed values, and CurrentValue
 * picks which of them to present.
 */
using System;
using System.Collections;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
  #region MgFdoProperty

  public class MgFdoProperty
  {
    public MgFdoProperty (string name)
    {
      this.Name = name;
      this.NameLocalized = string.Empty;
      this.Required = false;
      this.Protected = false;
      this.Value = null;
      this.ValueDefault = null;
      this.ValueEnums = null;
    }

    /// <summary>
    /// With a null list, a non-empty Value wins, else ValueDefault. With an empty list the result
    /// is null, and with one entry it is that entry. With several entries, a non-empty Value is
    /// returned even if it is not listed; otherwise the default is used if it is listed, else the
    /// first entry. For example, with Value empty and list {"A","B"}, default "B" gives "B" and
    /// default "C" gives "A".
    /// </summary>
    public string CurrentValue
    {
      get
      {
        string retVal;
        if (null != this.ValueEnums && 0 == this.ValueEnums.Count)
        {
          retVal = null;
        }
        else if (null != this.ValueEnums && (1 == this.ValueEnums.Count))
        {
          retVal = this.ValueEnums[0].ToString ();
        }
        else if (null != this.ValueEnums && (1 < this.ValueEnums.Count))
        {
          if (!string.IsNullOrEmpty ( this.Value ))
          {
            retVal = this.Value;
          }
          else
          {
            string strDefault = this.ValueDefault;
            if (null != strDefault && this.ValueEnums.Contains ( strDefault ))
            {
              retVal = this.ValueDefault;
            }
            else
            {
              retVal = this.ValueEnums[0].ToString ();
            }
          }
        }
        else
        {
          if (!string.IsNullOrEmpty ( this.Value ))
          {
            retVal = this.Value;
          }
          else
          {
            retVal = this.ValueDefault;
          }
        }
        return retVal;
      }
    }

    public string Name;
    public string NameLocalized;
    public bool Required;
    public bool Protected;
    public string Value;
    public string ValueDefault;
    public IList ValueEnums;

  }
  #endregion
}
