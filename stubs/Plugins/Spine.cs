// Stand-in for the Spine runtime (Spine, Spine.Unity): a skeleton plays its named animation over time and raises the animation's events; the timing the art would hold is given by the host.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

	public class EventData
	{
		public string name { get; private set; }

		internal EventData(string name)
		{
			this.name = name;
		}
	}

	public class Event
	{
		public EventData Data { get; private set; }

		internal Event(EventData data)
		{
			Data = data;
		}
	}

	// One track (0): the game starts its animations through SkeletonAnimation.AnimationName.
	public class AnimationState
	{
		internal string animation;
		internal bool loop;
		internal float time;
		int started;

		public event EventDelegate Event;

		internal void SetAnimation(string name, bool loop)
		{
			animation = string.IsNullOrEmpty(name) ? null : name;
			this.loop = loop;
			time = 0f;
			started++;
		}

		// Advances the time; events fire as it passes them. Without a duration the animation runs on;
		// with one it stops at its end, or starts again when looping.
		internal void Update(float delta, float duration, List<KeyValuePair<float, string>> events)
		{
			if (animation == null || delta <= 0f)
				return;
			int run = started;
			float from = time;
			float to = time + delta;
			if (duration <= 0f) {
				time = to;
				Fire(from, to, false, events, run);
			} else if (loop) {
				while (to >= duration) {
					Fire(from, duration, true, events, run);
					if (run != started)
						return;
					from = 0f;
					to -= duration;
				}
				time = to;
				Fire(from, to, false, events, run);
			} else if (from < duration) {
				time = Mathf.Min(to, duration);
				Fire(from, time, time >= duration, events, run);
			}
		}

		void Fire(float from, float to, bool toEnd, List<KeyValuePair<float, string>> events, int run)
		{
			if (events == null)
				return;
			foreach (KeyValuePair<float, string> e in events.ToArray()) {
				if (run != started)
					return;
				if (e.Key >= from && (e.Key < to || (toEnd && e.Key <= to))) {
					EventDelegate handler = Event;
					if (handler != null)
						handler(this, 0, new Spine.Event(new EventData(e.Value)));
				}
			}
		}
	}
}

namespace Spine.Unity
{
	public class AtlasAsset : Object
	{
		public Material[] materials = new Material[] { new Material() };
	}

	// The skeleton's art: its atlas, and the timing of its animations as the host registers it.
	public class SkeletonDataAsset : Object
	{
		public AtlasAsset atlasAsset = new AtlasAsset();
		internal Dictionary<string, float> durations = new Dictionary<string, float>();
		internal Dictionary<string, List<KeyValuePair<float, string>>> events = new Dictionary<string, List<KeyValuePair<float, string>>>();
		internal Dictionary<string, string> triggers = new Dictionary<string, string>();
	}

	public class SkeletonAnimation : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName;
		public bool loop;
		public float timeScale = 1f;
		[SerializeField]
		string animationName;
		AnimationState m_State;

		public AnimationState state
		{
			get
			{
				if (m_State == null)
					m_State = new AnimationState();
				return m_State;
			}
		}

		public string AnimationName
		{
			get { return animationName; }
			set
			{
				if (value == animationName)
					return;
				animationName = value;
				state.SetAnimation(value, loop);
			}
		}

		// Starts the skeleton again as set up: the animation from its start (the skin is only a name here).
		public void Reset()
		{
			state.SetAnimation(animationName, loop);
		}

		// For the host: the art's timing. An event named eventName at time seconds into animation.
		public void AddEvent(string animation, float time, string eventName)
		{
			List<KeyValuePair<float, string>> list;
			if (!Data().events.TryGetValue(animation, out list)) {
				list = new List<KeyValuePair<float, string>>();
				Data().events[animation] = list;
			}
			int i = 0;
			while (i < list.Count && list[i].Key <= time)
				i++;
			list.Insert(i, new KeyValuePair<float, string>(time, eventName));
		}

		// For the host: how long animation lasts.
		public void SetDuration(string animation, float seconds)
		{
			Data().durations[animation] = seconds;
		}

		// For the host: the trigger of the object's Animator that starts animation from its start, as the art's
		// Animator drives the skeleton.
		public void AddTrigger(string trigger, string animation)
		{
			Data().triggers[trigger] = animation;
		}

		SkeletonDataAsset Data()
		{
			if (skeletonDataAsset == null)
				skeletonDataAsset = new SkeletonDataAsset();
			return skeletonDataAsset;
		}

		void Awake()
		{
			if (state.animation == null && !string.IsNullOrEmpty(animationName))
				state.SetAnimation(animationName, loop);
		}

		void Update()
		{
			Animator animator = GetComponent<Animator>();
			if (animator != null && skeletonDataAsset != null)
				foreach (KeyValuePair<string, string> t in skeletonDataAsset.triggers)
					if (animator.GetBool(t.Key)) {
						animator.ResetTrigger(t.Key);
						animationName = t.Value;
						state.SetAnimation(t.Value, false);
					}
			string playing = state.animation;
			if (playing == null)
				return;
			float duration = 0f;
			List<KeyValuePair<float, string>> events = null;
			if (skeletonDataAsset != null) {
				skeletonDataAsset.durations.TryGetValue(playing, out duration);
				skeletonDataAsset.events.TryGetValue(playing, out events);
			}
			state.Update(Time.deltaTime * timeScale, duration, events);
		}
	}
}
