// The launcher (the device's part of the host): starts the app's MainLauncher activity on the stand-in
// host, prints the screen as text and carries out typed commands — tap, type, check, item, child,
// back, wait, location, network, marker, swipe, screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using OsmSharp.Android.UI;

namespace Device
{
    public class Phone
    {
        // How long a command may keep the app busy before the screen is printed anyway.
        public const int CommandTimeoutMs = 20000;

        private readonly Dictionary<AdapterView, List<View>> _itemViews = new Dictionary<AdapterView, List<View>>();
        private readonly Dictionary<int, string> _notifications = new Dictionary<int, string>();

        // Points the app's data folder (HOME, and so SpecialFolder.MyDocuments) at dataDirectory,
        // loads the app and starts its MainLauncher activity.
        public static Phone Start(string dataDirectory)
        {
            Directory.CreateDirectory(Path.Combine(dataDirectory, "Documents"));
            Environment.SetEnvironmentVariable("HOME", Path.GetFullPath(dataDirectory));
            var app = Assembly.Load("AthensGuide.Droid");
            Host.Start(app, Path.Combine(AppContext.BaseDirectory, "Resources"));
            var phone = new Phone();
            Host.Launch();
            Host.Settle(CommandTimeoutMs);
            return phone;
        }

        // Carries out one command line and returns the screen that follows it.
        public string Run(string line)
        {
            var parts = (line ?? string.Empty).Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return Screen();
            var verb = parts[0];
            var rest = parts.Length > 1 ? parts[1] : string.Empty;
            var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string error = null;
            try
            {
                switch (verb)
                {
                    case "screen":
                        break;
                    case "wait":
                        // The app runs for the time given, starting and finishing activities as it asks.
                        Host.Settle(int.Parse(args[0], CultureInfo.InvariantCulture), int.MaxValue);
                        break;
                    case "back":
                        Host.Back();
                        break;
                    case "tap":
                        error = Tap(rest);
                        break;
                    case "type":
                        error = Type(args[0], rest.Substring(args[0].Length).TrimStart());
                        break;
                    case "check":
                        error = Check(args[0]);
                        break;
                    case "item":
                        error = Item(args[0], int.Parse(args[1], CultureInfo.InvariantCulture));
                        break;
                    case "child":
                        error = Child(args[0], int.Parse(args[1], CultureInfo.InvariantCulture), int.Parse(args[2], CultureInfo.InvariantCulture));
                        break;
                    case "location":
                        // "location off|on" switches the device's providers; otherwise the device moves.
                        if (args[0] == "off" || args[0] == "on")
                            Host.Post(() =>
                            {
                                LocationManager.SetProviderEnabled(LocationManager.GpsProvider, args[0] == "on");
                                LocationManager.SetProviderEnabled(LocationManager.NetworkProvider, args[0] == "on");
                            });
                        else
                            Host.Post(() => LocationManager.SetDeviceLocation(double.Parse(args[0], CultureInfo.InvariantCulture), double.Parse(args[1], CultureInfo.InvariantCulture)));
                        break;
                    case "network":
                        ConnectivityManager.DeviceOnline = args[0] == "on";
                        break;
                    case "marker":
                        error = Marker(int.Parse(args[0], CultureInfo.InvariantCulture));
                        break;
                    case "swipe":
                        error = Swipe(args[0]);
                        break;
                    default:
                        error = "unknown command: " + verb;
                        break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                error = "usage: " + verb + " " + rest;
            }
            if (error == null)
                Host.Settle(CommandTimeoutMs);
            var screen = Screen();
            return error == null ? screen : "error: " + error + "\n" + screen;
        }

        // The current activity's visible views, then dialogs, toasts, notifications and what left the app.
        public string Screen()
        {
            var text = new StringBuilder();
            var activity = Host.Current;
            text.AppendLine("== " + (activity == null ? "(no activity)" : activity.GetType().Name));
            _itemViews.Clear();
            if (activity?.ContentView != null)
                Print(activity.ContentView, 1, text);
            foreach (var dialog in Dialog.Shown)
                PrintDialog(dialog, text);
            foreach (var toast in Toast.TakeShown())
                text.AppendLine("toast: " + toast);
            foreach (var posted in NotificationManager.Posted)
            {
                string shown;
                var line = posted.Value.ContentTitle + " - " + posted.Value.ContentText
                    + (posted.Value.ProgressMax > 0 ? " (" + posted.Value.Progress + "/" + posted.Value.ProgressMax + ")" : string.Empty);
                if (!_notifications.TryGetValue(posted.Key, out shown) || shown != line)
                    text.AppendLine("notification " + posted.Key + ": " + line);
                _notifications[posted.Key] = line;
            }
            foreach (var line in Host.TakeEvents())
                text.AppendLine(line);
            return text.ToString();
        }

        private void Print(View view, int depth, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            var name = IdName(view);
            var textView = view as TextView;
            var compound = view as CompoundButton;
            bool printed = name != null || (textView != null && textView.Text.Length > 0) || view is AdapterView || view is MapView;
            if (printed)
            {
                var line = new StringBuilder(new string(' ', depth * 2));
                line.Append(name ?? "-").Append(' ').Append(view.GetType().Name);
                if (textView != null)
                    line.Append(textView.Text.Length > 0 ? " \"" + textView.Text + "\"" : string.IsNullOrEmpty(textView.Hint) ? string.Empty : " (" + textView.Hint + ")");
                var shownLines = textView?.Layout;
                if (shownLines != null && shownLines.LineCount > 0 && shownLines.GetEllipsisCount(shownLines.LineCount - 1) > 0)
                    line.Append(" (cut after " + shownLines.LineCount + " lines)");
                if (compound != null)
                    line.Append(compound.Checked ? " [x]" : " [ ]");
                if (textView != null && !string.IsNullOrEmpty(textView.Error))
                    line.Append(" ! " + textView.Error);
                if (!view.Enabled)
                    line.Append(" (disabled)");
                text.AppendLine(line.ToString());
                depth++;
            }
            var adapterView = view as AdapterView;
            if (adapterView != null)
            {
                PrintItems(adapterView, depth, text);
                return;
            }
            var map = view as MapView;
            if (map != null)
            {
                if (map.MapCenter != null)
                    text.AppendLine(new string(' ', depth * 2) + "centre " + map.MapCenter.Latitude.ToString("0.0000", CultureInfo.InvariantCulture)
                        + "," + map.MapCenter.Longitude.ToString("0.0000", CultureInfo.InvariantCulture) + " zoom " + map.MapZoom.ToString("0.#", CultureInfo.InvariantCulture));
                for (int i = 0; i < map.Markers.Count; i++)
                    text.AppendLine(new string(' ', depth * 2) + "marker " + i + " " + map.Markers[i].Location.Latitude.ToString("0.0000", CultureInfo.InvariantCulture)
                        + "," + map.Markers[i].Location.Longitude.ToString("0.0000", CultureInfo.InvariantCulture));
            }
            var group = view as ViewGroup;
            if (group == null)
                return;
            for (int i = 0; i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i);
                if (group is DrawerLayout && !((DrawerLayout)group).IsChildShown(child))
                    continue;
                if (group is ViewPager && !((ViewPager)group).IsCurrentPageView(child))
                    continue;
                Print(child, depth, text);
            }
        }

