// Stand-in for UnityEngine.UI.Extensions' HorizontalScrollSnap: only the page shown, which the
// Player's swipe sets.
namespace UnityEngine.UI.Extensions
{
	public class HorizontalScrollSnap : MonoBehaviour
	{
		public int CurrentPage;
	}
}
