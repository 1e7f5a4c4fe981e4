using UnityEngine;

/// <summary>
/// Singleton of the WinLevels scene: its loading screen.
/// </summary>
public class GUILevels : MonoBehaviour
{
    [SerializeField]
    private GameObject loading;

    public static GUILevels instance = null;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    public void ShowLoading()
    {
        loading.SetActive(true);
    }
}