        // A list-like view shows its items as its adapter makes them.
        private void PrintItems(AdapterView list, int depth, StringBuilder text)
        {
            var expandable = list as ExpandableListView;
            if (expandable != null && expandable.ExpandableListAdapter != null)
            {
                var adapter = expandable.ExpandableListAdapter;
                for (int g = 0; g < adapter.GroupCount; g++)
                {
                    bool expanded = expandable.IsGroupExpanded(g);
                    text.AppendLine(new string(' ', depth * 2) + "[" + g + "]" + (expanded ? " (open)" : string.Empty));
                    Print(adapter.GetGroupView(g, expanded, null, expandable), depth + 1, text);
                    if (!expanded)
                        continue;
                    for (int c = 0; c < adapter.GetChildrenCount(g); c++)
                    {
                        text.AppendLine(new string(' ', (depth + 1) * 2) + "[" + g + "." + c + "]");
                        Print(adapter.GetChildView(g, c, c == adapter.GetChildrenCount(g) - 1, null, expandable), depth + 2, text);
                    }
                }
                return;
            }
            var items = new List<View>();
            var raw = list.RawAdapter;
            _itemViews[list] = items;
            try
            {
                // The list asks its adapter for the item views as it is laid out; what the app's
                // adapter throws there is a crash of the app.
                for (int i = 0; raw != null && i < raw.Count; i++)
                {
                    var item = raw.GetView(i, null, list);
                    items.Add(item);
                    text.AppendLine(new string(' ', depth * 2) + "[" + i + "]" + (list is Spinner && ((Spinner)list).SelectedItemPosition == i ? " (selected)" : string.Empty));
                    if (item != null)
                        Print(item, depth + 1, text);
                }
            }
            catch (Exception e)
            {
                Host.Report(e);
            }
        }

