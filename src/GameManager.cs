/*
 * Holds shared game flags and counters; Awake publishes this instance in _gameManager, and Start
 * sets GameStarted.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager _gameManager;

	public bool GameStarted;
	public bool CanFire;
	public int CurrentStep;
	public int CurrentObstaclestoDestroy;

	void Awake()
	{
		_gameManager = this;
	}

	void Start()
	{
		GameStarted = true;
	}
}
