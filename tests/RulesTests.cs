/*
 * These tests check the event hub's delivery order, touch gesture recognition and
 * Helper.IsObjectOnScreen. Recorder writes "name:event:data" into a list shared by several
 * recorders, so one list shows the order in which the hub reached them. Gestures registers an
 * unnamed recorder for each touch event that the gesture test reads.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: the message hub, touch gestures and the on-screen test.</summary>
public class RulesTests
{
	/// <summary>Notes each event it hears, and may act on the hub while it hears one.</summary>
	class Recorder : EventListener
	{
		/// <summary>
		/// This list is shared between recorders, so their entries interleave in delivery order.
		/// </summary>
		public readonly List<string> Heard;
		public readonly string Name;
		/// <summary>
		/// OnHeard runs after the entry is written, which lets a test change the hub mid-dispatch.
		/// </summary>
		public System.Action OnHeard;

		public Recorder(string name, List<string> heard) { Name = name; Heard = heard; }

		public void RegisterEvents() { }
		public void UnRegisterEvents() { }

		public void EventHandlerCallBack(EventId type, object data)
		{
			// Null data concatenates as an empty string, giving entries such as
			// "first:EVENT_UPDATE_GEMS:".
			Heard.Add(Name + ":" + type + ":" + data);
			if (OnHeard != null)
			{
				OnHeard();
			}
		}
	}

	[Fact]
	public void Events_reach_their_listeners_in_order_and_survive_changes_made_while_dispatching()
	{
		if (Launch.Elsewhere(this)) return;
		EventHandler hub = EventHandler.SharedInstance();
		List<string> heard = new List<string>();
		Recorder first = new Recorder("first", heard), second = new Recorder("second", heard), third = new Recorder("third", heard);
		hub.AddListener(EventId.EVENT_UPDATE_GEMS, first);
		hub.AddListener(EventId.EVENT_UPDATE_GEMS, second);
		hub.AddListener(EventId.EVENT_UPDATE_GEMS, third);
		// Adding first again must not make it hear twice. Third's registration for points must not
		// make it hear gems events.
		hub.AddListener(EventId.EVENT_UPDATE_GEMS, first);
		hub.AddListener(EventId.EVENT_UPDATE_POINTS, third);

		hub.TriggerEvent(EventId.EVENT_UPDATE_GEMS, 5);
		Assert.Equal(new[] { "first:EVENT_UPDATE_GEMS:5", "second:EVENT_UPDATE_GEMS:5", "third:EVENT_UPDATE_GEMS:5" }, heard);

		heard.Clear();
		Recorder late = new Recorder("late", heard);
		// During the next dispatch, first removes itself and second and adds late. That dispatch
		// still reaches third but neither second nor late.
		first.OnHeard = () =>
		{
			hub.RemoveListener(EventId.EVENT_UPDATE_GEMS, first);
			hub.RemoveListener(EventId.EVENT_UPDATE_GEMS, second);
			hub.AddListener(EventId.EVENT_UPDATE_GEMS, late);
		};
		hub.TriggerEvent(EventId.EVENT_UPDATE_GEMS);
		Assert.Equal(new[] { "first:EVENT_UPDATE_GEMS:", "third:EVENT_UPDATE_GEMS:" }, heard);

		heard.Clear();
		hub.TriggerEvent(EventId.EVENT_UPDATE_GEMS, 1);
		// On the following dispatch, late is heard after third because it was added last.
		Assert.Equal(new[] { "third:EVENT_UPDATE_GEMS:1", "late:EVENT_UPDATE_GEMS:1" }, heard);
	}

	/// <summary>
	/// Names are empty, so every entry starts with ":". Tap entries carry the touch position as
	/// their data.
	/// </summary>
	static List<string> Gestures()
	{
		List<string> heard = new List<string>();
		foreach (EventId id in new[] { EventId.EVENT_TOUCH_START, EventId.EVENT_TOUCH_MOVING, EventId.EVENT_TOUCH_END,
			EventId.EVENT_TOUCH_TAP, EventId.EVENT_TOUCH_SWIPE, EventId.EVENT_TOUCH_DOUBLE_TAP })
		{
			EventHandler.SharedInstance().AddListener(id, new Recorder("", heard));
		}
		return heard;
	}

	[Fact]
	public void A_touch_is_a_tap_a_swipe_or_a_double_tap_by_its_path_and_timing()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		List<string> heard = Gestures();

		// A touch with no movement yields start, end and then a tap at its position.
		Engine.Touch(400, 300);
		Assert.Equal(new[] { ":EVENT_TOUCH_START:System.Collections.Hashtable", ":EVENT_TOUCH_END:System.Collections.Hashtable", ":EVENT_TOUCH_TAP:(400.0, 300.0)" }, heard);

		// The 60-frame gaps and the cleared list keep each gesture's events apart from the
		// previous one's.
		Engine.Frames(60);
		heard.Clear();
		// A drag past 100 pixels swipes while the finger moves, and its end is then a tap.
		Engine.Touch(400, 300, new Vector2(460, 300), new Vector2(560, 300), new Vector2(600, 300));
		Assert.Contains(":EVENT_TOUCH_MOVING:System.Collections.Hashtable", heard);
		Assert.Single(heard.FindAll(h => h.Contains("SWIPE")));
		Assert.Contains(":EVENT_TOUCH_TAP:(600.0, 300.0)", heard);

		Engine.Frames(60);
		heard.Clear();
		// A quick drag between 90 and 100 pixels swipes as the finger lifts, with no tap.
		Engine.Touch(700, 300, new Vector2(660, 300), new Vector2(610, 300));
		Assert.Contains(":EVENT_TOUCH_SWIPE:System.Collections.Hashtable", heard);
		Assert.DoesNotContain(":EVENT_TOUCH_TAP:(610.0, 300.0)", heard);

		Engine.Frames(60);
		heard.Clear();
		Engine.Touch(400, 300);
		Engine.Frames(5);
		// A second touch 5 frames later and 2 pixels away must end with exactly one double tap, at
		// the second position.
		Engine.Touch(402, 300);
		Assert.Equal(":EVENT_TOUCH_DOUBLE_TAP:(402.0, 300.0)", heard[heard.Count - 1]);
		Assert.Single(heard.FindAll(h => h.Contains("DOUBLE")));
	}

	[Fact]
	public void Only_a_point_between_the_screen_edges_is_on_screen()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();

		Assert.True(Helper.IsObjectOnScreen(new Vector3(0, 0, 0)));
		// The origin counts as on screen, while 700 units to either side counts as off.
		Assert.False(Helper.IsObjectOnScreen(new Vector3(700, 0, 0)));
		Assert.False(Helper.IsObjectOnScreen(new Vector3(-700, 0, 0)));
	}
}
