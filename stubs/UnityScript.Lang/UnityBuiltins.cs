// Stand-in for the UnityScript runtime (UnityScript.Lang.UnityBuiltins): the script built-in parseFloat.
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        /// <summary>The number in the text (invariant culture), or NaN when it holds none.</summary>
        public static float parseFloat(string value)
        {
            float result;
            if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return result;
            return float.NaN;
        }
    }
}
