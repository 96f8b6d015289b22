// Stand-in for the Boo.Lang runtime (GenericGenerator): base of the decompiled generator classes.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    /// <summary>A sequence whose enumerator is built by the derived generator class.</summary>
    public abstract class GenericGenerator<T> : IEnumerable<T>
    {
        public abstract IEnumerator<T> GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
