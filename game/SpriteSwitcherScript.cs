/*
 * Loops a three-frame sprite animation. Update starts the chain Sprite1, Sprite2, Sprite3, each
 * showing one frame for FrameSpeed seconds, and a flag blocks new chains until the last step
 * clears it.
 */
using System;

[Serializable]
public class SpriteSwitcherScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.SpriteRenderer SpriteComponent;

	/// <summary>
	/// Needs at least three entries; only indexes 0 to 2 are shown.
	/// </summary>
	public UnityEngine.Sprite[] Frames;

	public float FrameSpeed;

	private bool ReloadSecuence;

	public SpriteSwitcherScript()
	{
		this.FrameSpeed = 0.5f;
	}

	public virtual void Update()
	{
		if (!this.ReloadSecuence)
		{
			UnityEngine.Debug.Log("Ok1");
			this.StartCoroutine_Auto(this.Sprite1());
		}
	}

	public virtual System.Collections.IEnumerator Sprite1()
	{
		// The flag is set before the first yield, so only one chain runs at a time. With
		// FrameSpeed 0.5, one loop lasts 1.5 s.
		this.ReloadSecuence = true;
		this.SpriteComponent.sprite = this.Frames[0];
		yield return new UnityEngine.WaitForSeconds(this.FrameSpeed);
		this.StartCoroutine_Auto(this.Sprite2());
	}

	public virtual System.Collections.IEnumerator Sprite2()
	{
		this.SpriteComponent.sprite = this.Frames[1];
		yield return new UnityEngine.WaitForSeconds(this.FrameSpeed);
		this.StartCoroutine_Auto(this.Sprite3());
	}

	public virtual System.Collections.IEnumerator Sprite3()
	{
		this.SpriteComponent.sprite = this.Frames[2];
		yield return new UnityEngine.WaitForSeconds(this.FrameSpeed);
		this.ReloadSecuence = false;
	}
}
