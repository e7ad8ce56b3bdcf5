// Stand-ins for the UnityScript runtime, Control Freak input (handed on to Input) and PlayMaker's FSM (events recorded; the graph is scene data).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();
	}
}

public static class CFInput
{
	public static float GetAxis(string axisName)
	{
		return Input.GetAxis(axisName);
	}

	public static bool GetKeyDown(KeyCode key)
	{
		return Input.GetKeyDown(key);
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	public HutongGames.PlayMaker.Fsm Fsm = new HutongGames.PlayMaker.Fsm();
}

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		public List<string> ReceivedEvents = new List<string>();

		public void Event(string fsmEventName)
		{
			ReceivedEvents.Add(fsmEventName);
		}
	}
}
