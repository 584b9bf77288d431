using System;

namespace com.welteno.gallero
{
  /// <summary>
  /// This is an empty hook. Calling Update has no effect.
  /// </summary>
  [Serializable]
  public class AppUpdate 
  {
    /// <summary>
    /// Update solution
    /// </summary>
    public static void Update()
    {
    }
  }
}
