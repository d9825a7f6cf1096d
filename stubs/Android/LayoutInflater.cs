// Stand-in for the Android platform (Mono.Android): Android.Views.LayoutInflater. Builds the views of a layout from the
// app's res/layout XML: android views by simple name, library and custom views by full (Java or .NET) name, created
// through their (Context, IAttributeSet) constructor; ids, texts, visibility, sizes and a few more attributes applied.
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context) { Context = context; }
        protected LayoutInflater(LayoutInflater original, Context newContext) { Context = newContext; Factory2 = original.Factory2; Factory = original.Factory; }

        public Context Context { get; }
        public IFactory Factory { get; set; }
        public IFactory2 Factory2 { get; set; }

        public interface IFactory : IJavaObject { View OnCreateView(string name, Context context, IAttributeSet attrs); }
        public interface IFactory2 : IFactory { View OnCreateView(View parent, string name, Context context, IAttributeSet attrs); }

        /// <summary>
        /// A null context falls back to the application context. On Android,
        /// LayoutInflater.from(null) throws a NullPointerException.
        /// </summary>
        public static LayoutInflater From(Context context) => new(context ?? App.Application.Context);
        public static LayoutInflater FromContext(Context context) => From(context);
        public virtual LayoutInflater CloneInContext(Context newContext) => new(this, newContext);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var doc = ResourceTable.Layout(resource, out var name);
            if (doc == null)
                throw new Resources.NotFoundException(name == null ? $"Resource ID #0x{resource:x}" : $"layout/{name}.xml is not in the app's res/ ({App.Application.ResourceDirectory ?? "ASSISTANT_RES_DIR not set"})");
            return Inflate(doc.Root, root, attachToRoot, name);
        }

        public View Inflate(XmlReader parser, ViewGroup root, bool attachToRoot) => Inflate(XDocument.Load(parser).Root, root, attachToRoot, null);

        View Inflate(XElement element, ViewGroup root, bool attachToRoot, string layoutName)
        {
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new Views.InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(element, root, layoutName);
                return root;
            }

            var view = CreateView(root, element, layoutName);
            var attrs = new XmlAttributeSet(element);
            if (root != null) view.LayoutParameters = root.GenerateLayoutParams(attrs);
            if (view is ViewGroup group) InflateChildren(element, group, layoutName);
            view.PerformFinishInflate();
            if (root != null && attachToRoot)
            {
                root.AddView(view, view.LayoutParameters);
                return root;
            }
            // With no root, Android leaves the view's LayoutParameters null and ignores its
            // layout_ attributes. This stub builds margin params from those attributes instead.
            if (view.LayoutParameters == null) view.LayoutParameters = ReadLayoutParams(null, attrs);
            return view;
        }

        void InflateChildren(XElement element, ViewGroup parent, string layoutName)
        {
            foreach (var child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "requestFocus":
                        parent.Post(() => parent.RequestFocus());
                        continue;
                    // A <tag> child is skipped here. Android sets it on the parent as a keyed tag.
                    case "tag":
                        continue;
                    case "include":
                        Include(child, parent);
                        continue;
                }
                var view = CreateView(parent, child, layoutName);
                var attrs = new XmlAttributeSet(child);
                var lp = parent.GenerateLayoutParams(attrs);
                if (view is ViewGroup group) InflateChildren(child, group, layoutName);
                view.PerformFinishInflate();
                parent.AddView(view, lp);
            }
        }

        void Include(XElement include, ViewGroup parent)
        {
            var layoutRef = include.Attribute("layout")?.Value;
            var id = ResourceTable.IdOfReference(layoutRef);
            if (id == null) throw new Views.InflateException("You must specify a valid layout reference: " + layoutRef);
            var doc = ResourceTable.Layout(id.Value, out var name);
            if (doc == null) throw new Resources.NotFoundException("layout/" + name);
            if (doc.Root!.Name.LocalName == "merge")
            {
                InflateChildren(doc.Root, parent, name);
                return;
            }
            var view = CreateView(parent, doc.Root, name);
            var ownAttrs = new XmlAttributeSet(doc.Root);
            var includeAttrs = new XmlAttributeSet(include);
            var lp = includeAttrs.HasLayoutSize ? parent.GenerateLayoutParams(includeAttrs) : parent.GenerateLayoutParams(ownAttrs);
            if (view is ViewGroup group) InflateChildren(doc.Root, group, name);
            // <include android:id / android:visibility> override the included root's
            if (includeAttrs.Get("id") is { } idRef) view.Id = ResourceTable.IdOfReference(idRef) ?? view.Id;
            if (includeAttrs.Get("visibility") is { } vis) view.Visibility = ParseVisibility(vis);
            view.PerformFinishInflate();
            parent.AddView(view, lp);
        }

        View CreateView(View parent, XElement element, string layoutName)
        {
            var name = element.Name.LocalName;
            if (name == "view") name = element.Attribute("class")?.Value ?? "View";
            var attrs = new XmlAttributeSet(element);
            var context = Context;
            View view = null;
            try
            {
                view = Factory2?.OnCreateView(parent, name, context, attrs) ?? Factory?.OnCreateView(name, context, attrs);
            }
            catch (Exception e) when (e is not Views.InflateException)
            {
                throw new Views.InflateException($"Binary XML file layout/{layoutName}.xml line #{((IXmlLineInfo)element).LineNumber}: Error inflating class {name}: {e.Message}", e);
            }
            if (view == null)
            {
                // No fragment is created: a <fragment> or FragmentContainerView element becomes a
                // plain FrameLayout. On Android the fragment machinery instantiates and attaches
                // the named fragment.
                if (name == "fragment" || name.EndsWith(".FragmentContainerView")) name = "FrameLayout";
                var type = ResolveViewType(name)
                    ?? throw new Views.InflateException($"Binary XML file layout/{layoutName}.xml line #{((IXmlLineInfo)element).LineNumber}: Error inflating class {name} (no such view type)");
                view = Instantiate(type, context, attrs, name, layoutName, element);
            }
            // On Android each view reads its own attributes in its constructor. Here only the
            // fixed set in ApplyAttributes is set afterwards, overwriting whatever the constructor
            // set for those names.
            ApplyAttributes(view, attrs);
            return view;
        }

        /// <summary>Creates a view of the given type for a layout element (used by the MvvmCross inflation too).</summary>
        public static View Instantiate(Type type, Context context, IAttributeSet attrs, string name = null, string layoutName = null, XElement element = null)
        {
            var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, new[] { typeof(Context), typeof(IAttributeSet) });
            try
            {
                if (ctor != null) return (View)ctor.Invoke(new object[] { context, attrs });
                // Android requires the (Context, AttributeSet) constructor and fails inflation
                // without it. This stub also accepts a (Context) constructor, which receives no
                // attributes.
                ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, new[] { typeof(Context) });
                if (ctor != null) return (View)ctor.Invoke(new object[] { context });
            }
            catch (TargetInvocationException e)
            {
                throw new Views.InflateException($"Binary XML file layout/{layoutName}.xml line #{(element as IXmlLineInfo)?.LineNumber}: Error inflating class {name ?? type.FullName}: {e.InnerException?.Message}", e.InnerException);
            }
            throw new Views.InflateException($"Error inflating class {name ?? type.FullName}: no (Context, IAttributeSet) constructor");
        }

        static readonly ConcurrentDictionary<string, Type> TypeCache = new();
        static Dictionary<string, Type> _byName;

        /// <summary>
        /// A layout element name to a view type: simple names are android.widget / android.view / android.webkit views;
        /// dotted names are matched case-insensitively against .NET full names (androidx.recyclerview.widget.RecyclerView,
        /// com.google.android.material.button.MaterialButton, or the app's own Namespace.Class) and [Register] names.
        /// </summary>
        public static Type ResolveViewType(string name) => TypeCache.GetOrAdd(name, n =>
        {
            var index = Index();
            if (!n.Contains('.'))
            {
                foreach (var ns in new[] { "android.widget.", "android.views.", "android.webkit.", "android.view." })
                    if (index.TryGetValue(ns + n.ToLowerInvariant(), out var t)) return t;
                return null;
            }
            // The lookup is case-insensitive and falls back to matching on the class name. Android
            // loads the exact, case-sensitive Java class name and fails inflation otherwise.
            var key = n.Replace('$', '.').ToLowerInvariant();
            if (index.TryGetValue(key, out var found)) return found;
            if (key.StartsWith("com.") && index.TryGetValue(key.Substring(4), out found)) return found;
            if (key.StartsWith("android.view.") && index.TryGetValue("android.views." + key.Substring(13), out found)) return found;
            // a java package naming a .NET namespace with a different casing or a dropped 'com.': match on the class name and namespace tail
            var simple = key.Substring(key.LastIndexOf('.') + 1);
            return index.Values.Distinct().Where(t => t.Name.Equals(simple, StringComparison.OrdinalIgnoreCase) && typeof(View).IsAssignableFrom(t))
                .OrderByDescending(t => CommonTail(t.FullName!.ToLowerInvariant(), key)).FirstOrDefault();
        });

        static int CommonTail(string a, string b)
        {
            var pa = a.Split('.'); var pb = b.Split('.');
            var n = 0;
            while (n < pa.Length && n < pb.Length && pa[^(n + 1)] == pb[^(n + 1)]) n++;
            return n;
        }

        static Dictionary<string, Type> Index()
        {
            if (_byName != null) return _byName;
            var map = new Dictionary<string, Type>();
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic) continue;
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray()!; }
                foreach (var t in types)
                {
                    if (!typeof(View).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericTypeDefinition) continue;
                    map.TryAdd(t.FullName!.Replace('+', '.').ToLowerInvariant(), t);
                    if (t.GetCustomAttribute<RegisterAttribute>(false) is { } reg)
                        map.TryAdd(reg.Name.Replace('/', '.').Replace('$', '.').ToLowerInvariant(), t);
                }
            }
            AppDomain.CurrentDomain.AssemblyLoad += (_, _) => { _byName = null; TypeCache.Clear(); };
            return _byName = map;
        }

        // ---- attributes ----

        internal static ViewStates ParseVisibility(string v) => v switch { "gone" => ViewStates.Gone, "invisible" => ViewStates.Invisible, _ => ViewStates.Visible };

        static void ApplyAttributes(View view, XmlAttributeSet attrs)
        {
            if (attrs.Get("id") is { } id) view.Id = ResourceTable.IdOfReference(id) ?? -1;
            if (attrs.Get("visibility") is { } vis) view.Visibility = ParseVisibility(vis);
            if (attrs.Get("enabled") is { } en) view.Enabled = en != "false";
            if (attrs.Get("clickable") is { } cl) view.Clickable = cl == "true";
            if (attrs.Get("focusable") is { } fo) view.Focusable = fo == "true";
            if (attrs.Get("contentDescription") is { } cd) view.ContentDescription = ResourceTable.ResolveString(cd);
            if (attrs.Get("tag") is { } tag) view.Tag = ResourceTable.ResolveString(tag);
            if (attrs.Get("alpha") is { } alpha && float.TryParse(alpha, NumberStyles.Float, CultureInfo.InvariantCulture, out var a)) view.Alpha = a;
            if (attrs.Get("background") is { } bg) view.Background = ResourceTable.ResolveDrawable(bg);
            // Only the uniform android:padding is read. paddingLeft, paddingTop, paddingStart and
            // the other per-side attributes, which Android applies, are ignored.
            if (attrs.Get("padding") is { } pad && ResourceTable.ResolveDimension(pad) is { } p) view.SetPadding((int)p, (int)p, (int)p, (int)p);
            if (view is TextView tv)
            {
                if (attrs.Get("text") is { } text) tv.Text = ResourceTable.ResolveString(text);
                if (attrs.Get("hint") is { } hint) tv.Hint = ResourceTable.ResolveString(hint);
                if (attrs.Get("inputType") is { } it) tv.InputType = ParseInputType(it);
                if (attrs.Get("textColor") is { } tc && ResourceTable.ResolveColor(tc) is { } c) tv.SetTextColor(c);
            }
            if (view is CompoundButton cb && attrs.Get("checked") is { } ch) cb.Checked = ch == "true";
            if (view is AndroidX.AppCompat.Widget.Toolbar toolbar && attrs.GetAttributeValue(XmlAttributeSet.AppNs, "menu") is { } menuRef && ResourceTable.IdOfReference(menuRef) is { } menuId)
                toolbar.InflateMenu(menuId);
            if (view is LinearLayout ll && attrs.Get("orientation") is { } or) ll.Orientation = or == "vertical" ? global::Android.Widget.Orientation.Vertical : global::Android.Widget.Orientation.Horizontal;
            if (view is ImageView iv && (attrs.Get("src") ?? attrs.Get("srcCompat")) is { } src) iv.SetImageDrawable(ResourceTable.ResolveDrawable(src));
            if (view is ProgressBar pb)
            {
                if (attrs.Get("max") is { } max && int.TryParse(max, out var m)) pb.Max = m;
                if (attrs.Get("progress") is { } prog && int.TryParse(prog, out var pr)) pb.Progress = pr;
            }
        }

        static Text.InputTypes ParseInputType(string value)
        {
            Text.InputTypes result = 0;
            foreach (var part in value.Split('|'))
                result |= part.Trim() switch
                {
                    "text" => Text.InputTypes.ClassText,
                    "number" => Text.InputTypes.ClassNumber,
                    "numberDecimal" => Text.InputTypes.ClassNumber | Text.InputTypes.NumberFlagDecimal,
                    "numberSigned" => Text.InputTypes.ClassNumber | Text.InputTypes.NumberFlagSigned,
                    "phone" => Text.InputTypes.ClassPhone,
                    "textPassword" => Text.InputTypes.ClassText | Text.InputTypes.TextVariationPassword,
                    "numberPassword" => Text.InputTypes.ClassNumber | Text.InputTypes.NumberVariationPassword,
                    "textEmailAddress" => Text.InputTypes.ClassText | Text.InputTypes.TextVariationEmailAddress,
                    "textMultiLine" => Text.InputTypes.ClassText | Text.InputTypes.TextFlagMultiLine,
                    "textCapWords" => Text.InputTypes.ClassText | Text.InputTypes.TextFlagCapWords,
                    "textPersonName" => Text.InputTypes.ClassText | Text.InputTypes.TextVariationPersonName,
                    "date" or "datetime" => Text.InputTypes.ClassDatetime,
                    _ => 0
                };
            return result;
        }

        internal static (int w, int h) ReadSize(IAttributeSet attrs)
        {
            // A missing layout_width or layout_height becomes wrap_content here, as does an
            // unresolvable dimension. Android throws a RuntimeException when either attribute is
            // missing.
            int Parse(string v) => v switch
            {
                null => ViewGroup.LayoutParams.WrapContent,
                "match_parent" or "fill_parent" => ViewGroup.LayoutParams.MatchParent,
                "wrap_content" => ViewGroup.LayoutParams.WrapContent,
                _ => (int)(ResourceTable.ResolveDimension(v) ?? ViewGroup.LayoutParams.WrapContent)
            };
            return (Parse(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_width")), Parse(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_height")));
        }

        internal static ViewGroup.LayoutParams ReadLayoutParams(ViewGroup parent, IAttributeSet attrs)
        {
            var (w, h) = ReadSize(attrs);
            var lp = new ViewGroup.MarginLayoutParams(w, h);
            int Dim(string name) => attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, name) is { } v ? (int)(ResourceTable.ResolveDimension(v) ?? 0) : 0;
            var all = Dim("layout_margin");
            // Margins are summed here. On Android, layout_margin alone sets all four sides and the
            // per-side ones are ignored: layout_margin 8 with layout_marginTop 4 gives a top
            // margin of 12 here and 8 on Android.
            lp.SetMargins(all + Dim("layout_marginLeft") + Dim("layout_marginStart") + Dim("layout_marginHorizontal"),
                all + Dim("layout_marginTop") + Dim("layout_marginVertical"),
                all + Dim("layout_marginRight") + Dim("layout_marginEnd") + Dim("layout_marginHorizontal"),
                all + Dim("layout_marginBottom") + Dim("layout_marginVertical"));
            return lp;
        }
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }
        public InflateException(string message, Exception inner) : base(message) { Inner = inner; }
        public Exception Inner { get; }
    }

    /// <summary>The attributes of one layout element.</summary>
    public sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";
        public const string AppNs = "http://schemas.android.com/apk/res-auto";
        readonly List<XAttribute> _attrs;

        public XmlAttributeSet(XElement element)
        {
            Element = element;
            _attrs = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }

        public XElement Element { get; }
        public int AttributeCount => _attrs.Count;
        public string GetAttributeName(int index) => _attrs[index].Name.LocalName;
        public string GetAttributeValue(int index) => _attrs[index].Value;

        /// <summary>
        /// An empty namespace matches any attribute of that name, and the res-auto namespace
        /// matches any non-android namespace. Android's AttributeSet compares the namespace
        /// exactly.
        /// </summary>
        public string GetAttributeValue(string namespaceUri, string name) =>
            _attrs.FirstOrDefault(a => a.Name.LocalName == name && (string.IsNullOrEmpty(namespaceUri) || a.Name.NamespaceName == namespaceUri || namespaceUri == AppNs && a.Name.NamespaceName != AndroidNs))?.Value;

        internal string Get(string androidName) => GetAttributeValue(AndroidNs, androidName);
        internal bool HasLayoutSize => Get("layout_width") != null && Get("layout_height") != null;

        public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue) =>
            GetAttributeValue(namespaceUri, attribute) is { } v && v.StartsWith('@') ? ResourceTable.IdOfReference(v) ?? defaultValue : defaultValue;

        public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue) =>
            GetAttributeValue(namespaceUri, attribute) is { } v ? v == "true" : defaultValue;

        public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue) =>
            int.TryParse(GetAttributeValue(namespaceUri, attribute), out var i) ? i : defaultValue;

        public string IdAttribute => Get("id");
    }
}
