// Stand-in for MvvmCross's binding (MvvmCross.Binding and its Android side): layouts inflated
// with "local:MvxBind" ("Target Path; ..."), lists with "local:MvxItemTemplate", and fluent
// binding sets; one-way from the view model to the view, two-way for an EditText's Text, and
// Click/ItemClick running commands. Only what the app's views use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Binding.Droid.Widget;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContextOwner
    {
        MvxBindingContext BindingContext { get; }
    }

    /// <summary>A data context and the bindings that follow it.</summary>
    public class MvxBindingContext
    {
        private object m_DataContext;

        public List<MvxViewBinding> Bindings { get; } = new List<MvxViewBinding>();

        public object DataContext
        {
            get { return m_DataContext; }
            set
            {
                m_DataContext = value;
                foreach (var binding in Bindings)
                    binding.SetSource(value);
            }
        }

        public void Add(MvxViewBinding binding)
        {
            Bindings.Add(binding);
            binding.SetSource(m_DataContext);
        }

        public void ClearAllBindings()
        {
            foreach (var binding in Bindings)
                binding.SetSource(null);
            Bindings.Clear();
        }
    }

    public class MvxFluentBindingDescriptionSet<TOwner, TSource> where TOwner : IMvxBindingContextOwner
    {
        private readonly TOwner m_Owner;
        private readonly List<Func<MvxViewBinding>> m_Descriptions = new List<Func<MvxViewBinding>>();

        public MvxFluentBindingDescriptionSet(TOwner owner)
        {
            m_Owner = owner;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target)
        {
            var description = new MvxFluentBindingDescription<TTarget, TSource>(target);
            m_Descriptions.Add(description.Create);
            return description;
        }

        public void Apply()
        {
            foreach (var description in m_Descriptions)
                m_Owner.BindingContext.Add(description());
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource>
    {
        private readonly TTarget m_Target;
        private string m_TargetProperty = "Text";
        private string m_SourcePath;

        public MvxFluentBindingDescription(TTarget target)
        {
            m_Target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            m_TargetProperty = MemberName(targetProperty);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            m_SourcePath = MemberName(sourceProperty);
            return this;
        }

        internal MvxViewBinding Create() => new MvxViewBinding(m_Target, m_TargetProperty, m_SourcePath);

        private static string MemberName(LambdaExpression expression)
            => ((MemberExpression)(expression.Body is UnaryExpression unary ? unary.Operand : expression.Body)).Member.Name;
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner) where TOwner : IMvxBindingContextOwner
            => new MvxFluentBindingDescriptionSet<TOwner, TSource>(owner);
    }
}

namespace MvvmCross.Binding.Droid.BindingContext
{
    using MvvmCross.Binding.BindingContext;

    public interface IMvxAndroidBindingContextOwner : IMvxBindingContextOwner
    {
        Context BindingContextContext { get; }
    }

    public static class MvxAndroidBindingContextOwnerExtensions
    {
        /// <summary>Inflates a layout whose MvxBind attributes bind to the owner's data context.</summary>
        public static View BindingInflate(this IMvxAndroidBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => new MvxLayoutInflater(owner.BindingContextContext, owner.BindingContext).Inflate(resourceId, viewGroup);
    }
}

namespace MvvmCross.Binding.Droid.Views
{
    using MvvmCross.Binding.BindingContext;

    /// <summary>Inflates views and binds those that carry MvxBind to a binding context.</summary>
    public class MvxLayoutInflater : LayoutInflater.IFactory
    {
        private readonly LayoutInflater m_Inflater;
        private readonly MvxBindingContext m_BindingContext;

        public MvxLayoutInflater(Context context, MvxBindingContext bindingContext)
        {
            m_Inflater = new LayoutInflater(context) { Factory = this };
            m_BindingContext = bindingContext;
        }

        public View Inflate(int resourceId, ViewGroup viewGroup) => m_Inflater.Inflate(resourceId, viewGroup);

        public View OnCreateView(string name, Context context, IAttributeSet attrs)
        {
            var view = m_Inflater.CreateView(name, null, attrs);
            var template = attrs.GetAttributeValue(null, "MvxItemTemplate");
            if (template != null && view is MvxRecyclerViewBase list)
                list.ItemTemplateId = context.Resources.GetIdentifier(template.Split('/')[1], "layout", null);
            foreach (var description in (attrs.GetAttributeValue(null, "MvxBind") ?? string.Empty).Split(';').Select(d => d.Trim()).Where(d => d.Length > 0))
            {
                var parts = description.Split(new[] { ' ' }, 2);
                // Only the first word and the rest of each clause are read here, so the options
                // MvvmCross allows after the path, such as a comma and Converter=, stay part of
                // the path and make it read nothing.
                m_BindingContext.Add(new MvxViewBinding(view, parts[0], parts[1].Trim()));
            }
            return view;
        }
    }

    /// <summary>A list of items, each shown through the item template bound to that item.</summary>
    public abstract class MvxRecyclerViewBase : ViewGroup
    {
        private IEnumerable m_ItemsSource;

        protected MvxRecyclerViewBase(Context context) : base(context) { }

