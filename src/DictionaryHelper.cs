/*
 * Adds an amount to a key's count, creating the entry when it is missing; for example, {a: 2} plus
 * (a, 3) gives {a: 5}.
 */
using System.Collections.Generic;

namespace Briletec
{
  public static class DictionaryHelper
  {
    public static void CountToDictionary<T>(this Dictionary<T, int> dictionary, T key, int amont)
    {
      if (dictionary.ContainsKey(key))
        dictionary[key] += amont;
      else
        dictionary[key] = amont;
    }
  }
}
