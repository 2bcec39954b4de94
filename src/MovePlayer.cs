/*
 * Moves the player along LevelScript's Positions array, two waypoints per call to the Move
 * coroutine, and spins children 1 to 4 of the animated child each frame. While
 * PlayerController.IsMoving is set and firing is blocked, LateUpdate turns the player toward the
 * current waypoint. After both legs, Move flags LevelScript.ReachedNext, clears IsMoving and
 * advances GameManager.CurrentStep.
 */
using UnityEngine;
using System.Collections;

public class MovePlayer : MonoBehaviour 
{
	public int Index;
	public Transform[] Pos;
	public float damping = 6.0f;


	// Use this for initialization
	void Start ()
	{
		Pos = FindObjectOfType<LevelScript> ().Positions;	
	}


	public IEnumerator Move(float delay)
	{
		float moveTime = 0.0f;
		Transform tank = GetComponentInChildren<Animator> ().transform;
		tank.GetComponent<Animator> ().enabled = false;
		yield return new WaitForSeconds(delay);


		if (Index < FindObjectOfType<MovePlayer> ().Pos.Length) 
		{
			GameManager._gameManager.CanFire = false;

			// On step 0 Index is not advanced first. For example, step 0 visits waypoints 0 then
			// 1, and step 1 visits 2 then 3.
			if (GameManager._gameManager.CurrentStep > 0)
				Index++;
			
			LeanTween.move (this.gameObject, Pos [Index].position, 1);

			// Each leg runs about one second of frames, matching the one-second tween.
			while(moveTime < 1)
			{
				for (int i = 1; i < 5; i++) 
				{
					tank.GetChild (i).Rotate (-5, 0, 0);
				}


				moveTime += Time.deltaTime;
				yield return null;
			}

			Index++;
			LeanTween.move (this.gameObject, Pos [Index].position, 1);
			moveTime = 0.0f;
			while(moveTime < 1)
			{
				for (int i = 1; i < 5; i++) 
				{
					tank.GetChild (i).Rotate (-5, 0, 0);
				}
				

				moveTime += Time.deltaTime;
				yield return null;
			}

			FindObjectOfType<LevelScript> ().ReachedNext = true;
			GetComponent<PlayerController>().IsMoving = false;
			GameManager._gameManager.CurrentStep++;
			tank.GetComponent<Animator> ().enabled = true;

		}


		

	}

	void LateUpdate() 
	{
		if (GetComponent<PlayerController> ().IsMoving && !FindObjectOfType<GameManager> ().CanFire) 
		{
			Quaternion rotation = Quaternion.LookRotation (Pos [Index].position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * damping);
		}
	}
}
