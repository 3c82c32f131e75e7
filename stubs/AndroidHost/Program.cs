// Stand-in for the phone's launcher and its user: launches the app's launcher activity (with
// "FILE.csv" or "content://FILE.csv", opens that file with the app), then runs each line of
// standard input as one thing the user does, on the app's main thread, letting the app settle
// before the next. Verbs: tap COMMAND [ID], type PROPERTY TEXT, menu NAME, tab TITLE, ok, cancel,
// camera TEXT, back, screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using AlertDialog = Android.Support.V7.App.AlertDialog;

static class Program
{
    static int Main(string[] args)
    {
        var app = typeof(Braretix.XpressCompanion.Droid.Setup).Assembly;
        Application.Start(app);
        var intent = new Intent(Application.Context, app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        if (args.Length > 0)
        {
            intent.Action = Intent.ActionView;
            intent.Data = Android.Net.Uri.Parse(args[0].StartsWith("content://") ? args[0] : new System.Uri(Path.GetFullPath(args[0])).AbsoluteUri);
        }
        Application.Context.StartActivity(intent);
        Settle();
        for (string line; (line = Console.ReadLine()) != null; )
        {
            if (line.Trim().Length == 0)
                continue;
            Looper.MainLooper.Send(() =>
            {
                try { Do(line.Trim().Split(new[] { ' ' }, 2)); }
                catch (Exception ex) { Console.WriteLine("host: " + ex.Message); }
            });
            Settle();
        }
        return 0;
    }

    /// <summary>Waits until the main thread has been idle for a moment.</summary>
    static void Settle()
    {
        var deadline = DateTime.UtcNow.AddSeconds(30);
        while (!Looper.MainLooper.IsIdle(TimeSpan.FromMilliseconds(500)) && DateTime.UtcNow < deadline)
            Thread.Sleep(20);
    }

    static void Do(string[] words)
    {
        var activity = ActivityThread.Top;
        var rest = words.Length > 1 ? words[1] : null;
        var dialog = Dialog.Shown.LastOrDefault() as AlertDialog;
        switch (words[0])
        {
            case "tap":
                var parts = rest.Split(' ');
                Bound(activity, parts[0], parts.Length > 1 ? "ItemClick" : "Click", b => parts.Length == 1 ? Click(b.Target) : Click(b.Target, parts[1]));
                break;
            case "type":
                var field = rest.Split(new[] { ' ' }, 2);
                Bound(activity, field[0], "Text", b => b.Target is EditText text && Type(text, field.Length > 1 ? field[1] : string.Empty));
                break;
            case "menu": Menu(activity, rest); break;
            case "tab": Tab(activity, rest); break;
            case "ok":
            case "cancel":
                if (dialog == null)
                    Console.WriteLine("host: no dialog is shown");
                else
                    dialog.Press(words[0] == "ok" ? DialogButtonType.Positive : DialogButtonType.Negative);
                break;
            case "camera": Android.Hardware.Camera.HoldUp(rest); break;
            case "back": activity.OnBackPressed(); break;
            case "screen": Screen(activity); break;
            default: Console.WriteLine("host: unknown verb " + words[0]); break;
        }
    }

    static bool Click(object view)
    {
        ((View)view).PerformClick();
        return true;
    }

    static bool Click(object list, string id)
    {
        var item = ((MvxRecyclerViewBase)list).Items.FirstOrDefault(i => Value(i, "Id")?.ToString() == id);
        if (item == null)
            return false;
        ((MvxRecyclerViewBase)list).PerformItemClick(item);
        return true;
    }

    static bool Type(EditText field, string text)
    {
        field.Text = text;
        return true;
    }

    /// <summary>Acts on the first control on screen bound to that path, in the order the user sees them.</summary>
    static void Bound(Activity activity, string path, string targetProperty, Func<MvvmCross.Binding.Droid.Widget.MvxViewBinding, bool> act)
    {
        foreach (var owner in Owners(activity))
            foreach (var binding in owner.BindingContext.Bindings.Where(b => b.SourcePath == path && b.TargetProperty == targetProperty).ToList())
                if (act(binding))
                    return;
        Console.WriteLine("host: nothing on screen is bound to " + path);
    }

    /// <summary>The dialog on top, the selected pager pages, the other fragments from the front, then the activity.</summary>
    static IEnumerable<IMvxBindingContextOwner> Owners(Activity activity)
    {
        var fragments = Fragments(activity).ToList();
        var dialogFragment = fragments.OfType<DialogFragment>().FirstOrDefault(f => f.Dialog != null && f.Dialog == Dialog.Shown.LastOrDefault());
        var pages = fragments.Where(f => f.View?.Parent is ViewPager).ToList();
        var selected = pages.Where(f => f.View.Parent is ViewPager pager && pager.Children.ElementAtOrDefault(pager.CurrentItem) == f.View);
        var owners = new List<object> { dialogFragment };
        owners.AddRange(selected);
        owners.AddRange(fragments.Except(pages).Where(f => !(f is DialogFragment)).Reverse());
        owners.Add(activity);
        return owners.OfType<IMvxBindingContextOwner>();
    }

    static IEnumerable<Fragment> Fragments(Activity activity)
        => activity is FragmentActivity host ? Fragments(host.SupportFragmentManager) : Enumerable.Empty<Fragment>();

    static IEnumerable<Fragment> Fragments(Android.Support.V4.App.FragmentManager manager)
        => manager.Fragments.Where(f => f.IsResumed).SelectMany(f => new[] { f }.Concat(Fragments(f.ChildFragmentManager)));

    /// <summary>Chooses an options-menu item, else a drawer item, by Resource.Id name or title.</summary>
    static void Menu(Activity activity, string name)
    {
        var options = new Android.Views.Menu();
        activity.OnCreateOptionsMenu(options);
        var fragments = Fragments(activity).ToList();
        foreach (var fragment in fragments.Where(f => f.HasOptionsMenu))
            fragment.OnCreateOptionsMenu(options, activity.MenuInflater);
        var item = Find(options, name);
        if (item != null)
        {
            if (!activity.OnOptionsItemSelected(item))
                fragments.Any(f => f.HasOptionsMenu && f.OnOptionsItemSelected(item));
            return;
        }
        foreach (var drawer in Views(activity).OfType<NavigationView>())
        {
            item = Find(drawer.Menu, name);
            if (item != null)
            {
                drawer.Listener.OnNavigationItemSelected(item);
                return;
            }
        }
        Console.WriteLine("host: no menu item " + name);
    }

    static IMenuItem Find(IMenu menu, string name)
        => menu.Items.FirstOrDefault(i => i.Title == name || Application.Context.Resources.GetResourceEntryName(i.ItemId) == name);

    static void Tab(Activity activity, string title)
    {
        var pager = Views(activity).OfType<TabLayout>().Select(t => t.ViewPager).First(p => p != null);
        pager.CurrentItem = Enumerable.Range(0, pager.Adapter.Count).First(i => pager.Adapter.GetPageTitleFormatted(i).ToString() == title);
    }

    /// <summary>The views on screen: the activity's content and the dialog's view.</summary>
    static IEnumerable<View> Views(Activity activity)
    {
        var roots = new[] { activity.ContentView, (Dialog.Shown.LastOrDefault() as AlertDialog)?.View }.Where(v => v != null);
        return roots.SelectMany(Descendants);
    }

    static IEnumerable<View> Descendants(View view) => new[] { view }.Concat(view.Children.SelectMany(Descendants));

    /// <summary>A fragment's own views: lists and pager pages print as their view models.</summary>
    static IEnumerable<View> Shown(View view) => new[] { view }.Concat(view is MvxRecyclerViewBase || view is ViewPager ? new View[0] : view.Children.SelectMany(Shown));

    static void Screen(Activity activity)
    {
        Console.WriteLine($"screen: {activity.GetType().Name} \"{activity.Title}\"");
        Print(activity as IMvxBindingContextOwner, null);
        foreach (var fragment in Fragments(activity).Where(f => !(f is DialogFragment) && (!(f.View?.Parent is ViewPager pager) || pager.Children.ElementAtOrDefault(pager.CurrentItem) == f.View)))
        {
            Console.WriteLine("  fragment " + fragment.GetType().Name);
            Print(fragment as IMvxBindingContextOwner, fragment.View);
        }
        foreach (var dialog in Dialog.Shown.OfType<AlertDialog>())
        {
            Console.WriteLine("  dialog " + string.Join(" | ", new[] { dialog.Title, dialog.Message }.Concat(dialog.Buttons.Select(b => "[" + b.Text + "]")).Where(p => !string.IsNullOrEmpty(p))));
            Print(Fragments(activity).OfType<DialogFragment>().FirstOrDefault(f => f.Dialog == dialog) as IMvxBindingContextOwner, null);
        }
    }

    /// <summary>A view model's values and lists, errors, and what the views show beside them.</summary>
    static void Print(IMvxBindingContextOwner owner, View view)
    {
        var viewModel = owner?.BindingContext.DataContext;
        foreach (var property in viewModel?.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0) ?? new PropertyInfo[0])
        {
            var value = property.GetValue(viewModel);
            if (property.PropertyType == typeof(string) || property.PropertyType.IsPrimitive || property.PropertyType == typeof(Guid))
                Console.WriteLine($"    {property.Name}: {value}");
            else if (value is IEnumerable list)
                foreach (var item in list)
                    Console.WriteLine("    - " + string.Join(", ", new[] { "Id", "Hostname", "MacAddress", "HostId", "ModelName" }.Select(n => $"{n}: {Value(item, n)}")));
        }
        foreach (var error in owner?.BindingContext.Bindings.Where(b => b.TargetProperty == "Error" && b.Value != null) ?? Enumerable.Empty<MvvmCross.Binding.Droid.Widget.MvxViewBinding>())
            Console.WriteLine($"    error {error.SourcePath}: {error.Value}");
        if (view == null)
            return;
        foreach (var text in Shown(view).OfType<TextView>().Where(t => t.Id != 0 && !string.IsNullOrEmpty(t.Text)))
            Console.WriteLine($"    {Application.Context.Resources.GetResourceEntryName(text.Id)}: {text.Text}");
        foreach (var drawer in Shown(view).OfType<NavigationView>())
            Console.WriteLine("    drawer: " + string.Join(", ", drawer.Menu.Items.Select(i => i.Title + (i.IsChecked ? "*" : string.Empty))));
        foreach (var pager in Shown(view).OfType<TabLayout>().Select(t => t.ViewPager).Where(p => p?.Adapter != null))
            Console.WriteLine("    tabs: " + string.Join(", ", Enumerable.Range(0, pager.Adapter.Count).Select(i => pager.Adapter.GetPageTitleFormatted(i) + (i == pager.CurrentItem ? "*" : string.Empty))));
    }

    static object Value(object item, string name) => item.GetType().GetProperty(name)?.GetValue(item);
}