        private void PrintDialog(Dialog dialog, StringBuilder text)
        {
            var alert = dialog as AlertDialog;
            text.AppendLine("dialog: " + (dialog.Title ?? string.Empty) + (alert != null && alert.Message != null ? " - " + alert.Message : string.Empty)
                + (dialog is ProgressDialog ? " (working)" : string.Empty));
            if (alert != null)
            {
                for (int i = 0; alert.Items != null && i < alert.Items.Count; i++)
                    text.AppendLine("  [" + i + "] " + alert.Items[i] + (alert.CheckedItems.Count > i && alert.CheckedItems[i] ? " [x]" : " [ ]"));
                foreach (var button in alert.Buttons)
                    text.AppendLine("  button: " + button.Text);
            }
            if (dialog.ContentView != null)
                Print(dialog.ContentView, 1, text);
        }

        private static string IdName(View view)
        {
            if (view.Id <= 0 || ResourceTable.Current == null)
                return null;
            string kind;
            var name = ResourceTable.Current.GetName(view.Id, out kind);
            return kind == "id" ? name : null;
        }

        // "ID" (a view of the top dialog or of the screen), "ID/N/ID2" (a view inside item N of the
        // list ID), or the text of a button of the top dialog.
        private View Find(string path)
        {
            var steps = path.Split('/');
            View view;
            if (steps.Length == 3)
            {
                var parent = Find(steps[0]);
                var list = parent as AdapterView;
                var container = parent as ViewGroup;
                int index = int.Parse(steps[1]);
                List<View> items;
                if (list == null)
                    return container == null || index >= container.ChildCount ? null : FindByName(container.GetChildAt(index), steps[2]);
                if (!_itemViews.TryGetValue(list, out items) || index >= items.Count)
                    return null;
                view = FindByName(items[index], steps[2]);
                return view;
            }
            var top = Dialog.Shown.LastOrDefault();
            if (top?.ContentView != null && (view = FindByName(top.ContentView, path)) != null)
                return view;
            var content = Host.Current?.ContentView;
            return content == null ? null : FindByName(content, path);
        }

        private static View FindByName(View root, string name)
        {
            var id = ResourceTable.Current.GetId("id", name);
            return id == 0 ? null : FindShown(root, id);
        }

