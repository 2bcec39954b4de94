using UnityEngine;

namespace Common
{
	public class GameDataManager : MonoBehaviour
	{
		// The newest unlocked level, counted from 1.
		public const string NewLevel = "NewLevel";

		public static GameDataManager instance;

		// Each level's scene number; index 0 is unused.
		public int[] levelData;

		void Awake()
		{
			instance = this;
		}
	}
}
