using DG.Tweening;
using UnityEngine;

/// <summary>
/// A pushable box. ID is Width * y + x of its cell; GameManager and UndoController rewrite it after
/// every move. It is drawn hot on a target and cool elsewhere.
/// </summary>
public class Box : MonoBehaviour
{
    public int ID;

    public Sprite hot;
    public Sprite cool;

    /// <summary>
    /// Same placement as Player.GoTo.
    /// </summary>
    public void GoTo(int indexX, int indexY)
    {
        float pixelsPerUnit = 2.0f;
        float spacing = 1.0f / pixelsPerUnit;

        transform.DOMove(new Vector3(GameManager.instance.offsetX + indexX * spacing, GameManager.instance.offsetY + indexY * spacing), 0.2f);
    }

    public void Hot()
    {
        GetComponent<SpriteRenderer>().sprite = hot;
    }

    public void Cool()
    {
        GetComponent<SpriteRenderer>().sprite = cool;
    }
}
