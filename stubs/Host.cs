// The host's side of the Unity stand-in, not Unity API: it loads a scene built in code, sends the
// lifecycle messages, runs coroutines and a frame loop of fixed 1/60 s frames, and starts afresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
	public static class Host
	{
		private class Routine
		{
			public IEnumerator body;

			public int frame;

			public float time;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();

		private static readonly List<Routine> routines = new List<Routine>();

		internal static bool loaded;

		private static int frame;

		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>A fresh scene: no objects, coroutines or tweens, time 0, default screen and no input.</summary>
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			DOTween.Clear();
			loaded = false;
			frame = 0;
			Time.time = 0f;
			Screen.width = 1080;
			Screen.height = 1920;
			Input.anyKey = false;
			Input.touchCount = 0;
		}

		/// <summary>Sets a field as the scene file would, private [SerializeField] ones included.</summary>
		public static void Serialize(object target, string field, object value) => target.GetType().GetField(field, Members).SetValue(target, value);

		/// <summary>Once the scene's fields are set: Awake and OnEnable on the active objects.</summary>
		public static void Load()
		{
			loaded = true;
			foreach (GameObject gameObject in objects.Where(o => o.activeSelf).ToList())
			{
				gameObject.components.ToList().ForEach(Enable);
			}
		}

		internal static void Enable(Component component)
		{
			if (component is MonoBehaviour behaviour)
			{
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
				Call(behaviour, "OnEnable");
			}
		}

		internal static MethodInfo Find(Type type, string name) => type.GetMethod(name, Members);

		private static void Call(MonoBehaviour behaviour, string name) => Find(behaviour.GetType(), name)?.Invoke(behaviour, null);

		internal static void StartRoutine(IEnumerator body)
		{
			Routine routine = new Routine { body = body };
			routines.Add(routine);
			Step(routine);
		}

		private static void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.frame = frame + 1;
			routine.time = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
		}

		/// <summary>One frame: time advances, active behaviours start and update, coroutines due resume, tweens advance.</summary>
		public static void Frame()
		{
			frame++;
			Time.time = frame * Time.deltaTime;
			foreach (MonoBehaviour behaviour in objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
				Call(behaviour, "Update");
			}
			foreach (Routine routine in routines.Where(r => r.frame <= frame && r.time <= Time.time + 0.0001f).ToList())
			{
				Step(routine);
			}
			DOTween.Step(Time.deltaTime);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
			{
				Frame();
			}
		}

		/// <summary>Runs frames until no coroutine or tween is left, for at most a minute of game time.</summary>
		public static void RunUntilIdle(Action afterEachFrame = null)
		{
			for (int i = 0; i < 3600 && (routines.Count > 0 || DOTween.Playing); i++)
			{
				Frame();
				afterEachFrame?.Invoke();
			}
		}
	}
}
