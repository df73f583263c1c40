/*
 * Stores named option values as objects and reads them back as a requested type; a read never
 * throws on a missing or unconvertible value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ZalraNia.Infrastructure;

namespace ZalraNia.Utilities
{
  public partial class StringValueDictionary
  {
    public Dictionary<string, object> Attributes { get; set; }

    public StringValueDictionary()
    {
      Attributes = new Dictionary<string, object>();
    }

    /// <summary>
    /// Gets the named attribute converted to T, or the default value when it is missing or cannot be converted
    /// </summary>
    public T GetPropertyValue<T>(string propName)
    {
      T retValue;
      retValue = default(T);
      // A null Attributes, possible through the public setter, is treated like a missing key and
      // yields default(T).
      if (Attributes != null && Attributes.ContainsKey(propName))
      {
        var propValue = Attributes[propName];

        try
        {
          retValue = GetTypedValue<T>(propValue);
        }
        catch (Exception ex)
        {
          // Conversion failures are swallowed: default(T) is returned, and the name, raw value
          // (empty when null) and target type are logged.
          retValue = default(T);
          Logger.Log(string.Format("Cannot convert option value {0}:{1} to {2}", propName, propValue ?? "", typeof(T)));
          Logger.Log(ex);
        }
      }
      return retValue;
    }

    protected void SetPropertyValue<T>(string name, T value)
    {
      // Recreates the dictionary if it was set to null; an existing key is overwritten, not
      // rejected.
      Attributes = Attributes ?? new Dictionary<string, object>();

      if (Attributes.ContainsKey(name))
      {
        Attributes[name] = value;
      }
      else
      {
        Attributes.Add(name, value);
      }
    }

  }
}
