/*
 * Watches TreasureHealth and, once it reaches zero or below, plays a one-time ending. The sequence
 * whitens LevelScript's last ring material, hops the object up and down, detaches it and tweens
 * TrunkDoor open. It then faces the player, swaps the two diamond objects and shows confetti. Two
 * seconds later it reports completion to InGameUI and plays "Win".
 */
using UnityEngine;
using System.Collections;

public class Treasure : MonoBehaviour 
{

	public int TreasureHealth;
	bool Complete;

	public int DiamondToEarn;
	public GameObject DiamondObj;
	public GameObject DiamondObj2;
	public GameObject TrunkDoor;

	// Use this for initialization
	void Start () 
	{
		DiamondObj.SetActive (false);
		DiamondObj2.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!Complete && TreasureHealth <= 0) 
		{
			// Set before starting so the sequence runs once, even though health stays at or below
			// zero on later frames.
			Complete = true;

			StartCoroutine (FinalAct ());
		}
	}

	IEnumerator FinalAct()
	{
		FindObjectOfType<LevelScript> ().ringMaterials [FindObjectOfType<LevelScript> ().ringMaterials.Length - 1].material.color = Color.white;

		// Rises 10 units over one second, then drops back in 0.2 seconds with an ease-in; the
		// waits match the tween lengths.
		LeanTween.moveLocalY (this.gameObject, transform.localPosition.y+10, 1);
		yield return new WaitForSeconds (1);
		LeanTween.moveLocalY (this.gameObject, transform.localPosition.y-10, .2f).setEaseInQuad();
		yield return new WaitForSeconds (.2f);

		transform.parent = null;
		LeanTween.rotateX (TrunkDoor, transform.localEulerAngles.x - 90, 1);
		Quaternion rotation = Quaternion.LookRotation (FindObjectOfType<PlayerController>().transform.position - transform.position);
		// A Slerp with t of 1 snaps straight to facing the player.
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, 1);
		yield return new WaitForSeconds (1);
		DiamondObj.SetActive (true);
		DiamondObj2.SetActive (false);
		FindObjectOfType<LevelScript> ().ConfetiEffect.SetActive (true);
		yield return new WaitForSeconds (2);
		FindObjectOfType<InGameUI>().ongamecomplete();
		SoundManager._soundManager.play ("Win");
	}
}