        public int ItemTemplateId { get; set; }
        public ICommand ItemClick { get; set; }
        public IEnumerable<object> Items => m_ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>();

        public IEnumerable ItemsSource
        {
            get { return m_ItemsSource; }
            set
            {
                if (m_ItemsSource is INotifyCollectionChanged old)
                    old.CollectionChanged -= OnItemsChanged;
                m_ItemsSource = value;
                if (value is INotifyCollectionChanged observable)
                    observable.CollectionChanged += OnItemsChanged;
                OnItemsChanged(this, null);
            }
        }

        /// <summary>
        /// Every change, and every new ItemsSource, removes and re-inflates all item views, unlike
        /// MvvmCross's RecyclerView adapter, which keeps and recycles item views and updates only
        /// the items that changed.
        /// </summary>
        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RemoveAllViews();
            foreach (var item in Items)
            {
                var itemContext = new MvxBindingContext { DataContext = item };
                AddView(ItemTemplateId != 0 ? new MvxLayoutInflater(Context, itemContext).Inflate(ItemTemplateId, null) : new View(Context));
            }
        }

        /// <summary>Taps an item, as the user does.</summary>
        public void PerformItemClick(object item) => ItemClick?.Execute(item);
    }
}

namespace MvvmCross.Binding.Droid.Widget
{
    /// <summary>
    /// One binding of a view's property to a path of the data context: "Name", "A.B" or
    /// "Errors['Name']". Commands are bound to Click and ItemClick.
    /// </summary>
    public class MvxViewBinding
    {
        private static readonly Regex m_Indexer = new Regex(@"^(?<name>\w+)\[['""]?(?<key>[^'""\]]+)['""]?\]$");

        private readonly List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>> m_Subscriptions = new List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>>();
        private object m_Source;

        public MvxViewBinding(object target, string targetProperty, string sourcePath)
        {
            Target = target;
            TargetProperty = targetProperty;
            SourcePath = sourcePath;
            if (targetProperty == "Click" && target is View view)
                view.Click += (s, e) => (Value as ICommand)?.Execute(null);
            if (targetProperty == "Text" && target is EditText editText)
                editText.TextChanged += (s, e) => WriteBack(editText.Text);
        }

        public object Target { get; private set; }
        public string TargetProperty { get; private set; }
        public string SourcePath { get; private set; }

        /// <summary>The value the path gives on the current data context.</summary>
        public object Value => SourcePath.Split('.').Aggregate(m_Source, (value, part) => value == null ? null : Read(value, part));

        public void SetSource(object source)
        {
            foreach (var subscription in m_Subscriptions)
                subscription.Key.PropertyChanged -= subscription.Value;
            m_Subscriptions.Clear();
            m_Source = source;
            if (source == null)
                return;
            object value = source;
            foreach (var part in SourcePath.Split('.'))
            {
                if (value is INotifyPropertyChanged observable)
                {
                    // Any PropertyChanged on an object along the path, whatever property it names,
                    // drops and remakes all subscriptions and pushes the value again; MvvmCross
                    // reacts only to the property the path uses.
                    PropertyChangedEventHandler handler = (s, e) => SetSource(m_Source);
                    observable.PropertyChanged += handler;
                    m_Subscriptions.Add(new KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>(observable, handler));
                }
                var indexer = m_Indexer.Match(part);
                if (indexer.Success && Read(value, indexer.Groups["name"].Value) is INotifyPropertyChanged dictionary)
                {
                    PropertyChangedEventHandler handler = (s, e) => SetSource(m_Source);
                    dictionary.PropertyChanged += handler;
                    m_Subscriptions.Add(new KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>(dictionary, handler));
                }
                value = value == null ? null : Read(value, part);
            }
            UpdateTarget();
        }

        private void UpdateTarget()
        {
            var value = Value;
            switch (TargetProperty)
            {
                case "Click":
                    return;
                case "ItemClick":
                    ((MvxRecyclerViewBase)Target).ItemClick = value as ICommand;
                    return;
                case "ItemsSource":
                    ((MvxRecyclerViewBase)Target).ItemsSource = value as IEnumerable;
                    return;
            }
            // A target property that does not exist gives null here, so the next line throws,
            // where MvvmCross logs a warning and leaves that binding out.
            var property = Target.GetType().GetProperty(TargetProperty);
            property.SetValue(Target, property.PropertyType == typeof(string) ? value?.ToString() : value);
        }

        private void WriteBack(string text)
        {
            // Writing back happens only for a single-name path on the data context itself; a path
            // with a dot or an indexer is never written back in this stub, although MvvmCross
            // writes through such paths.
            var owner = SourcePath.Contains('.') ? null : m_Source;
            var property = owner?.GetType().GetProperty(SourcePath);
            if (property != null && property.CanWrite && !Equals(property.GetValue(owner), text))
                property.SetValue(owner, text);
        }

        private static object Read(object value, string part)
        {
            var indexer = m_Indexer.Match(part);
            if (!indexer.Success)
                return value.GetType().GetProperty(part)?.GetValue(value);
            var collection = Read(value, indexer.Groups["name"].Value);
            return collection?.GetType().GetProperty("Item")?.GetValue(collection, new object[] { indexer.Groups["key"].Value });
        }
    }
}
