// Stand-in for UnityEngine.EventSystems (Unity is not here): the EventSystem holds the selected object
// and tells it OnSelect; events are handed to the components of the target that handle them.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public enum MoveDirection { Left, Up, Right, Down, None }

	public interface IEventSystemHandler { }

	public interface ISelectHandler : IEventSystemHandler
	{
		void OnSelect(BaseEventData eventData);
	}

	public interface IMoveHandler : IEventSystemHandler
	{
		void OnMove(AxisEventData eventData);
	}

	public class EventSystem : MonoBehaviour
	{
		GameObject selected;

		public static EventSystem current { get; set; }

		void OnEnable() { current = this; }

		public GameObject currentSelectedGameObject { get { return selected; } }

		public void SetSelectedGameObject(GameObject selected)
		{
			if (this.selected == selected) return;
			this.selected = selected;
			// Unlike Unity, no OnDeselect goes to the previous object; only the new one gets
			// OnSelect.
			if (selected != null) ExecuteEvents.Execute<ISelectHandler>(selected, new BaseEventData(this), (h, d) => h.OnSelect(d));
		}
	}

	public class BaseEventData
	{
		internal EventSystem system;

		public BaseEventData(EventSystem eventSystem) { system = eventSystem; }

		public GameObject selectedObject { get { return system.currentSelectedGameObject; } }
	}

	public class AxisEventData : BaseEventData
	{
		public MoveDirection moveDir;

		public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 pressPosition;

		public Vector2 position;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T>(T handler, BaseEventData eventData);

		public static EventFunction<IMoveHandler> moveHandler { get { return (h, d) => h.OnMove((AxisEventData)d); } }

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy) return false;
			var handlers = new List<T>();
			foreach (Component c in target.components)
			{
				if (c is T h && (!(c is Behaviour b) || b.enabled)) handlers.Add(h);
			}
			// A throwing handler stops the rest, unlike Unity, which logs each exception and goes
			// on.
			foreach (T h in handlers) functor(h, eventData);
			return handlers.Count > 0;
		}
	}
}
