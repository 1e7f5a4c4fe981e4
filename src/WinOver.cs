/*
 * Level-complete window. UpdateInfo fills in moves and best from GameManager, and the buttons hide
 * the window and then replay, advance or go back a level. Show slides the window down from y = 800
 * into place and sets which buttons can be pressed. Hiding slides it back up and deactivates it
 * when the tween ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinOver : MonoBehaviour
{
    [SerializeField]
    private Text txtMove;
    [SerializeField]
    private Text txtBest;

    [SerializeField]
    private Button btReplay;
    [SerializeField]
    private Button btNext;
    [SerializeField]
    private Button btLevels;
    
    // Use this for initialization
    void Start ()
    {
		
	}

    public void UpdateInfo()
    {
        txtMove.text = "Moves : " + GameManager.instance.totalMoves;
        txtBest.text = "Best : " + GameManager.instance.best;
    }

    public void btReplay_clicked()
    {
        GameManager.instance.Play();

        Show(false);
    }

    public void btNext_clicked()
    {
        // The window starts sliding away before NextLevel, which does nothing on the last level.
        Show(false);

        GameManager.instance.NextLevel();
    }

    public void btLevels_clicked()
    {
        
    }

    public void btPrev_clicked()
    {
        Show(false);

        GameManager.instance.PrevLevel();
    }

    public void Show(bool show)
    {
        if (show)
        {
            gameObject.SetActive(true);

            transform.localPosition = new Vector3(0, 800);

            transform.DOLocalMoveY(0, 0.4f);

            // On the first level btLevels is disabled, and on the last level btNext is; in between
            // both are enabled.
            if (ZoneManager.instance.currentLevelIndex == 0)
            {
                btLevels.interactable = false;

                btNext.interactable = true;
            }
            else if(ZoneManager.instance.currentLevelIndex == ZoneManager.instance.currentZoneInfo.numLevel - 1)
            {
                btNext.interactable = false;

                btLevels.interactable = true;
            }
            else
            {
                btNext.interactable = true;

                btLevels.interactable = true;
            }
        }
        else
        {
            gameObject.SetActive(true);

            Tweener t = transform.DOLocalMoveY(800, 0.4f);

            t.OnComplete(_ShowOff);
        }
    }

    void _ShowOff()
    {
        gameObject.SetActive(false);
    }



}
