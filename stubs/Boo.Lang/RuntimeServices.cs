// Stand-in for the Boo.Lang runtime (Boo.Lang.Runtime.RuntimeServices): string joining and casts used by the decompiled scripts.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>The `+` of the scripts where one side is a string: both sides joined as text.</summary>
        public static string op_Addition(object lhs, object rhs)
        {
            return Convert.ToString(lhs, CultureInfo.InvariantCulture) + Convert.ToString(rhs, CultureInfo.InvariantCulture);
        }

        /// <summary>Returns the value as the given type: unchanged when it already is one, else converted.</summary>
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value))
                return value;
            return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
        }
    }
}
