// Stand-in for Mono's System.Json: JSON text parsed (through System.Text.Json) into a tree of values that
// reads like the original: string indexer, ContainsKey, enumerable arrays, conversions, ToString as JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace System.Json
{
    public abstract class JsonValue
    {
        public virtual int Count
        {
            get { throw new InvalidOperationException("This JSON value is not an object or an array."); }
        }

        // An object's member; a member that holds JSON null gives null, a missing one throws.
        public virtual JsonValue this[string key]
        {
            get { throw new InvalidOperationException("This JSON value is not an object."); }
        }

        public virtual bool ContainsKey(string key)
        {
            throw new InvalidOperationException("This JSON value is not an object.");
        }

        // JSON null parses to null.
        public static JsonValue Parse(string jsonString)
        {
            if (jsonString == null)
            {
                throw new ArgumentNullException(nameof(jsonString));
            }
            using (var document = JsonDocument.Parse(jsonString))
            {
                return FromElement(document.RootElement);
            }
        }

        // The value as JSON text: a string keeps its quotes.
        public override string ToString()
        {
            var builder = new StringBuilder();
            WriteTo(builder);
            return builder.ToString();
        }

        internal abstract void WriteTo(StringBuilder builder);

        internal static void Write(StringBuilder builder, JsonValue value)
        {
            if (value == null)
            {
                builder.Append("null");
            }
            else
            {
                value.WriteTo(builder);
            }
        }

        public static implicit operator JsonValue(string value)
        {
            return value == null ? null : new JsonPrimitiveValue(value, JsonValueKind.String);
        }

        public static implicit operator JsonValue(int value)
        {
            return new JsonPrimitiveValue(value.ToString(CultureInfo.InvariantCulture), JsonValueKind.Number);
        }

        /// <summary>
        /// These conversions are explicit here, so code must cast a JsonValue to string, int or
        /// float; System.Json declares its conversions out of JsonValue as implicit, so assignment
        /// alone works there.
        /// </summary>
        public static explicit operator string(JsonValue value)
        {
            return value == null ? null : ((JsonPrimitiveValue)value).Text;
        }

        public static explicit operator int(JsonValue value)
        {
            return Convert.ToInt32(Primitive(value).ToNumber(), CultureInfo.InvariantCulture);
        }

        public static explicit operator float(JsonValue value)
        {
            return Convert.ToSingle(Primitive(value).ToNumber(), CultureInfo.InvariantCulture);
        }

        private static JsonPrimitiveValue Primitive(JsonValue value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            var primitive = value as JsonPrimitiveValue;
            if (primitive == null)
            {
                throw new InvalidCastException("An object or array cannot be converted to a plain value.");
            }
            return primitive;
        }

        private static JsonValue FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var members = new JsonObjectValue();
                    foreach (var property in element.EnumerateObject())
                    {
                        members.Set(property.Name, FromElement(property.Value));
                    }
                    return members;
                case JsonValueKind.Array:
                    var items = new List<JsonValue>();
                    foreach (var item in element.EnumerateArray())
                    {
                        items.Add(FromElement(item));
                    }
                    return new JsonArray(items);
                case JsonValueKind.String:
                    return new JsonPrimitiveValue(element.GetString(), JsonValueKind.String);
                case JsonValueKind.Number:
                    return new JsonPrimitiveValue(element.GetRawText(), JsonValueKind.Number);
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return new JsonPrimitiveValue(element.GetRawText(), element.ValueKind);
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Only enumerable here, built through an internal constructor, with no int indexer;
    /// System.Json's JsonArray has public constructors and implements IList&lt;JsonValue&gt;, so
    /// items can be read by index, added and removed.
    /// </summary>
    public class JsonArray : JsonValue, IEnumerable<JsonValue>
    {
        private readonly List<JsonValue> _items;

        internal JsonArray(IEnumerable<JsonValue> items)
        {
            _items = new List<JsonValue>(items);
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public IEnumerator<JsonValue> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal override void WriteTo(StringBuilder builder)
        {
            builder.Append('[');
            for (int i = 0; i < _items.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(", ");
                }
                Write(builder, _items[i]);
            }
            builder.Append(']');
        }
    }

    // A JSON object; members keep their order.
    internal class JsonObjectValue : JsonValue
    {
        private readonly List<string> _keys = new List<string>();
        private readonly Dictionary<string, JsonValue> _members = new Dictionary<string, JsonValue>();

        public override int Count
        {
            get { return _keys.Count; }
        }

        public override JsonValue this[string key]
        {
            get { return _members[key]; }
        }

        public override bool ContainsKey(string key)
        {
            return _members.ContainsKey(key);
        }

        internal void Set(string key, JsonValue value)
        {
            if (!_members.ContainsKey(key))
            {
                _keys.Add(key);
            }
            _members[key] = value;
        }

        internal override void WriteTo(StringBuilder builder)
        {
            builder.Append('{');
            for (int i = 0; i < _keys.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(", ");
                }
                WriteString(builder, _keys[i]);
                builder.Append(": ");
                Write(builder, _members[_keys[i]]);
            }
            builder.Append('}');
        }

        internal static void WriteString(StringBuilder builder, string text)
        {
            builder.Append('"');
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    case '\b': builder.Append("\\b"); break;
                    case '\f': builder.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            builder.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            builder.Append('"');
        }
    }

    // A string, number or boolean. Numbers and booleans keep their JSON text.
    internal class JsonPrimitiveValue : JsonValue
    {
        private readonly JsonValueKind _kind;

        internal JsonPrimitiveValue(string text, JsonValueKind kind)
        {
            Text = text;
            _kind = kind;
        }

        internal string Text { get; }

        internal object ToNumber()
        {
            if (_kind == JsonValueKind.True || _kind == JsonValueKind.False)
            {
                return _kind == JsonValueKind.True ? 1 : 0;
            }
            decimal number;
            if (decimal.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            return double.Parse(Text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        internal override void WriteTo(StringBuilder builder)
        {
            if (_kind == JsonValueKind.String)
            {
                JsonObjectValue.WriteString(builder, Text);
            }
            else
            {
                builder.Append(Text);
            }
        }
    }
}
