/*
 * Game HUD that shows the level, moves and boxes counters, plus a looping hint hand that slides
 * across the screen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WinGame : MonoBehaviour
{
    public Text txtLevel;
    public Text txtMoves;
    public Text txtBoxes;

    public Transform hand;

    Tween t;

	// Use this for initialization
	void Start ()
    {
        // The hand stays hidden until GameManager shows it on the first level of the first zone.
        hand.gameObject.SetActive(false);
    }

    public void SetLevelText(int value)
    {
        txtLevel.text = string.Format("Level : {0}",value);
    }

    public void SetMovesText(int value)
    {
        txtMoves.text = string.Format("Moves : {0}", value);
    }

    public void SetBoxesText(int value, int max)
    {
        txtBoxes.text = string.Format("Boxes : {0}/{1}", value, max);
    }

    

    public void ShowHand(bool show)
    {
        if (show)
        {
            hand.gameObject.SetActive(show);
            hand.localPosition = new Vector3(-80, hand.localPosition.y);
            // The hand starts at x = -80 and moves to 80 in one second, restarting forever. Hiding
            // kills this tween before deactivating the hand.
            t = hand.DOLocalMoveX(80, 1).SetLoops(-1, LoopType.Restart);
        }
        else
        {
            t.Kill();
            hand.gameObject.SetActive(show);
        }
    }


}
