// Stand-in for MvvmCross's Android views: activities, fragments, dialog fragments and the pager
// adapter, each holding its view model as its binding context's data context; and the
// FullFragging and RecyclerView names the app imports. Only what the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Shared.Fragments;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Views;

namespace MvvmCross.Droid.Shared.Attributes
{
    /// <summary>Places a view model's fragment in a container of its host activity.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxFragmentAttribute : Attribute
    {
        public MvxFragmentAttribute(Type parentActivityViewModelType, int fragmentContentId, bool addToBackStack = false)
        {
            ParentActivityViewModelType = parentActivityViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
        }

        public Type ParentActivityViewModelType { get; private set; }
        public int FragmentContentId { get; private set; }
        public bool AddToBackStack { get; private set; }
    }
}

namespace MvvmCross.Droid.Shared.Fragments
{
    public interface IMvxFragmentView : IMvxAndroidBindingContextOwner
    {
        IMvxViewModel ViewModel { get; set; }
    }
}

namespace MvvmCross.Droid.Support.V4
{
    public class MvxFragment : Android.Support.V4.App.Fragment, IMvxFragmentView
    {
        public MvxBindingContext BindingContext { get; } = new MvxBindingContext();
        public Context BindingContextContext => Activity;

        public IMvxViewModel ViewModel
        {
            get { return (IMvxViewModel)BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext.ClearAllBindings();
        }
    }

    public class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }

    /// <summary>Pages of fragments, each with a view model of its type; a page the fragment manager still holds is reused.</summary>
    public class MvxCachingFragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        public class FragmentInfo
        {
            public FragmentInfo(string title, Type fragmentType, Type viewModelType)
            {
                Title = title;
                FragmentType = fragmentType;
                ViewModelType = viewModelType;
            }

            public string Title { get; private set; }
            public Type FragmentType { get; private set; }
            public Type ViewModelType { get; private set; }
        }

        private readonly Android.Support.V4.App.FragmentManager m_FragmentManager;
        private readonly List<FragmentInfo> m_Fragments;
        private Android.Support.V4.App.FragmentTransaction m_Transaction;

        public MvxCachingFragmentStatePagerAdapter(Context context, Android.Support.V4.App.FragmentManager fragmentManager, IEnumerable<FragmentInfo> fragments)
        {
            m_FragmentManager = fragmentManager;
            m_Fragments = fragments.ToList();
        }

        public override int Count => m_Fragments.Count;

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position) => new Java.Lang.String(m_Fragments[position].Title);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var info = m_Fragments[position];
            var cached = m_FragmentManager.FindFragmentByTag(info.Title);
            if (cached != null)
                return cached;
            var fragment = (MvxFragment)Activator.CreateInstance(info.FragmentType);
            fragment.ViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(info.ViewModelType, null, null, null), null);
            m_Transaction = m_Transaction ?? m_FragmentManager.BeginTransaction();
            m_Transaction.Add(container.Id, fragment, info.Title);
            return fragment;
        }

        public override void FinishUpdate(ViewGroup container)
        {
            m_Transaction?.CommitNow();
            m_Transaction = null;
        }
    }
}

namespace MvvmCross.Droid.FullFragging.Fragments
{
    /// <summary>
    /// The native-fragment flavour, not a support-library fragment; the app only imports its
    /// namespace.
    /// </summary>
    public class MvxFragment : Java.Lang.Object
    {
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    /// <summary>
    /// In this stub the class is a plain ViewGroup through MvxRecyclerViewBase, with no adapter or
    /// layout manager, where MvvmCross's MvxRecyclerView is an Android RecyclerView backed by a
    /// binding adapter.
    /// </summary>
    public class MvxRecyclerView : MvvmCross.Binding.Droid.Views.MvxRecyclerViewBase
    {
        public MvxRecyclerView(Context context) : base(context) { }
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    /// <summary>
    /// An activity whose view model comes from the request that showed it, or a new one of its
    /// type. Activity results go to the tasks that wait for them.
    /// </summary>
    public class MvxAppCompatActivity : Android.Support.V7.App.AppCompatActivity, IMvxAndroidBindingContextOwner
    {
        public MvxBindingContext BindingContext { get; } = new MvxBindingContext();
        public Context BindingContextContext => this;

