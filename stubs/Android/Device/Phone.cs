// Stand-in for the Android platform: the phone itself. It runs the UI loop, starts activities the way the launcher
// does, and plays the user: it reads typed lines and writes the screen as text (see Screen.cs). Commands:
//   screen                         the screen (top activity, its fragments, snackbars, dialogs, menus, toasts)
//   tap <id>[#n]  long <id>[#n]    tap / long-press the (n-th) visible view with that id name (list items' views too),
//                                  or a menu item by id
//   tap "<text>"                   tap the visible text with no id of its own (e.g. an item of a menu built in code)
//   item <list> <i>[.<j>] [<id>]   tap item i (group.child of an expandable list) of a list, tabs, spinner, pager,
//                                  toggle group; with <id>: the view of that id inside the item; "item popup <i>": a menu
//   type <id> <text>  enter <id>   type into a field (or set a rating/seek bar) / press the keyboard's action key
//   back | answer <n> [value]      the back key / press button n of the open dialog (value: a date prompt's date)
//   scan <code>                    hold a code in front of the camera until a scanner reads it
//   link <url> | push <url> [k=v]  open an https link (the app's activity whose manifest filter takes it, else the
//                                  browser) / a push notification (the launcher activity with extras)
//   swipe <list> <i> left|right | pull <id> | scroll <list> <i> | home | open | wait <ms> | quit
//   gps <latitude> <longitude>     where the device's location fix puts it (none until set)
using System.Collections.Concurrent;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Device
{
    /// <summary>
    /// Drives an app on a simulated device. Run makes the calling thread the UI loop, posts the
    /// start action, and reads command lines on a background thread; it hands each line to Execute,
    /// which parses it, carries out one user action and then calls Settle. Settle pumps the loop
    /// until the loop, the HTTP counter kept by HttpStarted and HttpFinished, and the thread pool
    /// have been quiet for 400 ms by default, giving up after 20 s. Dialogs, popups, snackbars,
    /// toasts, outside intents, device requests and Acr.UserDialogs requests sit in static lists
    /// guarded by locks, filled through the Show, Hide and Open methods and read as snapshot copies
    /// for the screen. Windows decides what a command may touch: nothing while the app is in the
    /// background, an error while an Acr dialog is open, otherwise the top dialog alone, or else
    /// the snackbars and the top activity. MAUI Essentials types are found by full name through
    /// reflection; ConnectEssentials leaves them alone when they are not loaded.
    /// </summary>
    public static class Phone
    {
        static readonly List<Dialog> Dialogs = new();
        static readonly List<PopupMenu> Popups = new();
        static readonly List<Google.Android.Material.Snackbar.Snackbar> Snackbars = new();
        static readonly List<string> Toasts = new();
        static readonly List<ExternalDialog> External = new();
        static readonly List<Intent> Outside = new();
        static int _httpInFlight;
        static TextWriter _out = Console.Out;

        /// <summary>
        /// Runs the phone: the calling thread becomes the UI thread; <paramref name="start"/> runs first on it (create the
        /// Application, call OnCreate, launch the main activity), then typed lines from <paramref name="input"/> (standard
        /// input by default) are carried out one by one until "quit" or the end of the input. Returns the exit code.
        /// </summary>
        public static int Run(Action start, TextReader input = null)
        {
            Looper.PrepareMainLooper();
            Acr.UserDialogs.UserDialogs.Presenter = PresentDialog;
            ConnectEssentials();
            var looper = Looper.MainLooper;
            var lines = new BlockingCollection<string>();
            var done = false;
            looper.Post(start);
            var reader = new Thread(() =>
            {
                var r = input ?? Console.In;
                string line;
                while ((line = r.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true, Name = "device-input" };
            reader.Start();
            looper.RunUntil(() => false, 50);
            Settle();
            while (!done)
            {
                looper.RunUntil(() => lines.Count > 0 || lines.IsCompleted, -1);
                if (!lines.TryTake(out var line))
                {
                    if (lines.IsCompleted) break;
                    continue;
                }
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith('#')) continue;
                if (line is "quit" or "exit") break;
                try { Execute(line); }
                catch (Exception e) { _out.WriteLine("! " + e.Message); }
                _out.Flush();
            }
            looper.Quit();
            return 0;
        }

        /// <summary>
        /// Microsoft.Maui.Essentials (its stand-in, found by name: it is no dependency of this project): MainThread runs
        /// on this UI loop, and what the app asks of the device (browser, dialer ...) shows on the screen.
        /// </summary>
        static void ConnectEssentials()
        {
            try { Assembly.Load(new AssemblyName("Maui.Essentials")); } catch (Exception) { /* not part of this program */ }
            var types = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(SafeTypes).ToList();
            types.FirstOrDefault(t => t.FullName == "Microsoft.Maui.ApplicationModel.MainThread")
                ?.GetProperty("UiContext", BindingFlags.Public | BindingFlags.Static)?.SetValue(null, SynchronizationContext.Current);
            var requests = types.FirstOrDefault(t => t.FullName == "Microsoft.Maui.ApplicationModel.DeviceRequests");
            var made = requests?.GetEvent("Made", BindingFlags.Public | BindingFlags.Static);
            if (made?.EventHandlerType is { } handlerType)
            {
                var argType = handlerType.GetGenericArguments().FirstOrDefault() ?? typeof(EventArgs);
                var method = typeof(Phone).GetMethod(nameof(OnDeviceRequest), BindingFlags.NonPublic | BindingFlags.Static)!.MakeGenericMethod(argType);
                made.AddEventHandler(null, Delegate.CreateDelegate(handlerType, method));
            }
        }

        /// <summary>Gives the device a location fix (Microsoft.Maui.Devices.Sensors.Geolocation, found by name like MainThread).</summary>
        static void SetLocation(double latitude, double longitude)
        {
            var types = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(SafeTypes).ToList();
            var location = types.FirstOrDefault(t => t.FullName == "Microsoft.Maui.Devices.Sensors.Location") ?? throw new ArgumentException("the device has no location service");
            types.First(t => t.FullName == "Microsoft.Maui.Devices.Sensors.Geolocation").GetProperty("DeviceLocation")!
                .SetValue(null, Activator.CreateInstance(location, latitude, longitude));
        }

        static void OnDeviceRequest<T>(object sender, T request)
        {
            var t = request?.GetType();
            var kind = t?.GetProperty("Kind")?.GetValue(request) as string;
            var value = t?.GetProperty("Value")?.GetValue(request) as string;
            lock (DeviceAsks) DeviceAsks.Add(kind == null ? request?.ToString() : value == null ? kind : kind + " " + value);
        }

        static readonly List<string> DeviceAsks = new();

        internal static IReadOnlyList<string> TakeDeviceAsks()
        {
            lock (DeviceAsks)
            {
                var list = DeviceAsks.ToList();
                DeviceAsks.Clear();
                return list;
            }
        }

        /// <summary>Launches the app's main activity (the [Activity(MainLauncher = true)] class) as the launcher does.</summary>
        public static void LaunchMain() => Launch(new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher));

        /// <summary>Starts the main activity with the intent (from outside the app: new task, brought to front if running).</summary>
        public static void Launch(Intent intent)
        {
            intent.Component ??= FindMainLauncher() ?? throw new InvalidOperationException("No [Activity(MainLauncher = true)] class is loaded");
            intent.AddFlags(ActivityFlags.NewTask);
            // Android sets FLAG_ACTIVITY_BROUGHT_TO_FRONT itself when it moves an existing task
            // forward, and app code does not normally set it. This stub adds it to the caller's
            // intent whenever any activity is on top.
            if (ActivityThread.Top != null) intent.AddFlags(ActivityFlags.BroughtToFront);
            Application.Context.StartActivity(intent);
        }

        public static Type FindMainLauncher() =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(SafeTypes)
                .FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true && typeof(Activity).IsAssignableFrom(t));

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null)!; }
        }

        /// <summary>Carries out one command line and waits until the app has settled.</summary>
        public static void Execute(string line)
        {
            var parts = Split(line);
            var cmd = parts[0].ToLowerInvariant();
            var args = parts.Skip(1).ToArray();
            switch (cmd)
            {
                // A toast stays listed until a screen command clears it here, whereas Android
                // removes a toast on its own after its short or long duration.
                case "screen": Settle(); Screen.Write(_out); Toasts.Clear(); return;
                case "tap": Need(args, 1); if (!TapMenuItem(args[0])) Tap(Find(args[0]), false); break;
                case "long": Need(args, 1); Tap(Find(args[0]), true); break;
                case "item": Need(args, 2); Item(args[0], args[1], args.Length > 2 ? args[2] : null); break;
                case "type": Need(args, 1); TypeInto(Find(args[0]), string.Join(' ', args.Skip(1))); break;
                case "enter": Need(args, 1); Enter(Find(args[0])); break;
                case "back": Back(); break;
                case "answer": Need(args, 1); Answer(int.Parse(args[0]), args.Length > 1 ? string.Join(' ', args.Skip(1)) : null); break;
                case "scan": Need(args, 1); Scan(string.Join(' ', args)); break;
                case "link": Need(args, 1); Link(args[0]); break;
                case "push": Need(args, 1); Push(args); break;
                case "swipe": Need(args, 3); Swipe(args[0], int.Parse(args[1]), args[2]); break;
                case "pull": Need(args, 1); Pull(Find(args[0])); break;
                case "scroll": Need(args, 2); ScrollList(args[0], int.Parse(args[1])); break;
                case "home": ActivityThread.MoveToBack(); break;
                case "open": if (ActivityThread.Top != null) Looper.MainLooper.Post(ActivityThread.BringToFront); else LaunchMain(); break;
                case "wait": Need(args, 1); Looper.MainLooper.RunUntil(() => false, int.Parse(args[0])); break;
                case "gps": Need(args, 2); SetLocation(double.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture), double.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                default: throw new ArgumentException($"unknown command '{cmd}' (screen, tap, long, item, type, enter, back, answer, scan, link, push, swipe, pull, scroll, home, open, wait, quit)");
            }
            Settle();
        }

        static string[] Split(string line)
        {
            var parts = new List<string>();
            var i = 0;
            while (i < line.Length)
            {
                while (i < line.Length && line[i] == ' ') i++;
                if (i >= line.Length) break;
                if (line[i] == '"')
                {
                    var end = line.IndexOf('"', i + 1);
                    if (end < 0) end = line.Length;
                    parts.Add(line.Substring(i + 1, end - i - 1));
                    i = end + 1;
                }
                else
                {
                    var end = line.IndexOf(' ', i);
                    if (end < 0) end = line.Length;
                    parts.Add(line.Substring(i, end - i));
                    i = end;
                }
            }
            return parts.ToArray();
        }

        static void Need(string[] args, int n)
        {
            if (args.Length < n) throw new ArgumentException("missing argument");
        }

        /// <summary>Runs the UI loop until it has been idle (and no HTTP request is in flight) for a while.</summary>
        public static void Settle(int quietMillis = 400, int maxMillis = 20000)
        {
            var looper = Looper.MainLooper;
            var end = Environment.TickCount64 + maxMillis;
            var quietSince = Environment.TickCount64;
            var poolWorkDone = ThreadPool.CompletedWorkItemCount;
            while (Environment.TickCount64 < end)
            {
                looper.RunUntil(() => looper.IsIdle, 50);
                // Busy: the UI loop has work, a request is out, or the app's background work (thread pool) moved.
                var poolBusy = ThreadPool.PendingWorkItemCount > 0 || ThreadPool.CompletedWorkItemCount != poolWorkDone;
                poolWorkDone = ThreadPool.CompletedWorkItemCount;
                if (!looper.IsIdle || Volatile.Read(ref _httpInFlight) > 0 || poolBusy) quietSince = Environment.TickCount64;
                else if (Environment.TickCount64 - quietSince >= quietMillis) return;
                looper.RunUntil(() => !looper.IsIdle, 20);
            }
        }

        internal static void HttpStarted() => Interlocked.Increment(ref _httpInFlight);
        internal static void HttpFinished() => Interlocked.Decrement(ref _httpInFlight);

        // ---- what the app shows on top of its activities ----

        internal static void ShowDialog(Dialog d) { lock (Dialogs) { Dialogs.Remove(d); Dialogs.Add(d); } }
        internal static void HideDialog(Dialog d) { lock (Dialogs) Dialogs.Remove(d); }
        internal static void ShowPopup(PopupMenu p) { lock (Popups) { Popups.Remove(p); Popups.Add(p); } }
        internal static void HidePopup(PopupMenu p) { lock (Popups) Popups.Remove(p); }
        internal static void ShowSnackbar(Google.Android.Material.Snackbar.Snackbar s) { lock (Snackbars) { Snackbars.Remove(s); Snackbars.Add(s); } }
        internal static void HideSnackbar(Google.Android.Material.Snackbar.Snackbar s) { lock (Snackbars) Snackbars.Remove(s); }
        internal static void ShowToast(string text) { lock (Toasts) Toasts.Add(text); }
        internal static void OpenExternal(Intent intent) { lock (Outside) Outside.Add(intent); }

        internal static IReadOnlyList<Dialog> ShownDialogs { get { lock (Dialogs) return Dialogs.Where(d => d.IsShowing).ToList(); } }
        internal static IReadOnlyList<PopupMenu> ShownPopups { get { lock (Popups) return Popups.ToList(); } }
        internal static IReadOnlyList<Google.Android.Material.Snackbar.Snackbar> ShownSnackbars { get { lock (Snackbars) return Snackbars.ToList(); } }
        internal static IReadOnlyList<string> RecentToasts { get { lock (Toasts) return Toasts.ToList(); } }
        internal static IReadOnlyList<ExternalDialog> ExternalDialogs { get { lock (External) return External.ToList(); } }

        /// <summary>Intents for other apps (browser, dialer, settings) since the last screen; the screen lists them once.</summary>
        internal static IReadOnlyList<Intent> TakeOutside()
        {
            lock (Outside)
            {
                var list = Outside.ToList();
                Outside.Clear();
                return list;
            }
        }

        /// <summary>A dialog of Acr.UserDialogs: shown on the screen until answered.</summary>
        internal sealed class ExternalDialog
        {
            public Acr.UserDialogs.DialogRequest Request;
            public TaskCompletionSource<Acr.UserDialogs.DialogAnswer> Answer;
        }

        static Task<Acr.UserDialogs.DialogAnswer> PresentDialog(Acr.UserDialogs.DialogRequest request)
        {
            var d = new ExternalDialog { Request = request, Answer = new TaskCompletionSource<Acr.UserDialogs.DialogAnswer>(TaskCreationOptions.RunContinuationsAsynchronously) };
            lock (External) External.Add(d);
            request.Dismissed.Register(() => { lock (External) External.Remove(d); d.Answer.TrySetCanceled(); });
            return d.Answer.Task;
        }

        // ---- the user's actions ----

        /// <summary>The windows the user can touch: a dialog is modal (only the top one), else snackbars and the activity.</summary>
        internal static IEnumerable<View> Windows()
        {
            if (ActivityThread.InBackground) yield break;
            if (ExternalDialogs.Count > 0) throw new ArgumentException("a dialog is open: answer <n> or back");
            var dialog = ShownDialogs.LastOrDefault();
            if (dialog != null) { yield return dialog.Window.DecorView; yield break; }
            foreach (var s in ShownSnackbars) yield return s.View;
            var top = ActivityThread.Top;
            if (top != null) yield return top.Window.DecorView;
        }

        static View Find(string spec)
        {
            var nth = 0;
            var hash = spec.LastIndexOf('#');
            if (hash > 0 && int.TryParse(spec[(hash + 1)..], out var n)) { nth = n; spec = spec[..hash]; }
            var matches = new List<View>();
            foreach (var window in Windows())
            {
                matches.AddRange(Screen.Visible(window).Where(v => Screen.IdName(v) == spec || Screen.IdName(v) == null && v is TextView t && t.Text == spec));
                if (matches.Count > nth) return matches[nth];
            }
            throw new ArgumentException($"no view '{spec}'{(nth > 0 ? " #" + nth : "")} on the screen");
        }

        /// <summary>A menu item by id name: of a toolbar on the screen, else of the activity's options menu.</summary>
        static bool TapMenuItem(string spec)
        {
            if (spec.Contains('#')) return false;
            foreach (var window in Windows())
                foreach (var toolbar in Screen.Visible(window).OfType<AndroidX.AppCompat.Widget.Toolbar>())
                {
                    var item = ((Menu)toolbar.Menu).Items.FirstOrDefault(i => i.IsVisible && Screen.IdName(i.ItemId) == spec);
                    if (item == null) continue;
                    if (!item.IsEnabled) throw new ArgumentException($"menu item '{spec}' is disabled");
                    if (item.ClickListener?.OnMenuItemClick(item) != true) toolbar.ClickMenuItem(item);
                    return true;
                }
            var top = ActivityThread.Top;
            if (top == null || ShownDialogs.Count > 0) return false;
            var menu = new Menu();
            if (!top.OnCreateOptionsMenu(menu)) return false;
            var option = menu.Items.FirstOrDefault(i => i.IsVisible && Screen.IdName(i.ItemId) == spec);
            if (option == null) return false;
            if (top.OnOptionsItemSelected(option)) return true;
            if (top is AndroidX.Fragment.App.FragmentActivity fa)
                foreach (var f in fa.SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && f.IsVisible))
                    if (f.OnOptionsItemSelected(option)) return true;
            return true;
        }

        static void Tap(View view, bool longPress)
        {
            if (!view.Enabled) throw new ArgumentException($"'{Screen.IdName(view)}' is disabled");
            // a long press on a view without its own long-click handling reaches the list item or the view around it
            if (longPress) { for (var v = view; v != null; v = v.Parent as View) if (v.PerformLongClick()) return; throw new ArgumentException("nothing happens on a long press there"); }
            if (view is AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout srl) { srl.PerformRefresh(); return; }
            if (view is Webkit.WebView) throw new ArgumentException("a web page: use 'link' or back");
            var loc = new int[2];
            view.GetLocationOnScreen(loc);
            var x = loc[0] + view.Width / 2f;
            var y = loc[1] + view.Height / 2f;
            // On Android, touch events enter at the window's root view, and parent view groups may
            // intercept them on the way down. Here the down and up events go straight to the
            // target view, so no parent can intercept them.
            var consumed = view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, x, y));
            consumed |= view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, x, y));
            if (view.HasTouchHandlers && consumed && !view.HasClickHandlers && view is not CompoundButton) return;
            if (view is EditText) { view.RequestFocus(); view.PerformClick(); return; }
            if (view.PerformClick()) return;
            // a tap on a view without its own click handling reaches the list item or the clickable view around it
            for (var p = view.Parent as View; p is not null and not AdapterView; p = p.Parent as View)
            {
                if (p.Parent is AndroidX.RecyclerView.Widget.RecyclerView || p.HasClickHandlers) { p.PerformClick(); return; }
                if (p.Parent is AdapterView list && Screen.ItemPosition(list, p) is { } pos) { list.PerformItemClick(p, pos, pos); return; }
            }
            if (view is CompoundButton or ICheckable) return;
        }

        static void TypeInto(View view, string text)
        {
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            if (view is RatingBar rating) { rating.Rating = float.Parse(text, inv); return; }
            if (view is SeekBar seek) { seek.Progress = int.Parse(text, inv); return; }
            if (view is not TextView tv) throw new ArgumentException($"'{Screen.IdName(view)}' is not a text field");
            if (!tv.Enabled) throw new ArgumentException($"'{Screen.IdName(view)}' is disabled");
            tv.RequestFocus();
            tv.Text = text;
        }

        static void Enter(View view)
        {
            if (view is not TextView tv) throw new ArgumentException($"'{Screen.IdName(view)}' is not a text field");
            tv.RequestFocus();
            if (!tv.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Enter)) | true)
                tv.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Enter));
            var action = tv.ImeOptions == Views.InputMethods.ImeAction.Unspecified ? Views.InputMethods.ImeAction.Done : tv.ImeOptions;
            tv.OnEditorAction(action);
        }

        static void Back()
        {
            var popup = ShownPopups.LastOrDefault();
            if (popup != null) { popup.Dismiss(); return; }
            var ext = ExternalDialogs.LastOrDefault();
            if (ext != null)
            {
                var cancel = ext.Request.Buttons.Count - 1;
                lock (External) External.Remove(ext);
                ext.Answer.TrySetResult(new Acr.UserDialogs.DialogAnswer(ext.Request.Kind == "alert" ? 0 : cancel));
                return;
            }
            var dialog = ShownDialogs.LastOrDefault();
            if (dialog != null) { dialog.OnBackPressed(); return; }
            var focus = ActivityThread.Top?.CurrentFocus;
            if (focus is EditText et && et.OnKeyPreIme(Keycode.Back, new KeyEvent(KeyEventActions.Up, Keycode.Back))) return;
            var top = ActivityThread.Top ?? throw new ArgumentException("no app on the screen");
            if (top.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back))) return;
            top.OnBackPressed();
        }

        static void Answer(int n, string text)
        {
            var ext = ExternalDialogs.LastOrDefault();
            if (ext != null)
            {
                if (n < 1 || n > ext.Request.Buttons.Count) throw new ArgumentException($"the dialog has buttons 1..{ext.Request.Buttons.Count}");
                lock (External) External.Remove(ext);
                ext.Answer.TrySetResult(new Acr.UserDialogs.DialogAnswer(n - 1, text ?? ext.Request.Value));
                return;
            }
            var dialog = ShownDialogs.LastOrDefault() ?? throw new ArgumentException("no dialog on the screen");
            var buttons = dialog.Buttons.ToList();
            if (n < 1 || n > buttons.Count) throw new ArgumentException($"the dialog has buttons 1..{buttons.Count}");
            buttons[n - 1].action();
        }

        static void Item(string listSpec, string index, string childId)
        {
            if (listSpec == "popup")
            {
                var popup = ShownPopups.LastOrDefault() ?? throw new ArgumentException("no popup menu on the screen");
                var items = popup.VisibleItems;
                var i = int.Parse(index);
                if (i < 0 || i >= items.Count) throw new ArgumentException($"the menu has items 0..{items.Count - 1}");
                if (!items[i].IsEnabled) throw new ArgumentException($"'{items[i].Title}' is disabled");
                popup.Choose(items[i]);
                return;
            }
            var list = Find(listSpec);
            var dot = index.IndexOf('.');
            var position = int.Parse(dot < 0 ? index : index[..dot]);
            switch (list)
            {
                case AndroidX.RecyclerView.Widget.RecyclerView rv:
                {
                    var count = rv.GetAdapter()?.ItemCount ?? 0;
                    if (position < 0 || position >= count) throw new ArgumentException($"'{listSpec}' has items 0..{count - 1}");
                    if (rv.FindViewHolderForAdapterPosition(position) == null) rv.ScrollTo_(position);
                    var holder = rv.FindViewHolderForAdapterPosition(position) ?? throw new ArgumentException("item not laid out");
                    if (childId != null) Tap(FindIn(holder.ItemView, childId), false);
                    else Tap(holder.ItemView, false);
                    return;
                }
                case ExpandableListView elv:
                {
                    var adapter = elv.ExpandableListAdapter ?? throw new ArgumentException("the list has no adapter");
                    if (position < 0 || position >= adapter.GroupCount) throw new ArgumentException($"'{listSpec}' has groups 0..{adapter.GroupCount - 1}");
                    var v = LaidOutItem(elv, index) ?? throw new ArgumentException($"'{listSpec}' shows no item {index} (group {position} is closed)");
                    if (childId != null) { Tap(FindIn(v, childId), false); return; }
                    if (dot < 0) elv.PerformGroupClick(v, position);
                    else if (!elv.PerformChildClick(v, position, int.Parse(index[(dot + 1)..]))) Tap(v, false);
                    return;
                }
                case AbsSpinner spinner:
                    if (position < 0 || position >= spinner.Count) throw new ArgumentException($"'{listSpec}' has items 0..{spinner.Count - 1}");
                    spinner.SetSelection(position);
                    return;
                case AdapterView av:
                {
                    if (position < 0 || position >= av.Count) throw new ArgumentException($"'{listSpec}' has items 0..{av.Count - 1}");
                    var v = LaidOutItem(av, index) ?? throw new ArgumentException($"item {index} of '{listSpec}' could not be shown");
                    if (childId != null) { Tap(FindIn(v, childId), false); return; }
                    av.PerformItemClick(v, position, av.RawAdapter.GetItemId(position));
                    return;
                }
                case Google.Android.Material.Tabs.TabLayout tabs:
                {
                    var tab = tabs.GetTabAt(position) ?? throw new ArgumentException($"'{listSpec}' has tabs 0..{tabs.TabCount - 1}");
                    tab.Select();
                    return;
                }
                case AndroidX.ViewPager.Widget.ViewPager pager:
                    pager.CurrentItem = position;
                    return;
                case Google.Android.Material.Button.MaterialButtonToggleGroup group:
                {
                    var buttons = Screen.Visible(group).OfType<Google.Android.Material.Button.MaterialButton>().ToList();
                    if (position < 0 || position >= buttons.Count) throw new ArgumentException($"'{listSpec}' has buttons 0..{buttons.Count - 1}");
                    Tap(buttons[position], false);
                    return;
                }
                case ViewGroup group:
                {
                    var children = group.Children.Where(c => c.Visibility == ViewStates.Visible).ToList();
                    if (position < 0 || position >= children.Count) throw new ArgumentException($"'{listSpec}' has items 0..{children.Count - 1}");
                    if (childId != null) Tap(FindIn(children[position], childId), false);
                    // an item that is a frame around one radio button or check box (an item template): the tap lands on it
                    else if (children[position] is ViewGroup { HasClickHandlers: false, ChildCount: 1 } frame && frame.GetChildAt(0) is CompoundButton button) Tap(button, false);
                    else Tap(children[position], false);
                    return;
                }
                default:
                    throw new ArgumentException($"'{listSpec}' is not a list");
            }
        }

        static View LaidOutItem(AdapterView list, string key) => list.LayOutItems().FirstOrDefault(i => i.Key == key).View;

        static View FindIn(View root, string id) =>
            Screen.Visible(root).FirstOrDefault(v => Screen.IdName(v) == id) ?? throw new ArgumentException($"no view '{id}' in that item");

        static void Swipe(string listSpec, int position, string direction)
        {
            if (Find(listSpec) is not AndroidX.RecyclerView.Widget.RecyclerView rv) throw new ArgumentException($"'{listSpec}' is not a list");
            var helper = rv.TouchHelper ?? throw new ArgumentException("the list's items can't be swiped");
            if (rv.FindViewHolderForAdapterPosition(position) == null) rv.ScrollTo_(position);
            var holder = rv.FindViewHolderForAdapterPosition(position) ?? throw new ArgumentException($"no item {position}");
            var dir = direction.ToLowerInvariant() switch
            {
                "left" => AndroidX.RecyclerView.Widget.ItemTouchHelper.Left,
                "right" => AndroidX.RecyclerView.Widget.ItemTouchHelper.Right,
                _ => throw new ArgumentException("left or right")
            };
            if (!helper.Swipe(holder, dir)) throw new ArgumentException("that item can't be swiped that way");
        }

        static void Pull(View view)
        {
            for (var v = view; v != null; v = v.Parent as View)
                if (v is AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout srl) { srl.PerformRefresh(); return; }
            throw new ArgumentException("nothing to pull to refresh there");
        }

        static void ScrollList(string listSpec, int position)
        {
            switch (Find(listSpec))
            {
                case AndroidX.RecyclerView.Widget.RecyclerView rv: rv.ScrollTo_(position); break;
                case AndroidX.Core.Widget.NestedScrollView nsv: nsv.ScrollToNotify(0, position); break;
                case ScrollView sv: sv.SmoothScrollTo(0, position); break;
                default: throw new ArgumentException($"'{listSpec}' doesn't scroll");
            }
        }

        /// <summary>The camera sees the code: frames go to the bound image analysis until a scanner has read one.</summary>
        static void Scan(string code)
        {
            var provider = AndroidX.Camera.Lifecycle.ProcessCameraProvider.Current;
            var end = Environment.TickCount64 + 8000;
            var seen = false;
            var readBefore = Xamarin.Google.MLKit.Vision.BarCode.BarcodeScanning.ReadCount;
            while (Environment.TickCount64 < end)
            {
                seen |= provider.ShowFrame(code);
                Looper.MainLooper.RunUntil(() => false, 500);
                if (Xamarin.Google.MLKit.Vision.BarCode.BarcodeScanning.ReadCount > readBefore) return;
            }
            throw new ArgumentException(seen ? "the scanner didn't read the code" : "no camera is scanning on this screen");
        }

        /// <summary>A link opened on the phone goes, as Android resolves it, to the app's activity whose intent filter in
        /// AndroidManifest.xml (beside res/) takes it: action VIEW, category BROWSABLE, the link's scheme and host; else to
        /// the browser.</summary>
        static void Link(string url)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)).AddCategory(Intent.CategoryBrowsable);
            var manifest = Path.Combine(Application.ResourceDirectory, "..", "AndroidManifest.xml");
            System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";
            // Android gives an implicit VIEW intent passed to startActivity only to filters that
            // also list category DEFAULT, and a path attribute on a data element narrows what the
            // filter takes. When several activities match, Android offers a choice. This matching
            // checks only VIEW, BROWSABLE, the scheme and the host, and takes the first matching
            // activity in the manifest.
            var activity = !File.Exists(manifest) ? null : System.Xml.Linq.XDocument.Load(manifest).Descendants("activity").FirstOrDefault(a =>
                a.Elements("intent-filter").Any(filter =>
                {
                    bool Names(string element, string name) => filter.Elements(element).Any(e => (string)e.Attribute(android + "name") == name);
                    bool Takes(string part, string value) => filter.Elements("data").Select(d => (string)d.Attribute(android + part)).Where(v => v != null)
                        .DefaultIfEmpty(value).Any(v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase));
                    return Names("action", Intent.ActionView) && Names("category", Intent.CategoryBrowsable)
                        && filter.Elements("data").Any() && Takes("scheme", intent.Data.Scheme) && Takes("host", intent.Data.Host);
                }));
            if (activity == null) { OpenExternal(intent); return; }
            var name = (string)activity.Attribute(android + "name");
            intent.Component = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(SafeTypes).FirstOrDefault(t =>
                typeof(Activity).IsAssignableFrom(t) && (string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(t.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false)?.Name.Replace('/', '.'), name, StringComparison.OrdinalIgnoreCase)))
                ?? throw new ArgumentException($"the manifest names activity '{name}', which the app doesn't have");
            Launch(intent);
        }

        static void Push(string[] args)
        {
            var intent = new Intent();
            intent.PutExtra("url", args[0]);
            foreach (var kv in args.Skip(1))
            {
                var eq = kv.IndexOf('=');
                if (eq > 0) intent.PutExtra(kv[..eq], kv[(eq + 1)..]);
            }
            Launch(intent);
        }
    }
}
