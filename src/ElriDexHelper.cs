using UnityEngine;

/// <summary>
/// Singleton for cross-promotion ads, more games, and the store and social pages.
/// </summary>
public class ElriDexHelper : MonoBehaviour
{
    [SerializeField]
    private string rateURL;
    [SerializeField]
    private string likeURL;

    public static ElriDexHelper instance = null;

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

    // Use this for initialization
    void Start()
    {
        Ads.instance.CacheMoreApps();
    }

    public void CrossPromotion()
    {
        Ads.instance.CheckForCrossPromotionAds();
    }

    public void MoreGames()
    {
        Ads.instance.ShowMoreApps();
    }

    public void Rate()
    {
        Application.OpenURL(rateURL);
    }

    public void Like()
    {
        Application.OpenURL(likeURL);
    }
}
