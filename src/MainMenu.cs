/*
 * Drives the start menu. On start it shows the main panel and hides level selection. It can wipe
 * or unlock saved progress, then numbers each level button under LevelParent and locks or unlocks
 * it from the PlayerPrefs keys "Level0", "Level1" and so on. The Play button and the level buttons
 * both map a level number through Common.GameDataManager.instance.levelData to a scene named
 * "Level" plus that entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenu : MonoBehaviour
{
    public RectTransform Menu;
    public RectTransform LevelSelection;
    public GameObject LevelParent;
    public bool clear;
    public bool showAll;

	// Use this for initialization
	void Start ()
    {
        Menu.gameObject.SetActive(true);
        LevelSelection.gameObject.SetActive(false);

        // clear wipes every saved PlayerPrefs key before the first level is marked open, so the
        // menu starts from fresh progress.
        if(clear)
        {
            PlayerPrefs.DeleteAll();
        }

        // Keys are zero-based while button labels are one-based: child 0 reads key "Level0" and
        // shows "1".
        PlayerPrefs.SetInt("Level0", 1);

        for (int i = 0; i < LevelParent.transform.childCount; i++)
        {
            if(showAll)
            {
                PlayerPrefs.SetInt("Level"+i,1);
            }
            
            // The button's name becomes its one-based number, which LevelPlay later parses back
            // into an index for levelData.
            LevelParent.transform.GetChild(i).name = (i+1).ToString();
            LevelParent.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = "" + (i+1);

            // Open levels hide the button's second child and become clickable; the others are
            // disabled with that child shown.
            if (PlayerPrefs.GetInt("Level" + i) > 0)
            {
                LevelParent.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                LevelParent.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
            else
            {
                LevelParent.transform.GetChild(i).GetComponent<Button>().interactable = false;
                LevelParent.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
            }
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void PlayButton()
    {
        // Reads the level saved under the key named by NewLevel, defaulting to 1 when nothing is
        // stored.
        int lvl = PlayerPrefs.GetInt(Common.GameDataManager.NewLevel , 1);
        string name = "Level" + Common.GameDataManager.instance.levelData[lvl];
        SceneManager.LoadScene(name);
    }

    public void BackButton()
    {
        LevelSelection.gameObject.SetActive(false);
        Menu.gameObject.SetActive(true);
    }

    public void LevelPlay()
    {
        // The clicked button's name was set in Start. For example, the third button is named "3",
        // so levelData[3] is used even though its unlock key was "Level2".
        string buttonName = EventSystem.current.currentSelectedGameObject.name;
        string name = "Level" + Common.GameDataManager.instance.levelData[int.Parse(buttonName)];
        SceneManager.LoadScene(name);
    }

    public void Privacy()
    {
        Application.OpenURL("https://privacy.example");
    }
}
