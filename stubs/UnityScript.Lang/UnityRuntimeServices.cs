// Stand-in for the UnityScript runtime (UnityScript.Lang.UnityRuntimeServices): the `for (x in y)` loop helpers of the decompiled scripts.
using System;
using System.Collections;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        /// <summary>The enumerator a script's for-in loop walks (for a Transform: its children).</summary>
        public static IEnumerator GetEnumerator(object obj)
        {
            if (obj is IEnumerator enumerator)
                return enumerator;
            return ((IEnumerable)obj).GetEnumerator();
        }

        /// <summary>Writes a loop variable back into the collection; nothing to do for reference items.</summary>
        public static void Update(IEnumerator enumerator, object value)
        {
        }
    }
}
