using UnityEngine.UI;

/// <summary>
/// An item of the level list: a button that carries its level index and the texts it shows.
/// </summary>
public class ButtonEX : Button
{
    public int ID;

    public Text txtLevel;
    public Text txtSize;
    public Toggle tDone;
    public Text txtBest;
}
