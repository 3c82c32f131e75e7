/*
 * A lazily created, process-wide table that maps each edit view model type to the dialog, with its
 * tag, that edits it. The four entries are fixed at construction, and callers read them through
 * Instance.
 */
using System;
using System.Collections.Generic;
using Braretix.XpressCompanion.Core.ViewModels.Edition;
using Android.Support.V4.App;
using Braretix.XpressCompanion.Droid.Fragments.Dialogs;
using Braretix.XpressCompanion.Droid.Fragments.Dialogs.Edition;

namespace Braretix.XpressCompanion.Droid.Fragments
{
	public class FragmentMappingSingleton
	{
		private static object m_SyncRoot = new Object();
		private static FragmentMappingSingleton m_Instance;
		private Dictionary<Type, FragmentInfo> m_FragmentMappingDictionary;

		/// <summary>
		/// Double-checked locking: the outer test skips the lock once the instance exists, and the
		/// inner test stops two threads that both saw null from each building one.
		/// </summary>
		public static FragmentMappingSingleton Instance
		{
			get
			{
				if (m_Instance == null)
				{
					lock (m_SyncRoot)
					{
						if (m_Instance == null)
						{
							m_Instance = new FragmentMappingSingleton();
						}
					}
				}
				return m_Instance;
			}
		}

		public Dictionary<Type, FragmentInfo> FragmentMappingDictionary
		{
			get { return m_FragmentMappingDictionary; }
		}

		private FragmentMappingSingleton()
		{
			// Every value is a DialogFragmentInfo, so each mapped editor is shown as a dialog on
			// the back stack; Add throws on a repeated key.
			m_FragmentMappingDictionary = new Dictionary<Type, FragmentInfo>();
			m_FragmentMappingDictionary.Add(typeof(EditStringViewModel), new DialogFragmentInfo<EditStringDialogFragment>(EditStringDialogFragment.FragmentTag));
			m_FragmentMappingDictionary.Add(typeof(EditMacAddressViewModel), new DialogFragmentInfo<EditMacAddressDialogFragment>(EditMacAddressDialogFragment.FragmentTag));
			m_FragmentMappingDictionary.Add(typeof(EditHostIdViewModel), new DialogFragmentInfo<EditHostIdDialogFragment>(EditHostIdDialogFragment.FragmentTag));
			m_FragmentMappingDictionary.Add(typeof(EditHostnameViewModel), new DialogFragmentInfo<EditHostnameDialogFragment>(EditHostnameDialogFragment.FragmentTag));
		}
	}
}
