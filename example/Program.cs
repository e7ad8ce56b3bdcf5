// Unity's part for a short run of the game: the menu scene, then Nivel1, built and played through the engine stand-in.
using System;
using MadLevelManager;
using Soomla.Profile.Example;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.UI;

// Starts hidden, so the activeSelf checks below show only panels the game's scripts switched on.
GameObject Panel(string name)
{
	GameObject panel = new GameObject(name);
	panel.SetActive(false);
	return panel;
}

// Returns a new T on its own new object; a script added this way gets Awake and Start on the next
// RunFrame, not here.
T Part<T>(string name) where T : Component, new()
{
	return new GameObject(name).AddComponent<T>();
}

// At timeScale 1 each frame adds 0.02 seconds of engine time, so Frames(60) covers 1.2 seconds.
void Frames(int count)
{
	for (int i = 0; i < count; i++)
	{
		EngineLoop.RunFrame();
	}
}

Console.WriteLine("== Menu: interface audio, menu, store and Twitter");
// Destroys every object not kept by DontDestroyOnLoad, so the menu is built after this call.
Application.LoadLevel("Menu");
GameObject interfaceAudio = new GameObject("_InterfaceAudio") { tag = "AudioInterfaceManager" };
AudioInterfaceManager click = interfaceAudio.AddComponent<AudioInterfaceManager>();
click.MusicSource = interfaceAudio.AddComponent<AudioSource>();
click.EffectSource = interfaceAudio.AddComponent<AudioSource>();
GuiMaster_Menu menu = new GameObject("MenuGui").AddComponent<GuiMaster_Menu>();
menu.Footer = Panel("Footer");
menu.Options = Panel("Options");
menu.MusicSlider = Part<Slider>("MusicSlider");
menu.SoundSlider = Part<Slider>("SoundSlider");
menu.MusicToggle = Part<Toggle>("MusicToggle");
menu.SoundToggle = Part<Toggle>("SoundToggle");
GameObject store = new GameObject("Store");
MenuStoreMessages messages = store.AddComponent<MenuStoreMessages>();
messages.MarketWaiting = Panel("MarketWaiting");
messages.MarketCompleted = Panel("MarketCompleted");
messages.MarketError = Panel("MarketError");
messages.MarketRestoring = Panel("MarketRestoring");
messages.MarketRestoreSucceed = Panel("MarketRestoreSucceed");
messages.MarketRestoreFailed = Panel("MarketRestoreFailed");
store.AddComponent<IniStore>();
Store_Buy buy = store.AddComponent<Store_Buy>();
store.AddComponent<IniProfile>();
// The first frame runs Awake, Main and Start of every script above, and all three frames run
// FixedUpdate and Update.
Frames(3);
menu.OptionsButton();
menu.SetMusicValue(0.8f);
menu.BackOptionsButton();
// Market.Paid is never set here, so a purchase that reaches StoreInventory.BuyItem is cancelled.
buy.BuyAllLevels();
Frames(60);
Console.WriteLine("Music volume set to " + PlayerPrefs.GetFloat("VolumeM") + ", interface music at " + click.MusicSource.volume);
Console.WriteLine("Buy all levels: error panel shown " + messages.MarketError.activeSelf + ", Buyed " + PlayerPrefs.GetInt("Buyed"));
menu.PlayButton();
// If PlayButton loads through LoadLevelAsync, the name changes only on the next RunFrame, and this
// line still prints Menu.
Console.WriteLine("Play pressed: " + Application.loadedLevelName);

