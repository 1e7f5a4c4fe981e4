/*
 * Holds the five game panels and switches them with SetActive for the home, level-select and game
 * screens. The first instance becomes the shared one and survives scene loads, and any later copy
 * destroys its own object. Each state method changes only some of the panels, so the others keep
 * whatever state they had.
 */
using UnityEngine;

/// <summary>
/// Singleton that holds the UI panels and switches them for the home, level select and game states.
/// </summary>
public class GUIManager : MonoBehaviour
{
    public WinZones winZones;
    public WinLevels winLevels;
    public WinGame winGame;
    public WinControlPanel winControlPanel;
    public WinOver winOver;

    public static GUIManager instance = null;

    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
            Destroy(gameObject);
    }

    public void ShowHomeState()
    {
        // winZones is left unchanged here.
        winLevels.gameObject.SetActive(false);
        winGame.gameObject.SetActive(false);
        winControlPanel.gameObject.SetActive(false);
        winOver.gameObject.SetActive(false);
    }

    public void ShowSelectLevelState()
    {
        winLevels.gameObject.SetActive(true);
        winZones.gameObject.SetActive(false);
        winGame.gameObject.SetActive(false);
        winControlPanel.gameObject.SetActive(false);
        winOver.gameObject.SetActive(false);
    }

    public void ShowGameState()
    {
        // The control and over panels are left as they are; ShowWinControlPanel and ShowWinOver
        // set them.
        winLevels.gameObject.SetActive(false);
        winGame.gameObject.SetActive(true);
    }

    public void ShowWinControlPanel(bool show)
    {
        winControlPanel.gameObject.SetActive(show);
    }

    public void ShowWinOver(bool show)
    {
        winOver.UpdateInfo();
        winOver.Show(show);
    }
}