        // The first view on show with the id, in tree order.
        private static View FindShown(View view, int id)
        {
            if (view.Visibility != ViewStates.Visible)
                return null;
            if (view.Id == id)
                return view;
            var group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i);
                if (group is DrawerLayout && !((DrawerLayout)group).IsChildShown(child))
                    continue;
                if (group is ViewPager && !((ViewPager)group).IsCurrentPageView(child))
                    continue;
                var found = FindShown(child, id);
                if (found != null)
                    return found;
            }
            return null;
        }

        private string Tap(string target)
        {
            var alert = Dialog.Shown.LastOrDefault() as AlertDialog;
            var button = alert?.Buttons.FirstOrDefault(b => b.Text == target);
            if (button != null)
            {
                Host.Post(() => alert.PressButton(button.Which));
                return null;
            }
            var view = Find(target);
            if (view == null)
                return "no view " + target + " on the screen";
            Host.Post(() =>
            {
                if (view.HasOnClickListeners || view is CompoundButton)
                {
                    view.PerformClick();
                    return;
                }
                // A view that listens for touches only gets a press and a release.
                view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 0, 0, 0));
                view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, 0, 0, 0));
            });
            return null;
        }

        // Types the text into the field and presses Enter.
        private string Type(string target, string value)
        {
            var field = Find(target) as TextView;
            if (field == null)
                return "no text field " + target + " on the screen";
            Host.Post(() =>
            {
                field.Text = value;
                field.RaiseEditorAction(ImeAction.ImeNull, new KeyEvent(KeyEventActions.Down, Keycode.Enter));
            });
            return null;
        }

        private string Check(string target)
        {
            var box = Find(target) as CompoundButton;
            if (box == null)
                return "no check box " + target + " on the screen";
            Host.Post(() => box.PerformClick());
            return null;
        }

        // Item N of a list, grid, spinner, pager or recycler view, or of the top dialog ("dialog").
        private string Item(string target, int position)
        {
            var alert = Dialog.Shown.LastOrDefault() as AlertDialog;
            if (target == "dialog" && alert != null)
            {
                Host.Post(() => alert.ToggleItem(position));
                return null;
            }
            var view = Find(target);
            var expandable = view as ExpandableListView;
            if (expandable != null)
            {
                Host.Post(() =>
                {
                    if (expandable.IsGroupExpanded(position))
                        expandable.CollapseGroup(position);
                    else
                        expandable.ExpandGroup(position);
                });
                return null;
            }
            var spinner = view as Spinner;
            if (spinner != null)
            {
                Host.Post(() => spinner.SetSelection(position));
                return null;
            }
            var list = view as AdapterView;
            List<View> items;
            if (list != null && _itemViews.TryGetValue(list, out items) && position < items.Count)
            {
                Host.Post(() => list.PerformItemClick(items[position], position, list.RawAdapter.GetItemId(position)));
                return null;
            }
            var pager = view as ViewPager;
            if (pager != null)
            {
                Host.Post(() => pager.CurrentItem = position);
                return null;
            }
            var group = view as ViewGroup;
            if (group != null && position < group.ChildCount)
            {
                Host.Post(() => group.GetChildAt(position).PerformClick());
                return null;
            }
            return "no item " + position + " of " + target + " on the screen";
        }

        private string Child(string target, int groupPosition, int childPosition)
        {
            var list = Find(target) as ExpandableListView;
            if (list == null || list.ExpandableListAdapter == null)
                return "no expandable list " + target + " on the screen";
            Host.Post(() =>
            {
                list.ExpandGroup(groupPosition);
                list.ExpandableListAdapter.GetChildView(groupPosition, childPosition, false, null, list).PerformClick();
            });
            return null;
        }

        // Taps marker N of the map on the screen: the map listens for a press and a release.
        private string Marker(int index)
        {
            var map = FindMap(Host.Current?.ContentView);
            if (map == null || index >= map.Markers.Count)
                return "no marker " + index + " on the screen";
            var marker = map.Markers[index].View;
            Host.Post(() =>
            {
                long now = SystemClock.UptimeMillis();
                marker.DispatchTouchEvent(MotionEvent.Obtain(now, now, MotionEventActions.Down, 0, 0, 0));
                marker.DispatchTouchEvent(MotionEvent.Obtain(now, now + 50, MotionEventActions.Up, 0, 0, 0));
            });
            return null;
        }

        // A fling across the middle of the screen, below its header photo: "left" moves the finger
        // from right to left.
        private string Swipe(string direction)
        {
            var activity = Host.Current;
            if (activity == null || (direction != "left" && direction != "right"))
                return "usage: swipe left|right";
            float from = direction == "left" ? 800 : 200, to = direction == "left" ? 200 : 800;
            Host.Post(() =>
            {
                activity.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, from, 1500, 0));
                activity.DispatchTouchEvent(MotionEvent.Obtain(0, 100, MotionEventActions.Up, to, 1500, 0));
            });
            return null;
        }

        private static MapView FindMap(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                return null;
            if (view is MapView)
                return (MapView)view;
            var group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                var found = FindMap(group.GetChildAt(i));
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
