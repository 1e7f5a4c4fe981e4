/*
 * Main menu. On start it shows a splash for two seconds and then fades it out, and it slides the
 * play button, logo and menu in or out. Pressing play hides this menu and slides in the zone
 * window, and WinZones calls Show(true) to bring the menu back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WinMain : MonoBehaviour
{
    [SerializeField]
    private Button btPlay;
    [SerializeField]
    private GameObject logo;
    [SerializeField]
    private GameObject winMenu;
    [SerializeField]
    private GameObject loading;
    [SerializeField]
    private CanvasGroup splash;

    public static WinMain instance = null;

	// Use this for initialization
	void Awake ()
    {
        instance = this;
    }

    void Start()
    {
        ElriDexHelper.instance.CrossPromotion();

        splash.gameObject.SetActive(true);
        StartCoroutine(_ShowSplash());
    }

    public IEnumerator _ShowSplash()
    {
        yield return new WaitForSeconds(2);

        splash.alpha = 1;

        float time = 1;

        // Alpha follows the remaining time, dropping from 1 to 0 over about one second of frames
        // before the splash is deactivated.
        while(time > 0)
        {
            time -= Time.deltaTime;

            splash.alpha = time;

            yield return null;
        }

        

        splash.gameObject.SetActive(false);
    }

    public void btPlay_clicked()
    {
        btPlay.gameObject.SetActive(false);

        GUIManager.instance.winZones.Show(true);

        Show(false);
    }

    public void btRate_clicked()
    {
        ElriDexHelper.instance.Rate();
    }

    public void btLike_clicked()
    {
        ElriDexHelper.instance.Like();
    }

    public void btMoreGames_clicked()
    {
        ElriDexHelper.instance.MoreGames();
    }

    public void Show(bool show)
    {
        if (show)
        {
            btPlay.gameObject.SetActive(true);
            winMenu.SetActive(true);

            // The play button is placed off to the right at x = 480 and slides to the centre in
            // 0.2 seconds.
            btPlay.transform.localPosition = new Vector3(480, -100);
            btPlay.transform.DOLocalMoveX(0, 0.2f);

            logo.transform.DOLocalMoveY(158, 0.2f);

            winMenu.transform.DOLocalMoveY(-320, 0.4f);
        }
        else
        {
            // Both parts are activated before tweening out so the slide is visible. Each one
            // deactivates itself only when its tween completes.
            btPlay.gameObject.SetActive(true);
            winMenu.SetActive(true);

            btPlay.transform.DOLocalMoveX(480, 0.2f).OnComplete(() =>
            {
                btPlay.gameObject.SetActive(false);
            });
            logo.transform.DOLocalMoveY(240, 0.2f);

            winMenu.transform.DOLocalMoveY(-600, 0.4f).OnComplete(() =>
            {
                winMenu.SetActive(false);
            });
        }
    }

    public void ShowLoading()
    {
        loading.SetActive(true);
    }
}
