// Stand-in for UnityEngine.EventSystems: the UI base behaviour and the pointer-click handler with its event data (the host calls OnPointerClick itself).
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public interface IEventSystemHandler { }

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public class PointerEventData
	{
		public enum InputButton { Left, Right, Middle }
		public InputButton button;
	}
}
