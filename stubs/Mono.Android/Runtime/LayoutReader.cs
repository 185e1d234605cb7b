// Stand-in host runtime for Mono.Android: the layout inflater, which reads Resources/layout/<name>.xml
// and creates each element's view class, as Android's LayoutInflater does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Runtime
{
    public static class LayoutReader
    {
        private static readonly XNamespace AndroidNamespace = "http://schemas.android.com/apk/res/android";
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        /// <summary>
        /// When root is non-null but attachToRoot is false, root is ignored here, unlike Android's
        /// LayoutInflater, which still uses it to give the inflated view layout parameters.
        /// </summary>
        public static View Inflate(Context context, int layoutId, ViewGroup root, bool attachToRoot)
        {
            var table = ResourceTable.Current;
            string kind;
            var name = table.GetName(layoutId, out kind);
            var file = name == null || kind != "layout" ? null : table.FindFile("layout", name);
            if (file == null)
                throw new InflateException("Layout 0x" + layoutId.ToString("x") + " has no file in layout/");
            var view = Create(context, XDocument.Load(file).Root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        private static View Create(Context context, XElement element)
        {
            if (element.Name.LocalName == "include")
            {
                var layout = ResourceTable.Current.ResolveReference((string)element.Attribute("layout"));
                var included = Inflate(context, layout, null, false);
                // Every attribute of the include tag goes through Apply, text and hint included,
                // whereas Android's include passes on only its id, visibility and layout_
                // attributes.
                Apply(included, element);
                return included;
            }
            var view = (View)Activator.CreateInstance(FindType(element.Name.LocalName), context, new AttributeSet(element));
            Apply(view, element);
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Create(context, child));
            return view;
        }

        // The attributes the host reads: id, text, hint, maxLines, ellipsize, visibility, checked and
        // background.
        private static void Apply(View view, XElement element)
        {
            var table = ResourceTable.Current;
            var id = (string)element.Attribute(AndroidNamespace + "id");
            if (id != null)
                view.Id = table.ResolveReference(id);
            var textView = view as TextView;
            var text = (string)element.Attribute(AndroidNamespace + "text");
            if (text != null && textView != null)
                textView.Text = text.StartsWith("@") ? table.GetString(table.ResolveReference(text)) : text;
            var hint = (string)element.Attribute(AndroidNamespace + "hint");
            if (hint != null && textView != null)
                textView.Hint = hint.StartsWith("@") ? table.GetString(table.ResolveReference(hint)) : hint;
            var maxLines = (int?)element.Attribute(AndroidNamespace + "maxLines");
            if (maxLines != null && textView != null)
                textView.SetMaxLines(maxLines.Value);
            if ((string)element.Attribute(AndroidNamespace + "ellipsize") == "end" && textView != null)
                textView.Ellipsize = Android.Text.TextUtils.TruncateAt.End;
            var visibility = (string)element.Attribute(AndroidNamespace + "visibility");
            if (visibility != null)
                view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            var isChecked = (string)element.Attribute(AndroidNamespace + "checked");
            if (isChecked != null && view is CompoundButton)
                ((CompoundButton)view).Checked = isChecked == "true";
            var background = (string)element.Attribute(AndroidNamespace + "background");
            if (background != null && background.StartsWith("@drawable/"))
                view.SetBackgroundResource(table.ResolveReference(background));
        }

        // A short name is a class of Android.Widget or Android.Views; any other view is named in full.
        private static Type FindType(string name)
        {
            Type type;
            lock (Types)
            {
                if (Types.TryGetValue(name, out type))
                    return type;
                var candidates = name.Contains(".") ? new[] { name } : new[] { "Android.Widget." + name, "Android.Views." + name };
                type = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => candidates.Select(c => a.GetType(c)))
                    .FirstOrDefault(t => t != null && typeof(View).IsAssignableFrom(t));
                if (type == null)
                    throw new InflateException("Binary XML: Error inflating class " + name);
                Types[name] = type;
                return type;
            }
        }

        private sealed class AttributeSet : Java.Lang.Object, IAttributeSet
        {
            public AttributeSet(XElement element)
            {
                Element = element;
            }

            public XElement Element { get; }
        }
    }

    /// <summary>
    /// Declared here in Android.Runtime as a plain System.Exception; Mono.Android's
    /// InflateException is in Android.Views and derives from Java.Lang.RuntimeException, so
    /// handlers written for that type do not catch this one.
    /// </summary>
    public class InflateException : Exception
    {
        public InflateException(string message) : base(message)
        {
        }
    }
}
