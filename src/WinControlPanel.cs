/*
 * Control panel for the game scene. On start it restores the saved audio setting. It forwards the
 * arrow buttons to the current Player and the undo button to UndoController, restarts or leaves
 * the level, and saves the audio toggle. Move and undo buttons do nothing once GameManager marks
 * the level done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinControlPanel : MonoBehaviour
{
    [SerializeField]
    private Toggle tAudio;

    private bool audioOn;

	// Use this for initialization
	void Start ()
    {
        // The "audio" preference defaults to 1, so sound stays on until the player turns it off.
        int i = PlayerPrefs.GetInt("audio", 1);

        if(i == 0)
        {
            audioOn = false;
            tAudio.isOn = false;
            AudioManager.instance.Enable(false);
        }
        else
        {
            audioOn = true;
            tAudio.isOn = true;
            AudioManager.instance.Enable(true);
        }
    }

    public void btLeft_clicked()
    {
        if (GameManager.instance.done)
        {
            return;
        }

        GameManager.instance._player.GoLeft();
    }

    public void btRight_clicked()
    {
        if (GameManager.instance.done)
        {
            return;
        }

        GameManager.instance._player.GoRight();
    }

    public void btUp_clicked()
    {
        if (GameManager.instance.done)
        {
            return;
        }

        GameManager.instance._player.GoUp();
    }

    public void btDown_clicked()
    {
        if (GameManager.instance.done)
        {
            return;
        }

        GameManager.instance._player.GoDown();
    }

    public void btUndo_clicked()
    {
        if (GameManager.instance.done)
        {
            return;
        }

        UndoController.Undo();
    }

    public void btHelp_clicked()
    {

    }

    public void btRestart()
    {
        // Restart does not check done, so it also works from a solved level.
        GameManager.instance.Play();
    }

    public void btLevels_clicked()
    {
        GUIManager.instance.ShowSelectLevelState();
        SceneManager.LoadScene("WinLevels");
    }

    public void tAudio_clicked()
    {
        // The toggle's new state drives AudioManager and is stored as 1 or 0 for the next Start.
        audioOn = tAudio.isOn;
        AudioManager.instance.Enable(audioOn);

        if(audioOn)
        {
            PlayerPrefs.SetInt("audio", 1);
        }
        else
        {
            PlayerPrefs.SetInt("audio", 0);
        }
    }
}
