/*
 * Keeps a static history of up to 200 move characters from Player and replays the latest one in
 * reverse. Undo moves the player back one cell with GoToUndo. For an upper-case push it also calls
 * UndoBox, which pulls the box from the cell ahead into the cell the player just left and adjusts
 * the target count and Boxes text. GameManager calls Clear when a level starts, so the history
 * never crosses levels.
 */
using System.Collections.Generic;
using UnityEngine;

public class UndoController
{
    /// <summary>
    /// Lower case u, d, l and r are walks, and upper case are pushes, as Player's direction methods
    /// write them.
    /// </summary>
    static List<char> moveList = new List<char>();

    public static void UndoBox(int oldIndexX, int oldIndexY, int newIndexX, int newIndexY)
    {
        Box _currBox = null;

        // This uses the same Width * y + x ID scheme as GameManager.MoveBox.
        int oldId = GameManager.instance.world.Width * oldIndexY + oldIndexX;

        foreach (Box _box in GameManager.instance.boxs)
        {
            if (_box.ID == oldId)
            {
                _currBox = _box;
                break;
            }
        }

        if (_currBox != null)
        {
            _currBox.GoTo(newIndexX, newIndexY);

            int id = GameManager.instance.world.Width * newIndexY + newIndexX;
            _currBox.ID = id;

            GameManager.instance.world.SetTile(1, oldIndexX, oldIndexY, WorldMap.BlockType.Empty);
            GameManager.instance.world.SetTile(1, newIndexX, newIndexY, WorldMap.BlockType.Box);

            // The target bookkeeping mirrors MoveBox: entering a target adds one and leaving one
            // subtracts one.
            if (GameManager.instance.world.IsBoxTarget(newIndexX, newIndexY))
            {
                GameManager.instance.totalBoxes++;
                GUIManager.instance.winGame.SetBoxesText(GameManager.instance.totalBoxes, GameManager.instance.boxs.Count);
               _currBox.Hot();

            }
            else
            {
                GUIManager.instance.winGame.SetBoxesText(GameManager.instance.totalBoxes, GameManager.instance.boxs.Count);
                _currBox.Cool();
            }

            if (GameManager.instance.world.IsBoxTarget(oldIndexX, oldIndexY))
            {
                GameManager.instance.totalBoxes--;

                GUIManager.instance.winGame.SetBoxesText(GameManager.instance.totalBoxes, GameManager.instance.boxs.Count);
            }

            
        }
    }


    public static void Undo()
    {
        if (moveList.Count > 0)
        {
            

            char ch = moveList[moveList.Count - 1];
            moveList.RemoveAt(moveList.Count - 1);

            // These are the player's current cell, and each case moves it opposite to the recorded
            // direction. After 'U', a player at (4, 5) returns to (4, 4) and the box at (4, 6)
            // comes back to (4, 5).
            int i = GameManager.instance._player.IndexX;
            int j = GameManager.instance._player.IndexY;

            GameManager.instance.totalMoves -= 1;
            GUIManager.instance.winGame.SetMovesText(GameManager.instance.totalMoves);

            switch (ch)
            {
                case 'u':
                    GameManager.instance._player.GoToUndo(i, j - 1);
                    break;
                case 'U':
                    GameManager.instance._player.GoToUndo(i, j - 1);
                    // GoToUndo runs first and empties the player's cell, then UndoBox writes Box
                    // into that cell.
                    UndoBox(i, j + 1, i, j);
                    break;

                // di xuong
                case 'd':
                    GameManager.instance._player.GoToUndo(i, j + 1);
                   
                    break;
                case 'D':
                    GameManager.instance._player.GoToUndo(i, j + 1);
                    UndoBox(i, j - 1, i, j);
                    break;

                // di sang phai
                case 'r':
                    GameManager.instance._player.GoToUndo(i - 1, j);
                  
                    break;
                case 'R':
                    GameManager.instance._player.GoToUndo(i - 1, j);
                    UndoBox(i + 1, j, i, j);
                    break;

                // di qua trai
                case 'l':
                    GameManager.instance._player.GoToUndo(i + 1, j);
                  
                    break;
                case 'L':
                    GameManager.instance._player.GoToUndo(i + 1, j);
                    UndoBox(i - 1, j, i, j);
                    break;
                default: break;
            }
        }
    }

    public static void Go(char ch)
    {
        // gioi han so luong save
        if (moveList.Count > 199)
        {
            // Once 200 entries are held, the oldest is dropped before adding, so only the last 200
            // moves can be undone.
            moveList.RemoveAt(0);
        }

        moveList.Add(ch);
    }

    public static void Clear()
    {
        moveList.Clear();
    }

}
