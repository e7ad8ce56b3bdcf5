// The host's part for the tests, as Unity and a scene would do it: objects made, inspector fields set, frames run.
using System;
using System.Collections.Generic;
using System.Reflection;
using Soomla.Profile.Example;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base class for every test: each xUnit test gets a new instance, so this constructor resets the
/// scene and all static game state before each test. The assembly attribute stops tests from
/// running in parallel, because they share this global state.
/// </summary>
public abstract class Host
{
	protected Host()
	{
		// The interface audio object outlives level loads, so it is looked up by tag and destroyed
		// here; otherwise it would carry over from one test to the next.
		Application.LoadLevel("Test");
		GameObject kept = GameObject.FindGameObjectWithTag("AudioInterfaceManager");
		if (kept != null)
		{
			UnityEngine.Object.Destroy(kept);
		}
		Time.timeScale = 1;
		// Unity carries out Destroy at the end of a frame, so one frame is run before the next
		// test starts.
		EngineLoop.RunFrame();
		PlayerPrefs.DeleteAll();
		Input.SetAxis("Horizontal", 0);
		AudioListener.pause = false;
		ScriptLabel.currentScore = ScriptLabel.currentScoreRed = ScriptLabel.currentScoreBlue = ScriptLabel.currentDeaths = 0;
		BallControl.impulse = BallControl.reverseg = false;
		GuiMaster_Level.CheckpointDialogTrigger = GuiMaster_Level.BallDeathString = GuiMaster_Level.DialogZone = false;
		GuiMaster_Level.EndLevelScore = MenuStoreMessages.MenuStoreStatus = StoreMessages.StoreStatus = 0;
		// Static fields keep their values between tests in the same process, so every flag and
		// counter the game scripts share is cleared here.
		IniStore.Initialized = IniProfile.InitializedProfile = AudioInterfaceManager.IsActive = Market.Paid = false;
	}

	protected static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0)
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	/// <summary>
	/// Solids are placed at (100, 100) by default, away from the ball at the origin. width scales
	/// only x, so the floor in Ball() is 20 units wide.
	/// </summary>
	protected static Collider Solid(string name, string tag = "Untagged", float x = 100, float y = 100, float width = 1)
	{
		Collider solid = Make(name, tag, x, y).AddComponent<Collider>();
		solid.transform.localScale = new Vector3(width, 1, 1);
		return solid;
	}

	// A script on its own object with an audio source, its empty fields filled as the inspector would.
	protected static T Script<T>(string name = null, string tag = "Untagged") where T : MonoBehaviour, new()
	{
		// The audio source is added before the script, so the script finds one on its object.
		GameObject o = Make(name ?? typeof(T).Name, tag);
		o.AddComponent<AudioSource>();
		T script = o.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type type = field.FieldType;
			// Fields already set by the script's initialisers are kept. Value-type fields come
			// back as non-null boxed values, so they are skipped too. MonoBehaviour references are
			// left empty.
			if (field.GetValue(script) != null || typeof(MonoBehaviour).IsAssignableFrom(type))
			{
				continue;
			}
			if (type == typeof(GameObject))
			{
				// Panels are made inactive, as a scene's closed dialogs would be, so tests can
				// check that scripts open them.
				GameObject panel = Make(field.Name);
				panel.SetActive(false);
				field.SetValue(script, panel);
			}
			else if (type == typeof(Transform))
			{
				field.SetValue(script, Make(field.Name).transform);
			}
			else if (typeof(Component).IsAssignableFrom(type))
			{
				// AddComponent is generic, so it is called through reflection with the field's own
				// component type.
				field.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Make(field.Name), null));
			}
			else if (type.IsArray)
			{
				// Arrays get three items. String items are the field name plus the index, for
				// example Messages0, Messages1 and Messages2, which lets tests check which item
				// was chosen.
				Array items = Array.CreateInstance(type.GetElementType(), 3);
				for (int i = 0; i < 3; i++)
				{
					items.SetValue(type.GetElementType() == typeof(string) ? field.Name + i : Activator.CreateInstance(type.GetElementType()), i);
				}
				field.SetValue(script, items);
			}
			else if (type == typeof(Sprite))
			{
				field.SetValue(script, new Sprite());
			}
		}
		return script;
	}

	protected static AudioManager_Script LevelAudio()
	{
		return Script<AudioManager_Script>("_LevelAudio", "AudioManager");
	}

	protected static AudioInterfaceManager InterfaceAudio()
	{
		// The tag lets Host and the audio manager find this object by tag. It has separate music
		// and effect sources so that tests can check each volume and each play.
		GameObject o = Make("_InterfaceAudio", "AudioInterfaceManager");
		AudioInterfaceManager manager = o.AddComponent<AudioInterfaceManager>();
		manager.MusicSource = o.AddComponent<AudioSource>();
		manager.EffectSource = o.AddComponent<AudioSource>();
		return manager;
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			EngineLoop.RunFrame();
		}
	}

	protected static int Count(string name)
	{
		List<GameObject> found = new List<GameObject>();
		// GameObject.Find returns one match at a time, so each found object's name is cleared to
		// hide it from the next search. All names are restored afterwards. The result is the
		// number of objects with that name.
		for (GameObject o; (o = GameObject.Find(name)) != null; o.name = "")
		{
			found.Add(o);
		}
		found.ForEach(o => o.name = name);
		return found.Count;
	}
}
