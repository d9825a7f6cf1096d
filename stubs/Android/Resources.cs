// Stand-in for the Android platform (Mono.Android): Android.Content.Res. Resource values come from the app's res/ folder
// (values/*.xml, layout/, drawable*/, color/), ids from the app's generated resource class (see Application.ResourceIdMap).
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2, Square = 3 }

    public class Configuration : Java.Lang.Object
    {
        public Configuration() { }
        public Configuration(Configuration o) { if (o != null) { FontScale = o.FontScale; Locale = o.Locale; ScreenWidthDp = o.ScreenWidthDp; ScreenHeightDp = o.ScreenHeightDp; } }
        public float FontScale { get; set; } = 1f;
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
        public int ScreenWidthDp { get; set; } = 392;
        public int ScreenHeightDp { get; set; } = 850;
    }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Current = new();
        /// <summary>
        /// Returns the same instance as the app's resources, so app resources are visible here too,
        /// unlike Android, where getSystem holds only system resources.
        /// </summary>
        public static Resources System => Current;

        public DisplayMetrics DisplayMetrics { get; } = new();
        public Configuration Configuration { get; } = new();

        public class Theme : Java.Lang.Object
        {
            public TypedArray ObtainStyledAttributes(int[] attrs) => new(null, attrs);
            /// <summary>
            /// defStyleAttr and defStyleRes are ignored and no style or theme values are applied,
            /// so only attributes written in the layout itself are read; Android also falls back to
            /// the style and the theme.
            /// </summary>
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new(set, attrs);
        }

        public Theme NewTheme() => new();

        public string GetString(int id) => ResourceTable.String(id) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        public string GetString(int id, params Java.Lang.Object[] formatArgs) => JavaFormat.Format(GetString(id), formatArgs.Select(a => (object)a?.ToString()).ToArray());
        public Java.Lang.ICharSequence GetText(int id) => new Java.Lang.String(GetString(id));
        /// <summary>
        /// An unknown id gives an empty array here, where Android throws NotFoundException.
        /// </summary>
        public string[] GetStringArray(int id) => ResourceTable.StringArray(id);
        public Color GetColor(int id) => GetColor(id, null);
        public Color GetColor(int id, Theme theme) => ResourceTable.Color(id) ?? throw new NotFoundException("Color resource ID #0x" + id.ToString("x"));
        /// <summary>
        /// The list holds one color for every state, taken from the resolved default color, rather
        /// than the state list Android loads from the resource.
        /// </summary>
        public ColorStateList GetColorStateList(int id) => ColorStateList.ValueOf(GetColor(id));
        public ColorStateList GetColorStateList(int id, Theme theme) => ColorStateList.ValueOf(GetColor(id));
        public float GetDimension(int id) => ResourceTable.Dimension(id) ?? throw new NotFoundException("Dimension resource ID #0x" + id.ToString("x"));
        /// <summary>
        /// A negative value is truncated toward zero here, so -0.3 gives 0, while Android rounds
        /// away from zero and gives at least -1.
        /// </summary>
        public int GetDimensionPixelSize(int id) { var d = GetDimension(id); return d > 0 ? Math.Max(1, (int)(d + 0.5f)) : (int)d; }
        public int GetDimensionPixelOffset(int id) => (int)GetDimension(id);
        /// <summary>
        /// A missing integer resource gives 0 here, and a missing boolean resource gives false,
        /// where Android throws NotFoundException for both.
        /// </summary>
        public int GetInteger(int id) => int.Parse(ResourceTable.Value(id, "integer") ?? "0", CultureInfo.InvariantCulture);
        public bool GetBoolean(int id) => bool.Parse(ResourceTable.Value(id, "bool") ?? "false");
        public Drawable GetDrawable(int id) => GetDrawable(id, null);
        public Drawable GetDrawable(int id, Theme theme) => ResourceTable.Drawable(id) ?? throw new NotFoundException("Drawable resource ID #0x" + id.ToString("x"));
        /// <summary>
        /// For package "android", an unknown name gets a newly made id here, and an unknown dimen
        /// also gets an invented value, where Android returns 0.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => ResourceTable.Identifier(name, defType, defPackage);

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException() { }
            public NotFoundException(string name) : base(name) { }
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors) { States = states; Colors = colors; }
        public int[][] States { get; }
        public int[] Colors { get; }
        public int DefaultColor => Colors.Length > 0 ? Colors[^1] : 0;
        public static ColorStateList ValueOf(Color color) => new(new[] { Array.Empty<int>() }, new[] { color.ToArgb() });
        public override string ToString() => "ColorStateList(#" + DefaultColor.ToString("X8") + ")";
    }

    /// <summary>Attribute values of a view (from its layout XML) by the styleable's attribute ids.</summary>
    public class TypedArray : Java.Lang.Object
    {
        readonly IAttributeSet _set;
        readonly int[] _attrs;

        internal TypedArray(IAttributeSet set, int[] attrs) { _set = set; _attrs = attrs ?? Array.Empty<int>(); }

        string Raw(int index)
        {
            if (_set == null || index < 0 || index >= _attrs.Length) return null;
            var name = ResourceTable.NameOf(_attrs[index])?.name;
            if (name == null) return null;
            for (var i = 0; i < _set.AttributeCount; i++)
            {
                var an = _set.GetAttributeName(i);
                if (an == name || an.EndsWith(":" + name, StringComparison.Ordinal)) return _set.GetAttributeValue(i);
            }
            return null;
        }

        public int Length() => _attrs.Length;
        public bool HasValue(int index) => Raw(index) != null;
        public string GetString(int index) { var r = Raw(index); return r == null ? null : ResourceTable.ResolveString(r); }
        public Java.Lang.ICharSequence GetText(int index) { var s = GetString(index); return s == null ? null : new Java.Lang.String(s); }
        public bool GetBoolean(int index, bool defValue) => Raw(index) is { } r ? (ResourceTable.ResolveString(r) ?? "").Equals("true", StringComparison.OrdinalIgnoreCase) : defValue;
        public int GetInt(int index, int defValue) => int.TryParse(ResourceTable.ResolveString(Raw(index) ?? ""), out var i) ? i : defValue;
        public int GetInteger(int index, int defValue) => GetInt(index, defValue);
        public float GetFloat(int index, float defValue) => float.TryParse(ResourceTable.ResolveString(Raw(index) ?? ""), NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defValue;
        public Color GetColor(int index, int defValue) => Raw(index) is { } r && ResourceTable.ResolveColor(r) is { } c ? c : new Color(defValue);
        public ColorStateList GetColorStateList(int index) => Raw(index) is { } r && ResourceTable.ResolveColor(r) is { } c ? ColorStateList.ValueOf(c) : null;
        public float GetDimension(int index, float defValue) => Raw(index) is { } r && ResourceTable.ResolveDimension(r) is { } d ? d : defValue;
        /// <summary>
        /// This truncates instead of rounding as Android does, so 10.7 px gives 10 here and 11 on
        /// Android.
        /// </summary>
        public int GetDimensionPixelSize(int index, int defValue) => (int)GetDimension(index, defValue);
        public int GetDimensionPixelOffset(int index, int defValue) => (int)GetDimension(index, defValue);
        public int GetResourceId(int index, int defValue) => Raw(index) is { } r && r.StartsWith('@') ? ResourceTable.IdOfReference(r) ?? defValue : defValue;
        public Drawable GetDrawable(int index) => Raw(index) is { } r ? ResourceTable.ResolveDrawable(r) : null;
        public void Recycle() { }
    }

    /// <summary>
    /// The app's resources: names and ids from the registered resource class (nested Id, Layout, String ... classes of
    /// constants), values from res/. Framework ("@android:...") names get the ids of <see cref="Android.Resource"/>.
    /// </summary>
    internal static class ResourceTable
    {
        static readonly object Gate = new();
        static Type _mapType, _found;
        static string _resDir;
        static Dictionary<int, (string type, string name)> _names;
        static Dictionary<(string type, string name), int> _ids;
        static Dictionary<(string type, string name), string> _values;
        static Dictionary<string, string[]> _arrays;
        static Dictionary<string, string> _styleParents;
        static int _nextDynamicId = 0x7f3f0000;

        static readonly Dictionary<string, string> NestedToType = new(StringComparer.OrdinalIgnoreCase)
        {
            ["Dimension"] = "dimen", ["Styleable"] = "styleable", ["Attribute"] = "attr", ["Boolean"] = "bool"
        };

        static void Ensure()
        {
            var mapType = Application.ResourceIdMap ?? (_found ??= FindDesignerType());
            var resDir = Application.ResourceDirectory;
            if (_names != null && mapType == _mapType && resDir == _resDir) return;
            lock (Gate)
            {
                _mapType = mapType;
                _resDir = resDir;
                var names = new Dictionary<int, (string, string)>();
                var ids = new Dictionary<(string, string), int>();
                foreach (var (type, holder) in new[] { ("android", typeof(Android.Resource)), ("app", mapType) })
                {
                    if (holder == null) continue;
                    foreach (var nested in holder.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (nested.Name == "Styleable") continue; // attribute indexes, not ids
                        var resType = NestedToType.TryGetValue(nested.Name, out var t) ? t : nested.Name.ToLowerInvariant();
                        foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                        {
                            if (f.FieldType != typeof(int)) continue;
                            var id = (int)f.GetValue(null)!;
                            var name = (type == "android" ? "android:" : "") + f.Name;
                            names.TryAdd(id, (resType, name));
                            ids.TryAdd((resType, name), id);
                            if (name.Contains('_')) ids.TryAdd((resType, name.Replace('_', '.')), id);
                        }
                    }
                }
                _names = names;
                _ids = ids;
                LoadValues();
            }
        }

        static Type FindDesignerType()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType("_Microsoft.Android.Resource.Designer.ResourceConstant", false);
                if (t != null) return t;
            }
            return null;
        }

        static void LoadValues()
        {
            var values = new Dictionary<(string, string), string>();
            var arrays = new Dictionary<string, string[]>();
            var parents = new Dictionary<string, string>();
            var dir = _resDir == null ? null : System.IO.Path.Combine(_resDir, "values");
            if (dir != null && Directory.Exists(dir))
            {
                foreach (var file in Directory.GetFiles(dir, "*.xml"))
                {
                    XDocument doc;
                    try { doc = XDocument.Load(file); } catch { continue; }
                    foreach (var e in doc.Root!.Elements())
                    {
                        var name = (string)e.Attribute("name");
                        if (name == null) continue;
                        var kind = e.Name.LocalName;
                        if (kind == "item") kind = (string)e.Attribute("type") ?? "item";
                        switch (kind)
                        {
                            case "string-array":
                            case "integer-array":
                            case "array":
                                arrays[name] = e.Elements("item").Select(i => i.Value).ToArray();
                                break;
                            case "style":
                                parents[name] = (string)e.Attribute("parent");
                                values[("style", name)] = "";
                                break;
                            case "string":
                                values[("string", name)] = UnescapeString(e);
                                break;
                            default:
                                values[(kind, name)] = e.Value.Trim();
                                break;
                        }
                    }
                }
            }
            _values = values;
            _arrays = arrays;
            _styleParents = parents;
        }

        static string UnescapeString(XElement e)
        {
            var s = string.Concat(e.Nodes().Select(n => n is XText t ? t.Value : ((XElement)n).Value));
            if (s.Length >= 2 && s[0] == '"' && s[^1] == '"') s = s[1..^1];
            return s.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\@", "@").Replace("\\?", "?");
        }

        public static (string type, string name)? NameOf(int id)
        {
            Ensure();
            lock (Gate) return _names.TryGetValue(id, out var n) ? n : null;
        }

        public static int? IdOf(string type, string name)
        {
            Ensure();
            lock (Gate) return _ids.TryGetValue((type, name), out var id) ? id : null;
        }

        /// <summary>The id of "@+id/name" (a new one is made for a name the resource class lacks).</summary>
        public static int IdFor(string name)
        {
            Ensure();
            lock (Gate)
            {
                if (_ids.TryGetValue(("id", name), out var id)) return id;
                id = _nextDynamicId++;
                _ids[("id", name)] = id;
                _names[id] = ("id", name);
                return id;
            }
        }

        public static int? IdOfReference(string reference)
        {
            var (type, name) = ParseRef(reference);
            if (type == null) return null;
            return type == "id" ? IdFor(name) : IdOf(type, name);
        }

        static (string type, string name) ParseRef(string reference)
        {
            // @+id/x, @id/x, @android:id/x, @color/x, ?attr/x, @*android:string/x
            var m = Regex.Match(reference ?? "", @"^[@?]\+?\*?(?:(android):)?(?:([A-Za-z]+)/)?([\w.]+)$");
            if (!m.Success) return (null, null);
            var type = m.Groups[2].Success ? m.Groups[2].Value : "attr";
            var name = (m.Groups[1].Success ? "android:" : "") + m.Groups[3].Value;
            return (type, name);
        }

        public static string Value(int id, string type)
        {
            var n = NameOf(id);
            if (n == null) return null;
            lock (Gate) return _values.TryGetValue((n.Value.type == type ? type : n.Value.type, n.Value.name), out var v) ? v : null;
        }

        static string Lookup(string type, string name)
        {
            Ensure();
            lock (Gate) return _values.TryGetValue((type, name), out var v) ? v : null;
        }

        public static string String(int id)
        {
            var n = NameOf(id);
            if (n == null) return null;
            return n.Value.name.StartsWith("android:") ? FrameworkString(n.Value.name) : ResolveString(Lookup("string", n.Value.name));
        }

        static string FrameworkString(string name) => name switch
        {
            "android:Ok" => "OK", "android:Cancel" => "Cancel", "android:Yes" => "Yes", "android:No" => "No",
            _ => name.Substring(8)
        };

        public static string[] StringArray(int id)
        {
            var n = NameOf(id);
            if (n == null) return Array.Empty<string>();
            lock (Gate) return _arrays.TryGetValue(n.Value.name, out var a) ? a.Select(ResolveString).ToArray() : Array.Empty<string>();
        }

        public static string ResolveString(string raw)
        {
            for (var depth = 0; raw != null && raw.StartsWith("@string/", StringComparison.Ordinal) && depth < 10; depth++)
                raw = Lookup("string", raw.Substring(8));
            return raw;
        }

        public static Color? Color(int id)
        {
            var n = NameOf(id);
            if (n == null) return null;
            return ResolveColor("@color/" + n.Value.name);
        }

        public static Color? ResolveColor(string raw)
        {
            for (var depth = 0; raw != null && depth < 10; depth++)
            {
                if (raw.StartsWith('#')) return Graphics.Color.ParseColor(raw);
                if (raw.StartsWith("@android:color/", StringComparison.Ordinal)) return FrameworkColor(raw.Substring(15));
                if (raw.StartsWith("@color/", StringComparison.Ordinal))
                {
                    var name = raw.Substring(7);
                    if (name.StartsWith("android:")) return FrameworkColor(name.Substring(8));
                    var v = Lookup("color", name);
                    if (v == null && _resDir != null)
                    {
                        // a color state list file: res/color/name.xml - its last (default) item
                        var file = System.IO.Path.Combine(_resDir, "color", name + ".xml");
                        if (File.Exists(file))
                            v = XDocument.Load(file).Root!.Elements().LastOrDefault()?.Attributes().FirstOrDefault(a => a.Name.LocalName == "color")?.Value;
                    }
                    raw = v;
                    continue;
                }
                return null;
            }
            return null;
        }

        static Color FrameworkColor(string name) => name.ToLowerInvariant() switch
        {
            "white" => Graphics.Color.White,
            "black" => Graphics.Color.Black,
            "transparent" => Graphics.Color.Transparent,
            "darker_gray" => Graphics.Color.DarkGray,
            _ => Graphics.Color.Gray
        };

        public static float? Dimension(int id)
        {
            var n = NameOf(id);
            if (n == null) return null;
            return ResolveDimension("@dimen/" + n.Value.name);
        }

        public static float? ResolveDimension(string raw)
        {
            for (var depth = 0; raw != null && depth < 10; depth++)
            {
                if (raw.StartsWith("@dimen/", StringComparison.Ordinal)) { raw = Lookup("dimen", raw.Substring(7)); continue; }
                var m = Regex.Match(raw, @"^(-?[\d.]+)\s*(dp|dip|sp|px|pt|in|mm)?$");
                if (!m.Success) return null;
                var v = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
                var unit = m.Groups[2].Value switch
                {
                    "dp" or "dip" => ComplexUnitType.Dip, "sp" => ComplexUnitType.Sp, "pt" => ComplexUnitType.Pt,
                    "in" => ComplexUnitType.In, "mm" => ComplexUnitType.Mm, _ => ComplexUnitType.Px
                };
                return TypedValue.ApplyDimension(unit, v, Resources.Current.DisplayMetrics);
            }
            return null;
        }

        public static Drawable Drawable(int id)
        {
            var n = NameOf(id);
            if (n == null) return null;
            if (n.Value.type == "color") return Color(id) is { } c ? new ColorDrawable(c) : null;
            return new ResourceDrawable(n.Value.name);
        }

        public static Drawable ResolveDrawable(string raw)
        {
            if (raw == null) return null;
            if (raw.StartsWith('#') || raw.StartsWith("@color/") || raw.StartsWith("@android:color/"))
                return ResolveColor(raw) is { } c ? new ColorDrawable(c) : null;
            var (type, name) = ParseRef(raw);
            return type is "drawable" or "mipmap" ? new ResourceDrawable(name) : null;
        }

        public static int Identifier(string name, string defType, string defPackage)
        {
            // "type/name" or "package:type/name" forms too
            var slash = name.IndexOf('/');
            if (slash > 0) { defType = name[..slash]; name = name[(slash + 1)..]; }
            var colon = defType?.IndexOf(':') ?? -1;
            if (colon >= 0) { defPackage = defType[..colon]; defType = defType[(colon + 1)..]; }
            if (defPackage == "android")
            {
                var fw = IdOf(defType, "android:" + name);
                if (fw != null) return fw.Value;
                // framework dimensions the app asks for by name: give them a value of their own
                lock (Gate)
                {
                    var id = _nextDynamicId++;
                    _names[id] = (defType, "android:" + name);
                    _ids[(defType, "android:" + name)] = id;
                    if (defType == "dimen") _values[("dimen", "android:" + name)] = name.Contains("navigation_bar") ? "48dp" : name.Contains("status_bar") ? "24dp" : "0dp";
                    return id;
                }
            }
            return IdOf(defType, name) ?? 0;
        }

        /// <summary>The XML of a layout (by id); null when the app has no such layout file.</summary>
        public static XDocument Layout(int id, out string name)
        {
            var n = NameOf(id);
            name = n?.name;
            if (n == null || _resDir == null) return null;
            return LayoutByName(n.Value.type == "layout" ? n.Value.name : n.Value.name, n.Value.type);
        }

        public static XDocument LayoutByName(string name, string folder = "layout")
        {
            if (_resDir == null) return null;
            var file = System.IO.Path.Combine(_resDir, folder, name + ".xml");
            if (!File.Exists(file))
            {
                var alt = Directory.Exists(System.IO.Path.Combine(_resDir, folder))
                    ? Directory.GetFiles(System.IO.Path.Combine(_resDir, folder), "*.xml").FirstOrDefault(f => string.Equals(System.IO.Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                    : null;
                if (alt == null) return null;
                file = alt;
            }
            return XDocument.Load(file, LoadOptions.SetLineInfo);
        }
    }

    /// <summary>Java's String.format subset (%s %d %f %1$s %%) over .NET formatting.</summary>
    internal static class JavaFormat
    {
        public static string Format(string format, object[] args)
        {
            if (format == null) return null;
            var next = 0;
            return Regex.Replace(format, @"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([sdfSx%])", m =>
            {
                if (m.Groups[5].Value == "%") return "%";
                var index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                var arg = index < args.Length ? args[index] : null;
                // An %x value is written as its plain text, not in hex as Java writes it. Width
                // and flags are ignored, and so is precision for anything but %f. A missing
                // argument prints "null" here, where Java throws.
                return m.Groups[5].Value switch
                {
                    "f" when double.TryParse(arg?.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) =>
                        d.ToString("F" + (m.Groups[4].Success ? m.Groups[4].Value : "6"), CultureInfo.InvariantCulture),
                    "S" => arg?.ToString()?.ToUpperInvariant() ?? "NULL",
                    _ => arg?.ToString() ?? "null"
                };
            });
        }
    }
}
