// Stand-in for TextPic of the UI extensions package (UnityEngine.UI.Extensions): rich text whose
// links raise onHrefClick with the link's name when tapped.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	public class TextPic : Text
	{
		public UnityEvent<string> onHrefClick = new UnityEvent<string>();
	}
}
