// Stand-in for Unity's player loop: the frame step the host calls (physics contacts, pointer messages,
// Start, Update, coroutines, LateUpdate, OnGUI, end of frame), scene loading, and the coroutine and
// yield-instruction types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool loading;
		internal static string pendingScene;
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>Host: builds the named scene's objects (as Unity loads a scene file).</summary>
		public static Action<string> sceneBuilder;
		/// <summary>
		/// Each frame advances time by exactly this step, times Time.timeScale, whatever the wall
		/// clock or Application.targetFrameRate; Unity measures the real time between frames
		/// instead.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		internal static void Register(Behaviour b) => behaviours.Add(b);

		/// <summary>Host: the scene's root objects, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Roots => roots;

		/// <summary>Destroys what is not kept, builds the scene with Awake held back, then wakes every active object.</summary>
		public static void LoadSceneNow(string name)
		{
			foreach (GameObject go in roots.ToArray())
			{
				if (!go.keptOnLoad)
				{
					Object.DestroyImmediate(go);
				}
			}
			touching.Clear();
			loading = true;
			try
			{
				sceneBuilder(name);
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject root in roots.ToArray())
			{
				foreach (GameObject go in root.Tree().ToArray())
				{
					if (go.activeInHierarchy)
					{
						foreach (Component c in go.components.ToArray())
						{
							c.Activated();
						}
					}
				}
			}
		}

		public static void Step()
		{
			Time.Advance(FrameTime);
			Physics2D.Step(touching);
			Resume(c => c.wait is WaitForFixedUpdate);
			Input.SendMouseMessages();
			Behaviour[] all = behaviours.ToArray();
			foreach (Behaviour b in all)
			{
				if (b is MonoBehaviour mb && !mb.started && mb.isActiveAndEnabled)
				{
					mb.started = true;
					mb.Send("Start");
				}
			}
			Each(all, "Update");
			Resume(c => !(c.wait is WaitForFixedUpdate) && !(c.wait is WaitForEndOfFrame) && c.frame < Time.frameCount);
			Each(behaviours.ToArray(), "LateUpdate");
			GUI.labels.Clear();
			// OnGUI is sent once per frame here, so GUI.labels holds just that pass; Unity may
			// call OnGUI several times a frame, once for each GUI event such as layout and
			// repaint.
			Each(behaviours.ToArray(), "OnGUI");
			Resume(c => c.wait is WaitForEndOfFrame);
			Input.EndFrame();
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done);
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadSceneNow(scene);
			}
		}

		static void Each(Behaviour[] all, string message)
		{
			foreach (Behaviour b in all)
			{
				if (b is MonoBehaviour mb && mb.started && b.isActiveAndEnabled)
				{
					b.Send(message);
				}
			}
		}

		static void Resume(Func<Coroutine, bool> due)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && co.owner.destroyed)
				{
					co.done = true;
				}
				if (!co.done && due(co) && co.Ready())
				{
					co.Step();
				}
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		float resumeAt;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool Ready()
		{
			if (wait is WaitForSeconds)
			{
				return Time.time >= resumeAt - 1e-5f;
			}
			if (wait is CustomYieldInstruction custom)
			{
				return !custom.keepWaiting;
			}
			if (wait is Coroutine inner)
			{
				return inner.done;
			}
			return true;
		}

		/// <summary>Runs the routine to its next yield; a nested routine runs inside it.</summary>
		internal void Step()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						done = true;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction))
				{
					stack.Push(nested);
					continue;
				}
				wait = y;
				frame = Time.frameCount;
				if (y is WaitForSeconds w)
				{
					resumeAt = Time.time + w.seconds;
				}
				return;
			}
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
		public static int frameCount;

		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
	}
}
