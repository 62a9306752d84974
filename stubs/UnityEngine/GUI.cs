// A stand-in for the Unity engine, not Unity: a headless immediate-mode GUI. Each frame the scripts'
// OnGUI runs for a Layout pass, a MouseDown pass when a button went down, a KeyDown pass when
// characters were typed and a Repaint pass, which records what is drawn. GUILayout puts each
// element under the last from the top-left corner.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;

		public GUIStyle ()
		{
		}

		public GUIStyle (GUIStyle other)
		{
			fontSize = other.fontSize;
		}
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle (), box = new GUIStyle ();
	}

	public sealed class GUILayoutOption
	{
	}

	public enum EventType
	{
		MouseDown,
		KeyDown,
		Repaint,
		Layout,
		Used
	}

	public class Event
	{
		public static Event current = new Event ();
		public EventType type;
		// Pixels from the top-left corner.
		public Vector2 mousePosition;

		public void Use () => type = EventType.Used;
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin ();
		public static Color backgroundColor;
		// The host's side: what the last Repaint pass drew.
		public static List<(string kind, string text, Rect rect)> drawn = new List<(string, string, Rect)> ();
		// The text field that has the keyboard, by its order in the pass.
		static int focus = -1;
		static int fields;

		internal static void Frame (List<MonoBehaviour> behaviours)
		{
			Pass (behaviours, EventType.Layout);
			if (Input.button >= 0) {
				focus = -1;
				Pass (behaviours, EventType.MouseDown);
			}
			if (Input.inputString != string.Empty)
				Pass (behaviours, EventType.KeyDown);
			drawn = new List<(string, string, Rect)> ();
			Pass (behaviours, EventType.Repaint);
		}

		static void Pass (List<MonoBehaviour> behaviours, EventType type)
		{
			foreach (MonoBehaviour b in behaviours) {
				Event.current = new Event { type = type, mousePosition = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y) };
				GUILayout.y = 0;
				fields = 0;
				Engine.Call (b, "OnGUI");
			}
		}

		internal static void Draw (string kind, string text, Rect position)
		{
			if (Event.current.type == EventType.Repaint)
				drawn.Add ((kind, text, position));
		}

		// A mouse press inside the rectangle, which no later control then sees.
		internal static bool Pressed (Rect position)
		{
			if (Event.current.type != EventType.MouseDown || !position.Contains (Event.current.mousePosition))
				return false;
			Event.current.Use ();
			return true;
		}

		public static void Label (Rect position, string text, GUIStyle style) => Draw ("Label", text, position);

		internal static string Edit (string text, int maxLength, Rect position)
		{
			int id = fields++;
			if (Pressed (position))
				focus = id;
			else if (Event.current.type == EventType.KeyDown && focus == id) {
				foreach (char c in Input.inputString)
					if (c == '\b')
						text = text.Substring (0, Math.Max (0, text.Length - 1));
					else if (text.Length < maxLength)
						text += c;
				Event.current.Use ();
			}
			Draw ("TextField", text, position);
			return text;
		}
	}

	public static class GUILayout
	{
		internal static float y;
		internal static Rect last;

		static Rect Next ()
		{
			last = new Rect (0, y, 200, 20);
			y += 20;
			return last;
		}

		public static void BeginArea (Rect screenRect)
		{
		}

		public static void EndArea ()
		{
		}

		public static void BeginHorizontal ()
		{
		}

		public static void EndHorizontal ()
		{
		}

		public static void BeginVertical (params GUILayoutOption[] options)
		{
		}

		public static void BeginVertical (GUIStyle style, params GUILayoutOption[] options)
		{
		}

		public static void EndVertical ()
		{
		}

		public static void FlexibleSpace ()
		{
		}

		public static Vector2 BeginScrollView (Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;

		public static void EndScrollView ()
		{
		}

		public static GUILayoutOption Width (float width) => new GUILayoutOption ();

		public static GUILayoutOption ExpandWidth (bool expand) => new GUILayoutOption ();

		public static void Space (float pixels) => y += pixels;

		public static void Box (string text) => GUI.Draw ("Box", text, Next ());

		public static void Label (string text, params GUILayoutOption[] options) => GUI.Draw ("Label", text, Next ());

		public static void Label (string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Draw ("Label", text, Next ());

		public static bool Button (string text)
		{
			Rect position = Next ();
			GUI.Draw ("Button", text, position);
			return GUI.Pressed (position);
		}

		public static string TextField (string text, int maxLength) => GUI.Edit (text, maxLength, Next ());
	}

	public static class GUILayoutUtility
	{
		public static Rect GetLastRect () => GUILayout.last;
	}
}
