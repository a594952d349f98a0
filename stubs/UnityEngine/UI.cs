// Stand-in for the Unity engine: the UI, its events and the event system. Nothing is drawn; each part holds
// its state, and a click or a submit runs the listeners that the scene wired.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public sealed class CanvasGroup : Component
	{
		[SerializeField]
		float m_Alpha = 1f;
		[SerializeField]
		bool m_Interactable = true;
		[SerializeField]
		bool m_BlocksRaycasts = true;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = Mathf.Clamp01(value); }
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public bool blocksRaycasts
		{
			get { return m_BlocksRaycasts; }
			set { m_BlocksRaycasts = value; }
		}

		// Whether the groups above t let it be used.
		internal static bool Allows(Transform t, bool raycast)
		{
			// Every group up to the root counts here, while Unity stops climbing at a group that
			// has ignoreParentGroups set.
			for (; t != null; t = t.parent)
				foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
					if (raycast ? !g.m_BlocksRaycasts : !g.m_Interactable)
						return false;
			return true;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// A call that the scene saved: a target and its method, with an optional fixed argument.
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName = "";
		public bool hasArgument;
		public int intArgument;
		public bool boolArgument;
		public float floatArgument;
		public string stringArgument = "";
		public Object objectArgument;

		object Argument(Type type)
		{
			if (type == typeof(string))
				return stringArgument;
			if (type == typeof(int))
				return intArgument;
			if (type == typeof(bool))
				return boolArgument;
			if (type == typeof(float))
				return floatArgument;
			return objectArgument;
		}

		internal void Invoke(object dynamicArgument)
		{
			if (target == null)
				return;
			foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
				if (m.Name == methodName) {
					ParameterInfo[] p = m.GetParameters();
					if (p.Length > 1)
						continue;
					object[] args = null;
					if (p.Length == 1) {
						if (hasArgument)
							args = new object[] { Argument(p[0].ParameterType) };
						else if (dynamicArgument != null && p[0].ParameterType.IsInstanceOfType(dynamicArgument))
							args = new object[] { dynamicArgument };
						else
							continue;
					}
					try {
						m.Invoke(target, args);
					} catch (TargetInvocationException e) {
						Engine.Report(e.InnerException);
					}
					return;
				}
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField]
		List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		// What the scene file holds: a call to target's public method by name.
		public PersistentCall AddPersistentCall(Object target, string methodName)
		{
			PersistentCall call = new PersistentCall();
			call.target = target;
			call.methodName = methodName;
			m_PersistentCalls.Add(call);
			return call;
		}

		internal void InvokePersistent(object argument)
		{
			foreach (PersistentCall call in m_PersistentCalls.ToArray())
				call.Invoke(argument);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }

		public void Invoke()
		{
			InvokePersistent(null);
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }

		public void Invoke(T0 arg0)
		{
			InvokePersistent(arg0);
			foreach (UnityAction<T0> call in listeners.ToArray())
				call(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}

	public interface IEventSystemHandler
	{
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface ISubmitHandler : IEventSystemHandler
	{
		void OnSubmit(BaseEventData eventData);
	}

	public interface IMoveHandler : IEventSystemHandler
	{
		void OnMove(AxisEventData eventData);
	}

	public enum MoveDirection
	{
		Left,
		Up,
		Right,
		Down,
		None
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}

	public class AxisEventData : BaseEventData
	{
		public MoveDirection moveDir;
		public Vector2 moveVector;

		public AxisEventData(EventSystem eventSystem) : base(eventSystem)
		{
			moveDir = MoveDirection.None;
		}
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem m_Current;
		GameObject m_Selected;

		public static EventSystem current
		{
			get
			{
				if (m_Current == null)
					m_Current = FindObjectOfType<EventSystem>();
				return m_Current;
			}
		}

		public GameObject currentSelectedGameObject { get { return m_Selected; } }

		public BaseInputModule currentInputModule { get { return GetComponent<BaseInputModule>(); } }

		public void SetSelectedGameObject(GameObject selected)
		{
			// Only the field changes here, while Unity's EventSystem also sends OnDeselect to the
			// old object and OnSelect to the new one.
			m_Selected = selected;
		}

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			m_Selected = selected;
		}
	}

	public class BaseInputModule : UIBehaviour
	{
	}

	// Sends Submit and the moves of the arrow keys, WASD and the pad's axes to the selected object.
	public class StandaloneInputModule : BaseInputModule
	{
		/// <summary>
		/// This field is unused in this stub. A move fires once per key press or per change of an
		/// axis's sign, while Unity repeats moves at this rate for as long as the key or stick is
		/// held.
		/// </summary>
		public float inputActionsPerSecond = 10f;
		float lastHorizontal;
		float lastVertical;

		/// <summary>
		/// This module sends no pointer clicks, unlike Unity's, which also raycasts mouse and touch
		/// presses and turns them into clicks.
		/// </summary>
		void Update()
		{
			EventSystem events = GetComponent<EventSystem>();
			float horizontal = Input.GetAxisRaw("Horizontal");
			float vertical = Input.GetAxisRaw("Vertical");
			MoveDirection dir = MoveDirection.None;
			if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) || (horizontal < 0f && lastHorizontal >= 0f))
				dir = MoveDirection.Left;
			else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) || (horizontal > 0f && lastHorizontal <= 0f))
				dir = MoveDirection.Right;
			else if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) || (vertical > 0f && lastVertical <= 0f))
				dir = MoveDirection.Up;
			else if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) || (vertical < 0f && lastVertical >= 0f))
				dir = MoveDirection.Down;
			lastHorizontal = horizontal;
			lastVertical = vertical;
			if (events == null || !events.isActiveAndEnabled || events.currentSelectedGameObject == null || !events.currentSelectedGameObject.activeInHierarchy)
				return;
			GameObject selected = events.currentSelectedGameObject;
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.JoystickButton0))
				foreach (ISubmitHandler h in selected.GetComponents<ISubmitHandler>())
					h.OnSubmit(new BaseEventData(events));
			if (dir != MoveDirection.None) {
				AxisEventData move = new AxisEventData(events);
				move.moveDir = dir;
				foreach (IMoveHandler h in selected.GetComponents<IMoveHandler>())
					h.OnMove(move);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		[SerializeField]
		Color m_Color = Color.white;

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	public class Text : Graphic
	{
		[SerializeField]
		string m_Text = "";
		[SerializeField]
		int m_FontSize = 14;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set { m_FontSize = value; }
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;

		/// <summary>
		/// Empty here, while Unity sizes the image's rect to the pixel size of its sprite.
		/// </summary>
		public void SetNativeSize()
		{
		}
	}

	[Serializable]
	public struct Navigation
	{
		public enum Mode
		{
			None,
			Horizontal,
			Vertical,
			Automatic,
			Explicit
		}

		[SerializeField]
		Mode m_Mode;
		[SerializeField]
		Selectable m_SelectOnUp;
		[SerializeField]
		Selectable m_SelectOnDown;
		[SerializeField]
		Selectable m_SelectOnLeft;
		[SerializeField]
		Selectable m_SelectOnRight;

		public Mode mode { get { return m_Mode; } set { m_Mode = value; } }
		public Selectable selectOnUp { get { return m_SelectOnUp; } set { m_SelectOnUp = value; } }
		public Selectable selectOnDown { get { return m_SelectOnDown; } set { m_SelectOnDown = value; } }
		public Selectable selectOnLeft { get { return m_SelectOnLeft; } set { m_SelectOnLeft = value; } }
		public Selectable selectOnRight { get { return m_SelectOnRight; } set { m_SelectOnRight = value; } }
	}

	public class Selectable : UIBehaviour, IMoveHandler
	{
		[SerializeField]
		Navigation m_Navigation;
		[SerializeField]
		bool m_Interactable = true;
		public Graphic targetGraphic;

		public Image image
		{
			get { return targetGraphic as Image; }
			set { targetGraphic = value; }
		}

		public Navigation navigation
		{
			get { return m_Navigation; }
			set { m_Navigation = value; }
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public bool IsInteractable()
		{
			return m_Interactable && CanvasGroup.Allows(transform, false);
		}

		public void Select()
		{
			if (EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(gameObject);
		}

		public virtual void OnMove(AxisEventData eventData)
		{
			// Every mode but None follows only the explicit selectOn fields here, while Unity's
			// Automatic, Horizontal and Vertical modes look for the nearest selectable in that
			// direction.
			Selectable next = null;
			switch (eventData.moveDir) {
			case MoveDirection.Left: next = m_Navigation.selectOnLeft; break;
			case MoveDirection.Right: next = m_Navigation.selectOnRight; break;
			case MoveDirection.Up: next = m_Navigation.selectOnUp; break;
			case MoveDirection.Down: next = m_Navigation.selectOnDown; break;
			}
			if (m_Navigation.mode != Navigation.Mode.None && next != null && next.isActiveAndEnabled && next.IsInteractable())
				next.Select();
		}
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ButtonClickedEvent : Events.UnityEvent
		{
		}

		[SerializeField]
		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			Press();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			Press();
		}

		void Press()
		{
			if (isActiveAndEnabled && IsInteractable())
				m_OnClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ToggleEvent : Events.UnityEvent<bool>
		{
		}

		public Graphic graphic;
		public ToggleGroup group;
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField]
		bool m_IsOn;

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				if (value && group != null && isActiveAndEnabled)
					group.NotifyToggleOn(this);
				onValueChanged.Invoke(value);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && IsInteractable() && (!isOn || group == null || group.allowSwitchOff))
				isOn = !isOn;
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			OnPointerClick(null);
		}
	}

	// Toggles of which one at most is on.
	public class ToggleGroup : UIBehaviour
	{
		public bool allowSwitchOff;

		internal void NotifyToggleOn(Toggle on)
		{
			foreach (Toggle t in Object.FindObjectsOfType(typeof(Toggle)))
				if (t != on && t.group == this)
					t.isOn = false;
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		[SerializeField]
		float m_Horizontal;
		[SerializeField]
		float m_Vertical;

		/// <summary>
		/// Setting a normalized position here only stores the clamped value, while Unity's
		/// ScrollRect also moves content to match.
		/// </summary>
		public float horizontalNormalizedPosition
		{
			get { return m_Horizontal; }
			set { m_Horizontal = Mathf.Clamp01(value); }
		}

		public float verticalNormalizedPosition
		{
			get { return m_Vertical; }
			set { m_Vertical = Mathf.Clamp01(value); }
		}
	}

	public class Scrollbar : Selectable
	{
		[Serializable]
		public class ScrollEvent : Events.UnityEvent<float>
		{
		}

		public ScrollEvent onValueChanged = new ScrollEvent();
		[SerializeField]
		float m_Value;

		// Left and right move the handle a tenth.
		public override void OnMove(AxisEventData eventData)
		{
			// Unity's Scrollbar takes its step from numberOfSteps and its axis from its direction.
			// Here, left and right always step 0.1, and up and down go to navigation.
			if (eventData.moveDir == MoveDirection.Left && IsInteractable())
				value -= 0.1f;
			else if (eventData.moveDir == MoveDirection.Right && IsInteractable())
				value += 0.1f;
			else
				base.OnMove(eventData);
		}

		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (m_Value == v)
					return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}
}
