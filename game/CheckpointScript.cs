using UnityEngine;

[System.Serializable]
public class CheckpointScript : MonoBehaviour
{
	public bool StarterPoint;
	
	private GameObject AudioManager;
	private bool CheckpointDone;
	
	
	public void Start() 
	{
		// Cached once here, and OnTriggerEnter relies on it, so a scene without the tag leaves it
		// null.
		AudioManager = GameObject.FindGameObjectWithTag("AudioManager");
	}
	
	
	public void OnTriggerEnter(Collider col) 
	{
		// Starter points never fire, and CheckpointDone limits each checkpoint to one firing, on
		// the first Player entry.
		if (!StarterPoint && !CheckpointDone && col.tag == "Player") 
		{
			AudioManager.SendMessage("PlayEffect",2);
			GuiMaster_Level.CheckpointDialogTrigger = true;
			CheckpointDone = true;
		}
	}
}
