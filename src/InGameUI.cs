/*
 * ongamecomplete shows the complete panel, sets the key Level followed by n to 1, where n is
 * NewLevel (1 when unset), stores n + 1 as NewLevel and raises OnGameComplete if it has a handler.
 */
using System;
using UnityEngine;
using Common;

public class InGameUI : MonoBehaviour
{
	public GameObject LevelComplete;

	public void ongamecomplete()
	{
		LevelComplete.SetActive(true);

		int level = PlayerPrefs.GetInt(GameDataManager.NewLevel, 1);
		PlayerPrefs.SetInt("Level" + level, 1);
		PlayerPrefs.SetInt(GameDataManager.NewLevel, level + 1);

		if (GameEvents.OnGameComplete != null)
		{
			GameEvents.OnGameComplete(this, EventArgs.Empty);
		}
	}
}
