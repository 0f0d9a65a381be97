// Stand-in for the Nend ad plug-in (NendUnityPlugin.AD): no ads are fetched; each ad only keeps whether it is shown.
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public bool shown;
		public void Show() { shown = true; }
		public void Hide() { shown = false; }
		public void Resume() { }
	}

	public class NendAdIcon : MonoBehaviour
	{
		public bool shown;
		public void Show() { shown = true; }
		public void Hide() { shown = false; }
		public void Resume() { }
	}
}
