using System.Runtime.CompilerServices;
using UnityEngine;

namespace ObveZa.Basic
{
    /// <summary>
    /// Provide a basic Unity Rect class.
    /// </summary>
    public static class Rect {

        /// <summary>
        /// This object is a cache for temporary Unity rect objects.
        /// </summary>
        public static UnityEngine.Rect temporary;
    }
}
