// Stand-in for the Godot engine and its C# API, used because the engine can't run here.
// Input actions and keys: a press or release between two frames reads as just pressed or just
// released during the next frame only.
using System.Collections.Generic;

namespace Godot
{
	public enum Key : long { Space = 32 }
	public enum MouseButton : long { None = 0 }

	public class InputEvent { }

	public class InputEventKey : InputEvent
	{
		public Key Keycode { get; set; }
		public bool Pressed { get; set; }
	}

	public class InputEventMouseButton : InputEvent
	{
		public MouseButton ButtonIndex { get; set; }
		public bool Pressed { get; set; }
	}

	public static class Input
	{
		static readonly Dictionary<string, (bool pressed, ulong frame)> actions = new Dictionary<string, (bool, ulong)>();
		static readonly HashSet<Key> keys = new HashSet<Key>();
		static ulong frame;

		public static void ActionPress(StringName action, float strength = 1f)
		{
			if (!IsActionPressed(action))
			{
				actions[action] = (true, frame + 1);
			}
		}

		public static void ActionRelease(StringName action)
		{
			if (IsActionPressed(action))
			{
				actions[action] = (false, frame + 1);
			}
		}

		public static bool IsActionPressed(StringName action, bool exactMatch = false) => actions.TryGetValue(action, out var state) && state.pressed;
		public static bool IsActionJustPressed(StringName action, bool exactMatch = false) => actions.TryGetValue(action, out var state) && state.pressed && state.frame == frame;
		public static bool IsActionJustReleased(StringName action, bool exactMatch = false) => actions.TryGetValue(action, out var state) && !state.pressed && state.frame == frame;
		public static bool IsKeyPressed(Key keycode) => keys.Contains(keycode);

		public static void ParseInputEvent(InputEvent inputEvent)
		{
			if (inputEvent is InputEventKey key)
			{
				if (key.Pressed)
				{
					keys.Add(key.Keycode);
				}
				else
				{
					keys.Remove(key.Keycode);
				}
			}
		}

		internal static void NextFrame() => frame++;

		internal static void Reset()
		{
			actions.Clear();
			keys.Clear();
		}
	}
}
