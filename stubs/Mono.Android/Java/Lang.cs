// Stand-in for Mono.Android's Java.Lang: the base of every host object, disposable, and the boxing of
// the plain values the app hands through it (task results, adapter items, view tags).
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        private readonly object _value;

        public Object()
        {
        }

        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        private Object(object value)
        {
            _value = value;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public override string ToString()
        {
            return _value != null ? _value.ToString() : base.ToString();
        }

        public static implicit operator Object(bool value)
        {
            return new Object(value);
        }

        public static implicit operator Object(int value)
        {
            return new Object(value);
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new Object(value);
        }

        public static explicit operator bool(Object value)
        {
            return (bool)value._value;
        }

        public static explicit operator int(Object value)
        {
            return (int)value._value;
        }

        public static explicit operator string(Object value)
        {
            return value == null ? null : (string)value._value;
        }
    }
}
