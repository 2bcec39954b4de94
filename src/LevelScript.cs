/*
 * Each frame, a set ReachedNext is cleared, i becomes CurrentStep - 1 and firing is allowed; then,
 * once the game has started with the tank idle, no obstacles left and steps remaining, the tank is
 * marked moving and MovePlayer.Move(1) starts.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour
{
	// Two waypoints a stop: stop k drives through Positions[2k] to Positions[2k+1].
	public Transform[] Positions;
	public int StepsInLevel;
	public int i;
	public bool ReachedNext;
	public Renderer[] ringMaterials;
	public GameObject ConfetiEffect;

	void Update()
	{
		GameManager game = GameManager._gameManager;
		PlayerController player = FindObjectOfType<PlayerController>();

		if (ReachedNext)
		{
			ReachedNext = false;
			i = game.CurrentStep - 1;
			game.CanFire = true;
		}

		if (game.GameStarted && !player.IsMoving && game.CurrentObstaclestoDestroy <= 0 && game.CurrentStep < StepsInLevel)
		{
			player.IsMoving = true;
			StartCoroutine(player.movePlayer.Move(1));
		}
	}
}
