/*
 * Level list for the current zone. InitLevels removes every list entry after the first and
 * rebuilds the rest from ZoneManager's level infos, while the first level's entry is refreshed
 * through ItemLevel itself. Each entry's ButtonEX carries its level index, which btPlay_clicked
 * writes to ZoneManager before loading the game scene. After a win, CurrentLevelDone updates the
 * entry at the current index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class WinLevels : MonoBehaviour
{
    [SerializeField]
    private VerticalLayoutGroup levelList;
    [SerializeField]
    private GameObject ItemLevel;

	// Use this for initialization
	void Start ()
    {

    }

    public void InitLevels()
    {
        int n = levelList.transform.childCount;

        for (int i = 1; i < n; i++)
        {
            Destroy(levelList.transform.GetChild(i).gameObject);
        }

        Init();

    }

    void Init()
    {
        Vector3 scale = transform.lossyScale;

        int n = ZoneManager.instance.currentZoneInfo.numLevel;

        ZoneManager.LevelInfo lInfo = null;

        // Clones start at index 1 because ItemLevel shows level 0. Each clone shows its one-based
        // level number, its info text, its done toggle and its best score.
        for (int i = 1; i < n; i++)
        {
            lInfo = ZoneManager.instance.levelInfos[i];

            GameObject item = Instantiate(ItemLevel);

            ButtonEX b = item.GetComponent<ButtonEX>();
            b.ID = i;
            b.txtLevel.text = (i + 1).ToString();
            b.txtSize.text = lInfo.info;
            b.tDone.isOn = lInfo.done;

            // A best of 999 is shown as an empty field.
            if (lInfo.best == 999)
            {
                b.txtBest.text = string.Empty;
            }
            else
            {
                b.txtBest.text = lInfo.best.ToString();
            }


            item.transform.localScale = new Vector3(scale.x, scale.y, 1);
            item.transform.SetParent(levelList.transform);
        }

        lInfo = ZoneManager.instance.levelInfos[0];
        ButtonEX bb = ItemLevel.GetComponent<ButtonEX>();
        
        bb.tDone.isOn = lInfo.done;

            if (lInfo.best == 999)
            {
                bb.txtBest.text = string.Empty;
            }
            else
            {
            bb.txtBest.text = lInfo.best.ToString();
            }
        
    }
	
    
    

    public void btPlay_clicked(GameObject sender)
    {
        GUILevels.instance.ShowLoading();
        ButtonEX b = sender.GetComponent<ButtonEX>();
        ZoneManager.instance.currentLevelIndex = b.ID;

        GUIManager.instance.ShowGameState();
        SceneManager.LoadScene("Game");
    }

    public void btBack_clicked()
    {
        SceneManager.LoadScene("WinMain");
        GUIManager.instance.ShowHomeState();

    }

    public void CurrentLevelDone()
    {
        // This lookup needs child order to match level index, which holds when the first child is
        // ItemLevel and the clones follow in order.
        GameObject item = levelList.transform.GetChild(ZoneManager.instance.currentLevelIndex).gameObject;
        ButtonEX b = item.GetComponent<ButtonEX>();
        b.tDone.isOn = ZoneManager.instance.levelInfos[ZoneManager.instance.currentLevelIndex].done;
        b.txtBest.text = GameManager.instance.best.ToString();
    }
}
