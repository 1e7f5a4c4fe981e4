/*
 * Zone selection window. Start loads the zone data and fills in each zone's level count and
 * cleared percentage, and UpdateInfo refreshes the current zone's percentage after a win. Go loads
 * the chosen zone's levels and switches to the level list scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinZones : MonoBehaviour
{
    public Toggle[] paging;

    public Text[] txtLevels;
    public Text[] txtCleared;

	// Use this for initialization
	void Start ()
    {
        ZoneManager.instance.LoadZones();

        for (int i = 0; i < ZoneManager.instance.Zones.Count; i++)
        {
            txtLevels[i].text = ZoneManager.instance.Zones[i].numLevel + " Levels";

            // The percentage is an integer, truncated. For example, 7 of 30 cleared gives 700 / 30
            // = 23.33, shown as 23%.
            int percent = (int)(ZoneManager.instance.Zones[i].cleared * 100f / ZoneManager.instance.Zones[i].numLevel);

            txtCleared[i].text = string.Format("{0}%\nCleared", percent);
        }

    }

    public void UpdateInfo()
    {
        int value = (int)(ZoneManager.instance.currentZoneInfo.cleared * 100f / ZoneManager.instance.currentZoneInfo.numLevel);

        txtCleared[ZoneManager.instance.currentZoneIndex].text = string.Format("{0}%\nCleared", value);
    }

    public void btGo_clicked()
    {
        // The first toggle that is on picks the zone; if none is on, zone 0 is used.
        int i = 0;

        for(int j = 0; j < paging.Length; j++)
        {
            if(paging[j].isOn)
            {
                i = j;
                break;
            }
        }

        WinMain.instance.ShowLoading();
        GUIManager.instance.ShowSelectLevelState();

        // The zone is loaded before InitLevels so the list is built from that zone's level infos.
        ZoneManager.instance.LoadZone(i);
        GUIManager.instance.winLevels.InitLevels();


        SceneManager.LoadScene("WinLevels");
    }

    public void btHome_clicked()
    {
        Show(false);
        WinMain.instance.Show(true);
    }

    public void Show(bool show)
    {
        if (show)
        {
            gameObject.SetActive(true);

            transform.localPosition = new Vector3(0, 800);

            transform.DOLocalMoveY(-50, 0.4f);
        }
        else
        {
            gameObject.SetActive(true);

            transform.DOLocalMoveY(800, 0.4f).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
    }
}
