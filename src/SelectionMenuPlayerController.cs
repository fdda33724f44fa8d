/*
 * Plays a fire-breath particle effect on selection-menu characters, and asks the GameManager
 * singleton for the fire-breath sound only for the character whose name matches the selected
 * index.
 */
using UnityEngine;
using System;

public class SelectionMenuPlayerController : MonoBehaviour {

	[UnityEngine.SerializeField]
	private ParticleSystem fireBreath;

	public void throwFireBreath ()
	{
		// The sound plays only while an object tagged PlayerSelectionMenu exists and this name
		// contains the index text; other characters show particles silently.
		if (this.name.Contains (Constants.HorseIndex + 1 + "") && GameObject.FindWithTag ("PlayerSelectionMenu")) {//means this is the current player 
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.FIREBREATHSOUND);			
		}
		if (fireBreath) fireBreath.Play ();
	}
	
	public void throwFireBreathOnLevelComplete(){
		if (this.name.Contains (Constants.HorseIndex + 1 + "") && GameObject.FindWithTag ("PlayerSelectionMenu")) {//means this is the current player 
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.FIREBREATHSOUND);			
		}
		// Skipped when no effect is assigned, so the sound can still play.
		if (fireBreath) fireBreath.Play ();
	}

	public void throwFireBall ()
	{

	}
	
	public void FireBall ()
	{
	
	}
	
	public void ThrowHuman ()
	{
	
	}
	
	public void landAttack2 ()
	{
	}
	
	public void TauntFire ()
	{
	}
}
