// Stand-in for the Boo.Lang runtime (GenericGeneratorEnumerator): the state machine base of the decompiled generators.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    /// <summary>
    /// A derived class's MoveNext switches on _state; Yield and YieldDefault store the next state
    /// and the value to hand out, and return true so MoveNext can return their result.
    /// </summary>
    public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
    {
        protected int _state;
        protected T _current;

        public T Current
        {
            get { return _current; }
        }

        object IEnumerator.Current
        {
            get { return _current; }
        }

        public abstract bool MoveNext();

        public void Reset()
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
        }

        protected bool Yield(int state, T value)
        {
            _state = state;
            _current = value;
            return true;
        }

        protected bool YieldDefault(int state)
        {
            _state = state;
            _current = default(T);
            return true;
        }
    }
}
