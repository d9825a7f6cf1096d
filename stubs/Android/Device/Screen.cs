// Stand-in for the Android platform: the phone's screen as text. The top activity's views (only visible ones; of a
// view pager the current page; lists with their items through the adapter), then snackbars, dialogs, popup menus,
// toasts and what was opened outside the app. A line: indent, type, #id name, "text", state.
using System.Text;
using Android.App;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace Android.Device
{
    internal static class Screen
    {
        const int MaxListItems = 60;

        public static string IdName(View v)
        {
            if (v == null || v.Id == -1 || v.Id == 0) return null;
            var n = ResourceTable.NameOf(v.Id);
            return n is { type: "id" } && !n.Value.name.StartsWith("android:") ? n.Value.name : null;
        }

        /// <summary>The visible views of a subtree (list items included, of a pager only the current page).</summary>
        public static IEnumerable<View> Visible(View root)
        {
            if (root == null || root.Visibility != ViewStates.Visible) yield break;
            yield return root;
            if (root is not ViewGroup g) yield break;
            IEnumerable<View> children = root switch
            {
                AndroidX.ViewPager.Widget.ViewPager pager => pager.CurrentPageViews,
                AdapterView list and not AbsSpinner => list.LayOutItems().Where(i => i.View != null).Select(i => i.View).ToList(),
                _ => g.Children.ToList(),
            };
            foreach (var c in children)
                foreach (var v in Visible(c))
                    yield return v;
        }

        public static int? ItemPosition(AdapterView list, View itemView) =>
            list is not ExpandableListView && int.TryParse(list.KeyOf(itemView), out var position) ? position : null;

        public static void Write(TextWriter w)
        {
            var sb = new StringBuilder();
            var top = ActivityThread.Top;
            if (top == null || ActivityThread.InBackground)
            {
                sb.AppendLine(top != null ? "== (home screen; the app is in the background: 'open') ==" : "== (home screen) ==");
            }
            else
            {
                var name = top.GetType().Name;
                sb.AppendLine(string.IsNullOrEmpty(top.Title) ? $"== {name} ==" : $"== {name}: {top.Title} ==");
                Render(sb, top.Window.DecorView, 0);
                OptionsMenu(sb, top);
            }
            foreach (var s in Phone.ShownSnackbars)
            {
                sb.AppendLine("-- snackbar --");
                Render(sb, s.View, 1);
            }
            foreach (var d in Phone.ShownDialogs)
            {
                var owner = d.Owner?.GetType().Name ?? d.GetType().Name;
                sb.AppendLine(d.TitleText == null ? $"-- dialog {owner} --" : $"-- dialog {owner}: {Clean(d.TitleText)} --");
                if (d.MessageText != null) sb.AppendLine("  " + Clean(d.MessageText));
                Render(sb, d.Window.DecorView, 1);
                var i = 1;
                foreach (var b in d.Buttons) sb.AppendLine($"  [{i++}] {Clean(b.label)}");
            }
            foreach (var e in Phone.ExternalDialogs)
            {
                var r = e.Request;
                sb.AppendLine(r.Title == null ? $"-- dialog ({r.Kind}) --" : $"-- dialog ({r.Kind}): {Clean(r.Title)} --");
                if (!string.IsNullOrEmpty(r.Message)) sb.AppendLine("  " + Clean(r.Message));
                if (r.Value != null) sb.AppendLine($"  value: {r.Value}   (answer <n> <value> to change it)");
                for (var i = 0; i < r.Buttons.Count; i++) sb.AppendLine($"  [{i + 1}] {Clean(r.Buttons[i])}");
            }
            foreach (var p in Phone.ShownPopups)
            {
                sb.AppendLine("-- popup menu (item popup <i>) --");
                var items = p.VisibleItems;
                for (var i = 0; i < items.Count; i++) sb.AppendLine($"  [{i}] {(IdName(items[i].ItemId) is { } id ? "#" + id + " " : "")}{Clean(items[i].Title)}{(items[i].IsEnabled ? "" : " (disabled)")}");
            }
            foreach (var t in Phone.RecentToasts) sb.AppendLine($"-- toast: {Clean(t)}");
            foreach (var i in Phone.TakeOutside()) sb.AppendLine($"-- opened outside the app: {i.Action} {i.Data}");
            foreach (var a in Phone.TakeDeviceAsks()) sb.AppendLine($"-- the app asked the phone: {a}");
            w.Write(sb.ToString());
            w.Flush();
        }

        internal static string IdName(int id) => id <= 0 ? null : ResourceTable.NameOf(id) is { type: "id" } n ? n.name : null;

        static void OptionsMenu(StringBuilder sb, Activity activity)
        {
            var menu = new Menu();
            try
            {
                if (!activity.OnCreateOptionsMenu(menu) || menu.Size() == 0) return;
            }
            catch { return; }
            sb.AppendLine("-- options menu: " + string.Join(" | ", menu.Items.Where(i => i.IsVisible).Select(i => (IdName(i.ItemId) is { } id ? "#" + id + " " : "") + Clean(i.Title))));
        }

        static void Render(StringBuilder sb, View v, int depth)
        {
            if (v == null || v.Visibility != ViewStates.Visible) return;
            var line = Describe(v);
            var childDepth = depth;
            if (line != null)
            {
                sb.Append(' ', depth * 2).AppendLine(line);
                childDepth = depth + 1;
            }
            switch (v)
            {
                case AndroidX.RecyclerView.Widget.RecyclerView rv:
                    foreach (var h in rv.Holders)
                    {
                        sb.Append(' ', childDepth * 2).AppendLine($"[{h.AdapterPosition}]");
                        Render(sb, h.ItemView, childDepth + 1);
                    }
                    var count = rv.GetAdapter()?.ItemCount ?? 0;
                    if (rv.Holders.Count > 0 && rv.Holders[^1].AdapterPosition < count - 1)
                        sb.Append(' ', childDepth * 2).AppendLine($"... {count - 1 - rv.Holders[^1].AdapterPosition} more (scroll {IdName(rv) ?? "<list>"} <i>)");
                    return;
                case AbsSpinner spinner:
                    return;
                case AdapterView av:
                    RenderItems(sb, av, childDepth);
                    return;
                case Google.Android.Material.Tabs.TabLayout tabs:
                    foreach (var t in tabs.Tabs)
                    {
                        sb.Append(' ', childDepth * 2).AppendLine($"[{t.Position}]{(t.IsSelected ? "*" : "")} {Clean(t.Text)}{(t.Badge is { IsVisible: true } b ? $" ({(b.HasNumber ? b.Number.ToString() : "•")})" : "")}");
                        if (t.CustomView != null) Render(sb, t.CustomView, childDepth + 1);
                    }
                    return;
                case AndroidX.ViewPager.Widget.ViewPager pager:
                    foreach (var c in pager.CurrentPageViews) Render(sb, c, childDepth);
                    return;
                case ViewGroup g:
                    foreach (var c in g.Children.ToList()) Render(sb, c, childDepth);
                    break;
            }
            if (v is AndroidX.AppCompat.Widget.Toolbar toolbar && toolbar.Menu.HasVisibleItems)
                sb.Append(' ', childDepth * 2).AppendLine("menu: " + string.Join(" | ", ((Menu)toolbar.Menu).Items.Where(i => i.IsVisible).Select(i => (IdName(i.ItemId) is { } id ? "#" + id + " " : "") + Clean(i.Title))));
        }

        /// <summary>A list's items as it lays them out: "[i]", or "[g]" and "[g.c]" under an open group of an expandable list.</summary>
        static void RenderItems(StringBuilder sb, AdapterView av, int depth)
        {
            var items = av.LayOutItems();
            foreach (var (key, view, error) in items.Take(MaxListItems))
            {
                var d = depth + key.Count(c => c == '.');
                var open = av is ExpandableListView elv && !key.Contains('.') && elv.IsGroupExpanded(int.Parse(key));
                sb.Append(' ', d * 2).AppendLine($"[{key}]{(open ? " (open)" : "")}");
                if (view != null) Render(sb, view, d + 1);
                else sb.Append(' ', d * 2 + 2).AppendLine("! " + error);
            }
            if (items.Count > MaxListItems) sb.Append(' ', depth * 2).AppendLine($"... {items.Count - MaxListItems} more");
        }

        static string Describe(View v)
        {
            var id = IdName(v);
            var parts = new List<string>();
            var interesting = id != null;
            switch (v)
            {
                case EditText et:
                    var hidden = et.TransformationMethod is Text.Method.PasswordTransformationMethod || (et.InputType & Text.InputTypes.TextVariationPassword) == Text.InputTypes.TextVariationPassword;
                    var text = hidden ? new string('•', et.Text.Length) : et.Text;
                    parts.Add($"\"{Clean(text)}\"");
                    if (string.IsNullOrEmpty(et.Text) && !string.IsNullOrEmpty(et.Hint)) parts.Add($"hint: \"{Clean(et.Hint)}\"");
                    if (et.IsFocused) parts.Add("(focused)");
                    interesting = true;
                    break;
                case CompoundButton cb:
                    parts.Add(cb.Checked ? "[x]" : "[ ]");
                    if (!string.IsNullOrEmpty(cb.Text)) parts.Add($"\"{Clean(cb.Text)}\"");
                    interesting = true;
                    break;
                case Google.Android.Material.Tabs.TabLayout.TabView:
                    return null;
                case TextView tv:
                    if (!string.IsNullOrEmpty(tv.Text)) { parts.Add($"\"{Clean(tv.Text)}\""); interesting = true; }
                    else if (!string.IsNullOrEmpty(tv.Hint)) { parts.Add($"hint: \"{Clean(tv.Hint)}\""); interesting = true; }
                    if (tv is Google.Android.Material.Button.MaterialButton { Checkable: true } mb) parts.Add(mb.Checked ? "[x]" : "[ ]");
                    if (v.HasClickHandlers || v is Button) interesting = true;
                    break;
                case ImageView iv:
                    if (iv.Drawable is FFImageLoading.Cross.MvxCachedImageView.LoadedImage li) parts.Add("image: " + li.Path);
                    else if (iv.Drawable is ResourceDrawable rd) parts.Add("@drawable/" + rd.Name);
                    else if (iv.Drawable is BitmapDrawable) parts.Add("(picture)");
                    if (v.HasClickHandlers || v is ImageButton) interesting = true;
                    break;
                case ProgressBar pb:
                    parts.Add(pb.Indeterminate ? "(busy)" : $"{pb.Progress}/{pb.Max}");
                    if (pb is RatingBar rb) parts.Add($"rating {rb.Rating}");
                    break;
                case Webkit.WebView web:
                    parts.Add(web.Html != null ? $"page: \"{Clean(Text.Html.FromHtml(web.Html).ToString(), 300)}\"" : $"url: {web.Url}");
                    interesting = true;
                    break;
                case AndroidX.RecyclerView.Widget.RecyclerView rv:
                    parts.Add($"({rv.GetAdapter()?.ItemCount ?? 0} items)");
                    interesting = true;
                    break;
                case AbsSpinner spinner:
                    var sel = spinner.SelectedItemPosition;
                    string selText = null;
                    if (sel >= 0 && spinner.RawAdapter != null)
                    {
                        try { selText = FlatText(spinner.RawAdapter.GetView(sel, null, spinner)); } catch { }
                    }
                    parts.Add(sel >= 0 ? $"[{sel}] \"{Clean(selText)}\" of {spinner.Count}" : $"(nothing selected of {spinner.Count})");
                    interesting = true;
                    break;
                case AdapterView av:
                    parts.Add($"({av.Count} items)");
                    interesting = true;
                    break;
                case AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout srl:
                    if (srl.Refreshing) parts.Add("(refreshing)");
                    break;
                case Google.Android.Material.Tabs.TabLayout:
                    interesting = true;
                    break;
                default:
                    if (v.HasClickHandlers) interesting = true;
                    break;
            }
            if (!interesting) return null;
            if (!v.Enabled) parts.Add("(disabled)");
            if (v.Selected && v is not Google.Android.Material.Tabs.TabLayout.TabView) parts.Add("(selected)");
            var type = v.GetType().Name;
            var tick = type.IndexOf('`');
            if (tick > 0) type = type[..tick];
            return type + (id != null ? " #" + id : "") + (parts.Count > 0 ? " " + string.Join(" ", parts) : "");
        }

        static string FlatText(View v) => string.Join(" ", Visible(v).OfType<TextView>().Select(t => t.Text).Where(t => !string.IsNullOrEmpty(t)));

        static string Clean(string s, int max = 200)
        {
            if (s == null) return "";
            s = s.Replace("\r", "").Replace("\n", " / ").Replace("\"", "'");
            return s.Length > max ? s[..max] + "…" : s;
        }
    }
}
