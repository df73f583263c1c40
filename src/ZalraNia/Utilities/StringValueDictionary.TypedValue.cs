/*
 * Null gives default(T); a JToken is deserialised by Json.NET; a value already of type T is
 * returned as is; otherwise enums parse by name, ignoring case, and other types go through Convert
 * with the invariant culture.
 */
using System;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace ZalraNia.Utilities
{
  public partial class StringValueDictionary
  {
    /// <summary>
    /// Converts an attribute value, as it came from the client, to T
    /// </summary>
    private T GetTypedValue<T>(object value)
    {
      if (value == null)
      {
        return default(T);
      }
      if (value is JToken token)
      {
        return token.ToObject<T>();
      }
      if (value is T typedValue)
      {
        return typedValue;
      }
      // For int? the target becomes int, so the string "5" converts to 5 and is then cast back to
      // int?.
      Type targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
      if (targetType.IsEnum)
      {
        return (T)Enum.Parse(targetType, value.ToString(), true);
      }
      return (T)Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
    }
  }
}