        public IMvxViewModel ViewModel
        {
            get { return (IMvxViewModel)BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var request = MvxAndroidViewPresenter.TakeRequest(Intent);
            var viewModelType = MvxViewModelTypes.Of(GetType());
            if (request == null && viewModelType != null)
                request = new MvxViewModelRequest(viewModelType, null, null, null);
            // The view model is always loaded with a null saved state, so a re-created activity
            // gets a fresh one, where MvvmCross passes the saved bundle so the view model can
            // reload its state.
            if (request != null)
                ViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            MvxIntentResultSource.Raise(new MvxIntentResultEventArgs(requestCode, resultCode, data));
        }
    }

    public class MvxAppCompatActivity<TViewModel> : MvxAppCompatActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }

    /// <summary>Shows fragment view models in its containers, and shows the fragment it was started for.</summary>
    public class MvxCachingFragmentCompatActivity : MvxAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var fragmentRequest = MvxAndroidViewPresenter.TakeRequest(Intent, MvxAndroidViewPresenter.FragmentRequestKey);
            if (fragmentRequest != null)
                Mvx.Resolve<IMvxAndroidViewPresenter>().Show(fragmentRequest);
        }

        /// <summary>Puts the fragment in its container, on the back stack under the view model type's full name when asked.</summary>
        public virtual bool Show(MvxViewModelRequest request, Bundle bundle, Type fragmentType, MvxFragmentAttribute fragmentAttribute)
        {
            var fragment = (MvvmCross.Droid.Shared.Fragments.IMvxFragmentView)Activator.CreateInstance(fragmentType);
            fragment.ViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
            var tag = request.ViewModelType.FullName;
            var transaction = SupportFragmentManager.BeginTransaction().Replace(fragmentAttribute.FragmentContentId, (Android.Support.V4.App.Fragment)fragment, tag);
            if (fragmentAttribute.AddToBackStack)
                transaction.AddToBackStack(tag);
            transaction.Commit();
            return true;
        }

        /// <summary>Closes the fragment or dialog of that view model.</summary>
        public virtual bool Close(IMvxViewModel viewModel)
        {
            var fragment = SupportFragmentManager.Fragments.FirstOrDefault(f => (f as IMvxFragmentView)?.ViewModel == viewModel);
            if (fragment is Android.Support.V4.App.DialogFragment dialog)
                dialog.Dismiss();
            else if (fragment != null && !SupportFragmentManager.PopBackStackImmediate(fragment.Tag, Android.Support.V4.App.FragmentManager.PopBackStackInclusive))
                SupportFragmentManager.BeginTransaction().Remove(fragment).CommitNow();
            return fragment != null;
        }
    }

    public class MvxCachingFragmentCompatActivity<TViewModel> : MvxCachingFragmentCompatActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }

    public class MvxAppCompatDialogFragment : Android.Support.V4.App.DialogFragment, IMvxFragmentView
    {
        public MvxBindingContext BindingContext { get; } = new MvxBindingContext();
        public Context BindingContextContext => Activity;

        public IMvxViewModel ViewModel
        {
            get { return (IMvxViewModel)BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        /// <summary>The binding context is made with the fragment; nothing is left to set.</summary>
        protected void EnsureBindingContextSet(Bundle savedState)
        {
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext.ClearAllBindings();
        }
    }

    public class MvxActionBarDrawerToggle : Android.Support.V7.App.ActionBarDrawerToggle
    {
        public MvxActionBarDrawerToggle(Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, Android.Support.V7.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
            : base(activity, drawerLayout, toolbar, openDrawerContentDescRes, closeDrawerContentDescRes)
        {
        }
    }
}