Console.WriteLine("== Nivel1: level audio, ball, coin, checkpoint, goal and level GUI");
Application.LoadLevel("Nivel1");
GameObject levelAudio = new GameObject("_LevelAudio") { tag = "AudioManager" };
AudioManager_Script sounds = levelAudio.AddComponent<AudioManager_Script>();
sounds.MusicSource = levelAudio.AddComponent<AudioSource>();
sounds.SoundSource = levelAudio.AddComponent<AudioSource>();
sounds.EffectSource = levelAudio.AddComponent<AudioSource>();
sounds.BallSource = levelAudio.AddComponent<AudioSource>();
sounds.MusicClips = new[] { new AudioClip() };
// SoundClips and EffectClips share one three-clip array.
sounds.SoundClips = sounds.EffectClips = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
// Bounds span the position plus or minus half of localScale, so this floor covers x -20 to 20 and
// y -1 to 0.
Collider floor = Part<Collider>("Ge_Floor");
floor.transform.localScale = new Vector3(40, 1, 1);
floor.transform.position = new Vector3(0, -0.5f, 0);
GameObject ball = new GameObject("Ball") { tag = "Player" };
ball.transform.position = new Vector3(0, 0.5f, 0);
ball.AddComponent<Rigidbody>();
// At scale 1 this box spans y 0 to 1. Raycast skips boxes that hold the ray's origin, so a
// downward ray from the ball's centre reaches the floor after 0.5 units.
Collider ballCollider = ball.AddComponent<Collider>();
ball.AddComponent<BallControl>();
ball.AddComponent<BallModifier>();
ball.AddComponent<ScriptLabel>();
CoinPickupRed coin = Part<CoinPickupRed>("Coin");
coin.coinEffect = new GameObject("CoinEffect").transform;
CheckpointScript checkpoint = Part<CheckpointScript>("Checkpoint");
EndLevelScript goal = Part<EndLevelScript>("_FinalBall");
// The collider's transform is the goal object's own, so this moves the goal to x 30.
goal.gameObject.AddComponent<Collider>().transform.position = new Vector3(30, 0.5f, 0);
goal.TouchControls = new GameObject("TouchControls");
goal.StarEffect = new GameObject("StarEffect").transform;
GuiMaster_Level gui = Part<AudioSource>("LevelGui").gameObject.AddComponent<GuiMaster_Level>();
gui.CurrentLevel = "Nivel1";
gui.ScoreText = Part<Text>("ScoreText");
gui.DeathsText = Part<Text>("DeathsText");
gui.ScoreEnd = Part<Text>("ScoreEnd");
gui.ScoreEndRed = Part<Text>("ScoreEndRed");
gui.ScoreEndBlue = Part<Text>("ScoreEndBlue");
gui.DialogPanelText = Part<Text>("DialogPanelText");
gui.DialogPanel = Panel("DialogPanel");
gui.DialogCP = Panel("DialogCP");
gui.TutorialPanel = Panel("TutorialPanel");
gui.TopPanel = new GameObject("TopPanel");
gui.EndLevelPanel = Panel("EndLevelPanel");
gui.SecondStar = Panel("SecondStar");
gui.ThirdStar = Panel("ThirdStar");
Input.SetAxis("Horizontal", 1);
for (int i = 0; i < 20; i++)
{
	// Keys clear at the end of each RunFrame, so W is pressed again before every frame, while the
	// Horizontal axis stays at 1.
	Input.PressKey(KeyCode.W);
	EngineLoop.RunFrame();
}
Console.WriteLine("Right held and W pressed: ball velocity " + ball.rigidbody.velocity + ", spin " + ball.rigidbody.angularVelocity);
// Reaches only OnTriggerEnter methods that take one parameter, and an error is logged when there
// is none.
coin.gameObject.SendMessage("OnTriggerEnter", ballCollider);
checkpoint.gameObject.SendMessage("OnTriggerEnter", ballCollider);
goal.gameObject.SendMessage("OnTriggerEnter", ballCollider);
Frames(150);
// With EndLevelPanel and SecondStar shown and ThirdStar hidden, this gives 2.
int stars = gui.ThirdStar.activeSelf ? 3 : gui.SecondStar.activeSelf ? 2 : gui.EndLevelPanel.activeSelf ? 1 : 0;
// Looks for a Nivel1/completed entry in the profile string kept in PlayerPrefs.
Console.WriteLine("Score " + gui.ScoreText.text + ", stars " + stars + ", Nivel1 completed " + MadLevelProfile.IsCompleted("Nivel1"));
