/*
 * Sets the font of the Text on each child's first child at start, also while in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ColorTrouble
{
    [ExecuteInEditMode]
	public class ChangeFont : MonoBehaviour
	{
		public Font font;
		void Start()
		{
			Font();

		}

		void Font()
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).GetChild(0).GetComponent<Text>().font = font;
			}
		}
	}
}
