/*
 * Holds the player's grid cell and turns swipes or button calls into moves on GameManager's
 * WorldMap. A direction method either walks into a free cell, or steps forward and has GameManager
 * push the box ahead when the next cell is movable and the one beyond is free. Each move records a
 * character with UndoController: lower case for a walk, upper case for a push. GoTo updates the
 * map, move count, sound and tween, while GoToUndo moves without counting or sound so
 * UndoController can replay moves backwards.
 */
using DG.Tweening;
using UnityEngine;

public class Player : MonoBehaviour
{
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right,
        Unknown,
    }

    private int _indexX;
    private int _indexY;

    private Direction _direction;

    public int IndexX
    {
        get
        {
            return _indexX;
        }
    }

    public int IndexY
    {
        get
        {
            return _indexY;
        }
    }

    Tweener move;

    // Use this for initialization
    void Start()
    {

    }

    Vector3 touchPos;
    bool isTouching;
    // Update is called once per frame
    void Update()
    {
        if (GameManager.instance.done)
        {
            return;
        }

        // A new press stores its start point and re-arms the swipe. isTouching then latches after
        // one move, so a held drag gives one step per press.
        if (Input.GetMouseButtonDown(0))
        {
            touchPos = Input.mousePosition;
            isTouching = false;
        }

        if(isTouching)
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            Vector3 newTouchPos = Input.mousePosition;

            float diffX = newTouchPos.x - touchPos.x;
            float diffY = newTouchPos.y - touchPos.y;

            float abs_diffX = Mathf.Abs(diffX);
            float abs_diffY = Mathf.Abs(diffY);

            // The drag must exceed 20 pixels on either axis, and the longer axis decides the
            // direction. A drag of (30, -10) moves right and (-5, -25) moves down; equal lengths
            // fall to the vertical branch.
            if (abs_diffX > 20 || abs_diffY > 20)
            {
                isTouching = true;

                if (abs_diffX > abs_diffY)
                {
                    if (diffX > 0)
                    {
                        GoRight();
                    }
                    else
                    {
                        GoLeft();
                    }
                }
                else 
                {
                    if (diffY > 0)
                    {
                        GoUp();
                    }
                    else
                    {
                        GoDown();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Level calls this at spawn. The cell must match where the map holds the Player tile, because
    /// GoTo clears that cell when moving.
    /// </summary>
    public void SetInfo(int indexX, int indexY)
    {
        this._indexX = indexX;
        this._indexY = indexY;
    }

    

    public void GoLeft()
    {
        if (_indexX > 0)
        {
            if (GameManager.instance.world.IsFree(_indexX- 1, _indexY))
            {
                GoTo(_indexX - 1, _indexY);

                UndoController.Go('l');
            }
            else if(GameManager.instance.world.IsMovable(_indexX - 1, _indexY) && GameManager.instance.world.IsFree(_indexX - 2, _indexY))
            {
                // GoTo runs first and updates _indexX, so the MoveBox arguments read the new
                // position. The box's old cell is where the player now stands, and its new cell is
                // one further left.
                GoTo(_indexX - 1, _indexY);

                GameManager.instance.MoveBox(_indexX, _indexY, _indexX - 1, _indexY);

                UndoController.Go('L');
            }
        }
    }

    public void GoRight()
    {
        if (_indexX < GameManager.instance.world.Width - 1)
        {
            if (GameManager.instance.world.IsFree(_indexX + 1, _indexY))
            {
                GoTo(_indexX + 1, _indexY);

                UndoController.Go('r');

            }
            else if (GameManager.instance.world.IsMovable(_indexX + 1, _indexY) && GameManager.instance.world.IsFree(_indexX + 2, _indexY))
            {
                GoTo(_indexX + 1, _indexY);

                GameManager.instance.MoveBox(_indexX, _indexY, _indexX + 1, _indexY);

                UndoController.Go('R');
            }
        }
    }

    public void GoUp()
    {
        if (_indexY < GameManager.instance.world.Height - 1)
        {
            if (GameManager.instance.world.IsFree(_indexX, _indexY + 1))
            {
                GoTo(_indexX, _indexY + 1);

                UndoController.Go('u');

            }
            else if (GameManager.instance.world.IsMovable(_indexX, _indexY + 1) && GameManager.instance.world.IsFree(_indexX, _indexY + 2))
            {
                GoTo(_indexX, _indexY + 1);

                GameManager.instance.MoveBox(_indexX, _indexY, _indexX, _indexY + 1);

                UndoController.Go('U');
            }
        }
    }

    public void GoDown()
    {
        if (_indexY > 0)
        {
            if (GameManager.instance.world.IsFree(_indexX, _indexY - 1))
            {
                GoTo(_indexX, _indexY - 1);

                UndoController.Go('d');

            }
            else if (GameManager.instance.world.IsMovable(_indexX, _indexY - 1) && GameManager.instance.world.IsFree(_indexX, _indexY - 2))
            {
                GoTo(_indexX, _indexY - 1);

                GameManager.instance.MoveBox(_indexX, _indexY, _indexX, _indexY - 1);

                UndoController.Go('D');
            }
        }
    }

    public void GoTo(int indexX, int indexY)
    {
        GUIManager.instance.winGame.ShowHand(false);

        // Capping at 998 before the increment keeps the count, and the Moves text, at 999 or
        // below.
        if (GameManager.instance.totalMoves > 998)
        {
            GameManager.instance.totalMoves = 998;
        }

        float pixelsPerUnit = 2.0f;
        float spacing = 1.0f / pixelsPerUnit;

        GameManager.instance.totalMoves++;
        GUIManager.instance.winGame.SetMovesText(GameManager.instance.totalMoves);

        // Clearing the old cell and writing Player into the new one keeps layer 1 in step. On a
        // push this overwrites the Box tile, which MoveBox then writes one cell further on.
        GameManager.instance.world.SetTile(1, _indexX, _indexY, WorldMap.BlockType.Empty);
        _indexX = indexX;
        _indexY = indexY;
        GameManager.instance.world.SetTile(1, indexX, indexY, WorldMap.BlockType.Player);

        // The target is a world position built from GameManager's offsets, matching where Level
        // placed objects inside the shifted container. The tween lasts 0.2 seconds, and GoToUndo
        // uses 0.1 seconds.
        move = transform.DOMove(new Vector3(GameManager.instance.offsetX + indexX * spacing, (GameManager.instance.offsetY + indexY * spacing)), 0.2f);

        AudioManager.instance.PlayMove();
    }

    public void GoToUndo(int indexX, int indexY)
    {
        float pixelsPerUnit = 2.0f;
        float spacing = 1.0f / pixelsPerUnit;

        GameManager.instance.world.SetTile(1, _indexX, _indexY, WorldMap.BlockType.Empty);
        _indexX = indexX;
        _indexY = indexY;
        GameManager.instance.world.SetTile(1, indexX, indexY, WorldMap.BlockType.Player);

        move = transform.DOMove(new Vector3(GameManager.instance.offsetX + indexX * spacing, (GameManager.instance.offsetY + indexY * spacing)), 0.1f);
    }
}
