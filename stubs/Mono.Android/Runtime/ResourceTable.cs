// Stand-in host runtime for Mono.Android: the app's resources, read from its Resources/ folder and
// named by the constants of its Resource class, as the Android resource table would serve them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace Android.Runtime
{
    public class ResourceTable
    {
        // Android's resource kinds by the name of the Resource class's nested class.
        private static readonly Dictionary<string, string> KindNames = new Dictionary<string, string>
        {
            { "Layout", "layout" }, { "Id", "id" }, { "String", "string" }, { "Drawable", "drawable" },
            { "Color", "color" }, { "Dimension", "dimen" }, { "Animation", "anim" }, { "Raw", "raw" },
            { "Style", "style" }
        };

        private readonly Dictionary<string, Dictionary<string, int>> _ids = new Dictionary<string, Dictionary<string, int>>();
        private readonly Dictionary<int, KeyValuePair<string, string>> _names = new Dictionary<int, KeyValuePair<string, string>>();
        private readonly Dictionary<string, string> _strings = new Dictionary<string, string>();
        private readonly Dictionary<string, Dictionary<string, string>> _localStrings = new Dictionary<string, Dictionary<string, string>>();
        private readonly Dictionary<string, string> _colors = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _dimens = new Dictionary<string, string>();
        private int _nextMadeId = 0x7f700000;

        public ResourceTable(Type resourceClass, string directory)
        {
            Directory = directory;
            foreach (var nested in resourceClass.GetNestedTypes())
            {
                string kind;
                if (!KindNames.TryGetValue(nested.Name, out kind))
                    continue;
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    Register(kind, field.Name, (int)field.GetValue(null));
            }
            var values = System.IO.Path.Combine(directory, "values");
            if (System.IO.Directory.Exists(values))
                ReadValues(values, _strings);
            // values-<language>: the strings a locale replaces; the rest come from values/.
            foreach (var localised in System.IO.Directory.GetDirectories(directory, "values-*"))
            {
                var strings = new Dictionary<string, string>();
                // The suffix is the key as written, so values-fr-rCA matches only fr-rCA, without
                // Android's fallback to values-fr.
                _localStrings[System.IO.Path.GetFileName(localised).Substring("values-".Length)] = strings;
                ReadValues(localised, strings);
            }
        }

        private void ReadValues(string folder, Dictionary<string, string> strings)
        {
            foreach (var file in System.IO.Directory.GetFiles(folder, "*.xml"))
            {
                foreach (var element in XDocument.Load(file).Root.Elements())
                {
                    var name = (string)element.Attribute("name");
                    if (name == null)
                        continue;
                    // Colors and dimens from values-<suffix> folders share the tables of values/
                    // and replace its entries for every language, whereas Android uses them only
                    // under the matching configuration.
                    if (element.Name.LocalName == "string")
                        strings[name] = Unescape(element.Value);
                    else if (element.Name.LocalName == "color")
                        _colors[name] = element.Value.Trim();
                    else if (element.Name.LocalName == "dimen")
                        _dimens[name] = element.Value.Trim();
                }
            }
        }

        public static ResourceTable Current { get; set; }

        // The app's Resources folder (layout/, values/, drawable/, anim/, raw/).
        public string Directory { get; }

        // The resource class the app's designer declares: the class "Resource" with its nested kinds.
        public static Type FindResourceClass(Assembly app)
        {
            return app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
        }

        public int GetId(string kind, string name)
        {
            Dictionary<string, int> names;
            int id;
            if (_ids.TryGetValue(kind, out names) && names.TryGetValue(name, out id))
                return id;
            return 0;
        }

        // The id for a name the Resource class may not hold (ids made at run time by GetIdentifier or
        // by "@+id/" in a layout); made once, then stable.
        public int GetOrMakeId(string kind, string name)
        {
            int id = GetId(kind, name);
            if (id == 0)
            {
                // Android fixes ids at build time and its GetIdentifier never creates one; here a
                // name missing from the Resource class gets a new id counting up from _nextMadeId.
                id = _nextMadeId++;
                Register(kind, name, id);
            }
            return id;
        }

        public string GetName(int id, out string kind)
        {
            KeyValuePair<string, string> entry;
            if (_names.TryGetValue(id, out entry))
            {
                kind = entry.Key;
                return entry.Value;
            }
            kind = null;
            return null;
        }

        // GetIdentifier: 0 when the resource does not exist in the app's files.
        public int GetIdentifier(string name, string kind)
        {
            if (name == null || kind == null)
                return 0;
            bool exists = kind == "string" ? _strings.ContainsKey(name)
                : kind == "color" ? _colors.ContainsKey(name)
                : kind == "dimen" ? _dimens.ContainsKey(name)
                : kind == "id" ? GetId(kind, name) != 0
                : FindFile(kind, name) != null;
            return exists ? GetOrMakeId(kind, name) : 0;
        }

        // The string in the language's values-<language> folder if it has one, else in values/.
        public string GetString(int id, string language = null)
        {
            string value;
            Dictionary<string, string> local;
            var name = Require(id, "string");
            if (language != null && _localStrings.TryGetValue(language, out local) && local.TryGetValue(name, out value))
                return value;
            if (!_strings.TryGetValue(name, out value))
                throw new Resources.NotFoundException("String resource " + name + " is not in values/");
            return value;
        }

        public int GetColor(int id)
        {
            string value;
            var name = Require(id, "color");
            if (!_colors.TryGetValue(name, out value))
                throw new Resources.NotFoundException("Color resource " + name + " is not in values/");
            // A value referring to another resource, such as @color/other, is handed to ParseColor
            // as is, not followed as Android would.
            return Color.ParseColor(value).ToArgb();
        }

        public float GetDimension(int id)
        {
            string value;
            var name = Require(id, "dimen");
            if (!_dimens.TryGetValue(name, out value))
                throw new Resources.NotFoundException("Dimension resource " + name + " is not in values/");
            var number = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            var unit = value.Substring(number.Length);
            var metrics = Resources.System.DisplayMetrics;
            // pt, in and mm count as pixels here, where Android scales them by the screen's dpi.
            var scale = unit == "dp" || unit == "dip" ? metrics.Density : unit == "sp" ? metrics.ScaledDensity : 1f;
            return float.Parse(number, CultureInfo.InvariantCulture) * scale;
        }

        public Stream OpenRawResource(int id)
        {
            string kind;
            var name = GetName(id, out kind);
            var file = name == null ? null : FindFile(kind, name);
            if (file == null)
                throw new Resources.NotFoundException("Resource 0x" + id.ToString("x") + " has no file");
            return File.OpenRead(file);
        }

        // A drawable: a <transition> XML as a TransitionDrawable of its items, an image as a bitmap.
        public Drawable GetDrawable(int id, Resources resources)
        {
            string kind;
            var name = GetName(id, out kind);
            var file = name == null ? null : FindFile("drawable", name);
            if (file == null)
                throw new Resources.NotFoundException("Drawable resource 0x" + id.ToString("x") + " has no file");
            if (file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
            {
                var root = XDocument.Load(file).Root;
                var layers = root.Elements().Select(item => (string)item.Attributes().FirstOrDefault(a => a.Name.LocalName == "drawable"))
                    .Where(reference => reference != null)
                    .Select(reference => GetDrawable(ResolveReference(reference), resources)).ToArray();
                // Any other XML drawable yields just its first referenced item, or null if no item
                // has a drawable attribute, not the layer list, selector or shape Android would
                // build.
                return root.Name.LocalName == "transition" ? new TransitionDrawable(layers) : layers.FirstOrDefault();
            }
            using (var stream = File.OpenRead(file))
                return new BitmapDrawable(resources, BitmapFactory.DecodeStream(stream));
        }

        // "@string/name", "@drawable/name", "@+id/name" and the like, as a resource id (0 for none).
        public int ResolveReference(string reference)
        {
            if (string.IsNullOrEmpty(reference) || reference[0] != '@')
                return 0;
            var slash = reference.IndexOf('/');
            var kind = reference.Substring(1, slash - 1).TrimStart('+');
            var name = reference.Substring(slash + 1);
            return kind == "id" ? GetOrMakeId(kind, name) : GetIdentifier(name, kind);
        }

        public string FindFile(string kind, string name)
        {
            var folder = System.IO.Path.Combine(Directory, kind);
            if (!System.IO.Directory.Exists(folder))
                return null;
            return System.IO.Directory.GetFiles(folder, name + ".*")
                .FirstOrDefault(f => System.IO.Path.GetFileNameWithoutExtension(f) == name);
        }

        private void Register(string kind, string name, int id)
        {
            Dictionary<string, int> names;
            if (!_ids.TryGetValue(kind, out names))
                _ids[kind] = names = new Dictionary<string, int>();
            names[name] = id;
            if (!_names.ContainsKey(id))
                _names[id] = new KeyValuePair<string, string>(kind, name);
        }

        private string Require(int id, string kind)
        {
            string found;
            var name = GetName(id, out found);
            if (name == null || found != kind)
                throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " is not a " + kind);
            return name;
        }

        private static string Unescape(string value)
        {
            return value.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");
        }
    }
}
