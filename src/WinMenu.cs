using UnityEngine;

/// <summary>
/// Each button just forwards to ElriDexHelper.
/// </summary>
public class WinMenu : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
		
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
}
