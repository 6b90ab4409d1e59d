// Stand-in for the TouchScript library (not the real TouchScript), written for this project:
// the touch manager as the game's scripts use it. The host presses and releases fingers; the
// changes take effect in the input step of the next frame.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace TouchScript
{
	// One finger on the screen; Position is in screen pixels.
	public class TouchPoint
	{
		internal TouchPoint(int id, Vector2 position)
		{
			Id = id;
			Position = position;
		}

		public int Id { get; private set; }
		public Vector2 Position { get; internal set; }
	}

	public class TouchEventArgs : EventArgs
	{
		internal TouchEventArgs(IList<TouchPoint> touches)
		{
			Touches = touches;
		}

		public IList<TouchPoint> Touches { get; private set; }
	}

	public class TouchManager
	{
		struct Change
		{
			public bool press;
			public int id;
			public Vector2 position;
		}

		static readonly TouchManager instance = new TouchManager();

		readonly List<TouchPoint> touches = new List<TouchPoint>();
		readonly ReadOnlyCollection<TouchPoint> activeTouches;
		readonly List<Change> queued = new List<Change>();

		TouchManager()
		{
			activeTouches = touches.AsReadOnly();
		}

		public static TouchManager Instance
		{
			get { return instance; }
		}

		// The fingers down now, in the order they went down.
		public IList<TouchPoint> ActiveTouches
		{
			get { return activeTouches; }
		}

		public event EventHandler<TouchEventArgs> TouchesBegan;

		// Puts finger id down at the screen position, or moves it there if it is already down.
		public void PressTouch(int id, Vector2 screenPosition)
		{
			queued.Add(new Change { press = true, id = id, position = screenPosition });
		}

		// Lifts finger id.
		public void ReleaseTouch(int id)
		{
			queued.Add(new Change { press = false, id = id });
		}

		// Applies the queued presses, moves and releases in order, then raises TouchesBegan with
		// the new fingers.
		internal void Apply()
		{
			if (queued.Count == 0)
			{
				return;
			}
			List<TouchPoint> began = new List<TouchPoint>();
			foreach (Change change in queued)
			{
				TouchPoint touch = touches.Find(t => t.Id == change.id);
				if (change.press)
				{
					if (touch != null)
					{
						touch.Position = change.position;
					}
					else
					{
						touch = new TouchPoint(change.id, change.position);
						touches.Add(touch);
						began.Add(touch);
					}
				}
				else if (touch != null)
				{
					touches.Remove(touch);
				}
			}
			queued.Clear();
			if (began.Count > 0)
			{
				TouchesBegan?.Invoke(this, new TouchEventArgs(began.AsReadOnly()));
			}
		}

		internal void Reset()
		{
			touches.Clear();
			queued.Clear();
			TouchesBegan = null;
		}
	}
}

namespace TouchScript.Gestures
{
	// Only here so that the namespace exists: the game imports it but uses no gesture.
	public static class Placeholder
	{
	}
}
