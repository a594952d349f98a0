// Small helpers for the scene and prefab builders: objects, texts and the UI wired as a scene file wires it.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Play
{
	public static class Build
	{
		public static GameObject Object(string name, GameObject parent, params Type[] components)
		{
			GameObject go = new GameObject(name, components);
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			return go;
		}

		public static T Add<T>(string name, GameObject parent) where T : Component
		{
			GameObject go = Object(name, parent);
			return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
		}

		public static GameObject Inactive(string name, GameObject parent)
		{
			GameObject go = Object(name, parent);
			go.SetActive(false);
			return go;
		}

		public static Text Text(string name, GameObject parent, string text)
		{
			Text t = Add<Text>(name, parent);
			t.text = text;
			return t;
		}

		// A text drawn twice, the inner one (a child) the one shown in front.
		public static Text Text3D(string name, GameObject parent)
		{
			Text outer = Add<Text>(name, parent);
			Add<Text>(name + " Front", outer.gameObject);
			return outer;
		}

		public static Button Button(string name, GameObject parent, UnityEngine.Object target, string method)
		{
			Button b = Add<Button>(name, parent);
			if (target != null)
				b.onClick.AddPersistentCall(target, method);
			return b;
		}

		// A button whose click deactivates an object, as a close button of a window does.
		public static Button Closer(string name, GameObject window)
		{
			Button b = Add<Button>(name, window);
			PersistentCall call = b.onClick.AddPersistentCall(window, "SetActive");
			call.hasArgument = true;
			call.boolArgument = false;
			return b;
		}

		public static Toggle Toggle(string name, GameObject parent, UnityEngine.Object target, string method, ToggleGroup group)
		{
			Toggle t = Add<Toggle>(name, parent);
			t.group = group;
			if (target != null)
				t.onValueChanged.AddPersistentCall(target, method);
			return t;
		}

		// Left and right step along the row, round from its end to its start.
		public static void Chain(params Selectable[] row)
		{
			for (int i = 0; i < row.Length; i++) {
				Navigation nav = row[i].navigation;
				nav.mode = Navigation.Mode.Explicit;
				nav.selectOnLeft = row[(i + row.Length - 1) % row.Length];
				nav.selectOnRight = row[(i + 1) % row.Length];
				row[i].navigation = nav;
			}
		}

		// Up and down step through the column.
		public static void Column(params Selectable[] column)
		{
			for (int i = 0; i < column.Length; i++) {
				Navigation nav = column[i].navigation;
				nav.mode = Navigation.Mode.Explicit;
				nav.selectOnUp = i > 0 ? column[i - 1] : null;
				nav.selectOnDown = i + 1 < column.Length ? column[i + 1] : null;
				column[i].navigation = nav;
			}
		}

		public static T Asset<T>(string name) where T : UnityEngine.Object, new()
		{
			T asset = new T();
			asset.name = name;
			return asset;
		}
	}
}
