using UnityEngine;

/// <summary>
/// The level's grid in two layers: layer 1 holds walls, the player and boxes, layer 0 holds
/// targets. The map text's first line is the top row, y = Height - 1.
/// </summary>
public class WorldMap
{
    public enum BlockType
    {
        Empty,
        Wall,
        Player,
        Box,
        BoxTarget,
    }

    public int Width;
    public int Height;

    private BlockType[,,] tiles;

    /// <summary>
    /// '#' wall, '@' player, '+' player on a target, '$' box, '*' box on a target, '.' target,
    /// space floor. A short line is floor to the right.
    /// </summary>
    public void LoadMap(string name)
    {
        string[] lines = Resources.Load<TextAsset>(name).text.Split(new[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);

        Height = lines.Length;
        Width = 0;

        foreach (string line in lines)
        {
            Width = System.Math.Max(Width, line.Length);
        }

        tiles = new BlockType[2, Width, Height];

        for (int row = 0; row < Height; row++)
        {
            int y = Height - 1 - row;

            for (int x = 0; x < lines[row].Length; x++)
            {
                char ch = lines[row][x];

                if (ch == '#')
                {
                    SetTile(1, x, y, BlockType.Wall);
                }
                else if (ch == '@' || ch == '+')
                {
                    SetTile(1, x, y, BlockType.Player);
                }
                else if (ch == '$' || ch == '*')
                {
                    SetTile(1, x, y, BlockType.Box);
                }

                if (ch == '.' || ch == '+' || ch == '*')
                {
                    SetTile(0, x, y, BlockType.BoxTarget);
                }
            }
        }
    }

    public BlockType GetTile(int layer, int x, int y)
    {
        // A cell outside the map counts as a wall, so it is never free.
        if (x < 0 || y < 0 || x >= Width || y >= Height)
        {
            return BlockType.Wall;
        }

        return tiles[layer, x, y];
    }

    public void SetTile(int layer, int x, int y, BlockType type)
    {
        tiles[layer, x, y] = type;
    }

    public bool IsFree(int x, int y)
    {
        return GetTile(1, x, y) == BlockType.Empty;
    }

    public bool IsMovable(int x, int y)
    {
        return GetTile(1, x, y) == BlockType.Box;
    }

    public bool IsBoxTarget(int x, int y)
    {
        return GetTile(0, x, y) == BlockType.BoxTarget;
    }
}
