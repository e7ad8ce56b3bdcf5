// Stand-in for Unity's player loop, time and coroutines: the host runs one frame with EngineLoop.RunFrame().
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> awaking = new List<MonoBehaviour>();
		internal static List<MonoBehaviour> starting = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(Object obj, double due)> destroys = new List<(Object, double)>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static double time;
		internal static double levelTime;
		internal static int frame;
		const double Epsilon = 1e-4;

		public static void RunFrame()
		{
			frame++;
			foreach (AsyncOperation load in loads.FindAll(l => l.allowSceneActivation))
			{
				loads.Remove(load);
				Application.LoadLevel(load.level);
			}
			foreach (MonoBehaviour script in Ready(awaking))
			{
				// Awake, Main and then Start run here, on the first frame after the script was
				// attached, unlike Unity, which calls Awake inside AddComponent.
				script.Call("Awake", new object[0]);
				script.Call("Main", new object[0]);
				starting.Add(script);
			}
			foreach (MonoBehaviour script in Ready(starting))
			{
				script.started = true;
				script.Call("Start", new object[0]);
			}
			if (Time.timeScale != 0)
			{
				// FixedUpdate runs exactly once a frame with fixedDeltaTime, and Update's
				// deltaTime is that step times timeScale. Unity instead measures real frame time
				// and may run FixedUpdate several times or not at all in a frame.
				Time.deltaTime = Time.fixedDeltaTime;
				CallAll("FixedUpdate");
			}
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			CallAll("Update");
			foreach (Coroutine coroutine in coroutines.ToList())
			{
				if (coroutine.owner.gameObject.destroyed)
				{
					coroutines.Remove(coroutine);
				}
				else if (frame > coroutine.frame && time + Epsilon >= coroutine.until)
				{
					coroutine.Step();
				}
			}
			foreach (var entry in destroys.FindAll(d => d.due <= time + Epsilon))
			{
				destroys.Remove(entry);
				Object.DestroyNow(entry.obj);
			}
			Input.keys.Clear();
			time += Time.deltaTime;
			levelTime += Time.deltaTime;
		}

		static List<MonoBehaviour> Ready(List<MonoBehaviour> pending)
		{
			pending.RemoveAll(s => s.gameObject.destroyed);
			List<MonoBehaviour> ready = pending.FindAll(s => s.gameObject.active);
			pending.RemoveAll(ready.Contains);
			return ready;
		}

		static void CallAll(string methodName)
		{
			foreach (MonoBehaviour script in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
			{
				if (script.started && script.gameObject.active && !script.gameObject.destroyed)
				{
					script.Call(methodName, new object[0]);
				}
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal void Step()
		{
			if (!routine.MoveNext())
			{
				EngineLoop.coroutines.Remove(this);
				return;
			}
			frame = EngineLoop.frame;
			until = routine.Current is WaitForSeconds wait ? EngineLoop.time + wait.seconds : 0;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;

		public static float time
		{
			get { return (float)EngineLoop.time; }
		}

		public static float timeSinceLevelLoad
		{
			get { return (float)EngineLoop.levelTime; }
		}
	}

	public class AsyncOperation
	{
		public bool allowSceneActivation = true;
		internal string level;
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			EngineLoop.levelTime = 0;
			foreach (GameObject o in EngineLoop.objects.FindAll(o => !o.keep))
			{
				Object.DestroyNow(o);
			}
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation load = new AsyncOperation { level = name };
			EngineLoop.loads.Add(load);
			return load;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}
}
