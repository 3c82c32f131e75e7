/*
 * Describes how a fragment is identified and placed: by layout id or by tag, in which container,
 * and whether, and under what name, it goes on the back stack. Three sealed kinds fix those
 * choices. Static fragments are declared in a layout, with no container and no back stack. Dynamic
 * MvxFragments are found by tag, with an optional container. Dialogs are found by tag and always
 * go on the back stack under BaseDialogFragment.BackStackTag.
 */
using System;
using MvvmCross.Droid.Support.V4;
using Android.Support.V4.App;
using Braretix.XpressCompanion.Droid.Fragments.Dialogs;
using MvvmCross.Droid.Shared.Fragments;

namespace Braretix.XpressCompanion.Droid.Fragments
{
    public abstract class FragmentInfo
    {
        /// <summary>
        /// EmptyId and UndefinedContainer are both 0, which is why DialogFragmentInfo can pass one
        /// for the other.
        /// </summary>
        protected const int EmptyId = 0;
        protected const string EmptyTag = null;
        protected const int UndefinedContainer = 0;

        public abstract int Id { get; }
        public abstract string Tag { get; }
        public abstract Type Type { get; }
        public abstract int Container { get; }
        public abstract bool AddToBackStack { get; }
        public abstract string BackStackTag { get; }

        /// <summary>
        /// GetGenericTypeDefinition throws on a non-generic type, so these checks rely on every
        /// concrete subclass being one of the three generic classes below.
        /// </summary>
        public bool IsDialog { get => GetType().GetGenericTypeDefinition() == typeof(DialogFragmentInfo<>); }
        public bool IsDynamic { get => GetType().GetGenericTypeDefinition() == typeof(DynamicFragmentInfo<>); }
        public bool IsStatic { get => GetType().GetGenericTypeDefinition() == typeof(StaticFragmentInfo<>); }

        public bool IsHosted { get => IsDynamic && Container != UndefinedContainer; }
        public bool HasId { get => Id != EmptyId; }
        /// <summary>
        /// False for both a null and an empty tag.
        /// </summary>
        public bool HasTag { get => Tag != EmptyTag && !string.IsNullOrEmpty(Tag); }

        /// <summary>
        /// The new() constraint guarantees the parameterless constructor Activator needs; each call
        /// returns a new fragment.
        /// </summary>
        public Fragment CreateInstance()
        {
            return (Fragment)Activator.CreateInstance(Type);
        }
    }

    public abstract class FragmentInfo<TFragType> : FragmentInfo
        where TFragType : IMvxFragmentView, new()
    {
        private readonly int m_Id;
        private readonly string m_Tag;
        private readonly int m_Container;
        private readonly bool m_AddToBackStack;
        private readonly string m_BackStackTag;

        public override int Id => m_Id;
        public override string Tag => m_Tag;
        public override Type Type => typeof(TFragType);
        public override int Container => m_Container;
        public override bool AddToBackStack => m_AddToBackStack;
        public override string BackStackTag => m_BackStackTag;

        /// <summary>
        /// Each constructor sets one identifier and leaves the other empty (Tag null or Id 0), so
        /// HasId and HasTag are never both true.
        /// </summary>
        public FragmentInfo(int containerId, int id, bool addToBackStack, string backStackTag)
        {
            m_Container = containerId;

            m_Id = id;
            m_Tag = EmptyTag;

            m_AddToBackStack = addToBackStack;
            m_BackStackTag = backStackTag;
        }

        public FragmentInfo(int containerId, string tag, bool addToBackStack, string backStackTag)
        {
            m_Container = containerId;

            m_Id = EmptyId;
            m_Tag = tag;

            m_AddToBackStack = addToBackStack;
            m_BackStackTag = backStackTag;
        }
    }

    public sealed class StaticFragmentInfo<TFragType>
        : FragmentInfo<TFragType>
        where TFragType : IMvxFragmentView, new()
    {
        public StaticFragmentInfo(int id) : base(UndefinedContainer, id, false, EmptyTag) { }
        public StaticFragmentInfo(string tag) : base(UndefinedContainer, tag, false, EmptyTag) { }
    }

    public sealed class DynamicFragmentInfo<TFragType>
        : FragmentInfo<TFragType>
        where TFragType :
            MvxFragment,
            new()
    {
        /// <summary>
        /// Shorter overloads default to container 0, no back stack and a null back-stack name; for
        /// example, new DynamicFragmentInfo&lt;F&gt;("list") gives IsHosted false.
        /// </summary>
        public DynamicFragmentInfo(string tag) : this(tag, false, EmptyTag) { }
        public DynamicFragmentInfo(string tag, int container) : this(tag, container, false, EmptyTag) { }

        public DynamicFragmentInfo(string tag, bool addToBackStack, string backStackTag = null) : this(tag, UndefinedContainer, addToBackStack, backStackTag) { }
        public DynamicFragmentInfo(string tag, int container, bool addToBackStack, string backStackTag = null) : base(container, tag, addToBackStack, backStackTag) { }
    }

    public sealed class DialogFragmentInfo<TFragType>
        : FragmentInfo<TFragType>
        where TFragType :
            BaseDialogFragment,
            new()
    {
        /// <summary>
        /// EmptyId is passed as the container, and it equals UndefinedContainer (0), so a dialog is
        /// never treated as hosted.
        /// </summary>
        public DialogFragmentInfo(string tag) : base(EmptyId, tag, true, BaseDialogFragment.BackStackTag) { }
    }
}
