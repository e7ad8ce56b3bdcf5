/*
 * Launch pad. When an object tagged Player enters its trigger, the pad turns to face vel, moves
 * the assigned ball to the pad's starting position with zero velocity, sets BallControl.impulse,
 * then applies vel as an impulse and plays a sound. In debug mode, Start spawns
 * numOfTrajectoryPoints markers along the predicted arc.
 */
using UnityEngine;

[System.Serializable]
public class PropulsorScript : MonoBehaviour {
	private GameObject AudioManager;
	public GameObject TrajectoryPointPrefab;
	public GameObject ball;
	public Vector3 vel;
	public int numOfTrajectoryPoints;
	public BallControl ballE;
	public bool debugmode;
	private float angle;
	private Vector3 orpos;

	public PropulsorScript (){
		this.numOfTrajectoryPoints = 10;
	}
	
	public virtual void  Start (){
		AudioManager = GameObject.FindGameObjectWithTag("AudioManager");
        orpos = this.transform.position;
		if(debugmode)
		{
			// vel is applied as an impulse, so dividing by mass gives the launch velocity. For
			// example, (10,10,0) on mass 2 gives (5,5,0).
			setTrajectoryPoints(orpos, vel / ball.rigidbody.mass);
		}
    }

	public virtual void  Update (){
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		if(other.gameObject.tag == "Player")
		{
			// The pad turns to face the launch direction.
			angle = Mathf.Atan2(vel.y, vel.x) * Mathf.Rad2Deg;
			this.transform.eulerAngles = new Vector3(0, 0, angle);
			ball.transform.position = orpos;
			ball.rigidbody.velocity = Vector3.zero;
			BallControl.impulse = true;
			ThrowBall();
		}
	}
	
	public virtual void  ThrowBall (){
		ball.rigidbody.AddForce(vel, ForceMode.Impulse);
		AudioManager.SendMessage("PlaySound",2);
	}
	
	public virtual void  setTrajectoryPoints ( Vector3 pStartPosition , Vector3 pVelocity  ){
		float f = Mathf.Sqrt((pVelocity.x * pVelocity.x) + (pVelocity.y * pVelocity.y));
		float fTime = 0f;
		float fStepTime = 0.1f;
		float angle1 = Mathf.Rad2Deg * Mathf.Atan2(pVelocity.y, pVelocity.x);
		
		for(int i = 0; i < numOfTrajectoryPoints; i++)
		{
			GameObject dotObj;
			dotObj = (GameObject)Instantiate(TrajectoryPointPrefab);
			float fx = f * fTime * Mathf.Cos(angle1 * (Mathf.PI/180));
			// Points are 0.1 s apart on x = v·t·cosθ and y = v·t·sinθ − g·t²/2, with z fixed at
			// 0.125. Each marker is turned to the velocity direction at its time.
			float fy = f * fTime * Mathf.Sin(angle1 * (Mathf.PI/180)) - Physics.gravity.magnitude * fTime*fTime / 2f;
			Vector3 posObj = new Vector3 (pStartPosition.x + fx, pStartPosition.y + fy, 0.1250f);
			dotObj.transform.position = posObj;
			dotObj.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(pVelocity.y - Physics.gravity.magnitude * fTime, pVelocity.x) * Mathf.Rad2Deg);
			fTime += fStepTime;
		}
	}
}
