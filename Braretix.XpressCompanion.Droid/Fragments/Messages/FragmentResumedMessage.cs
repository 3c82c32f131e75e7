/*
 * Messenger message carrying the drawer item id that MenuFragment checks when it receives the
 * message.
 */
using MvvmCross.Plugins.Messenger;

namespace Braretix.XpressCompanion.Droid.Fragments.Messages
{
	public class FragmentResumedMessage : MvxMessage
	{
		public int MenuResourceId { get; set; }

		public FragmentResumedMessage(object sender) : base(sender) { }
	}
}
