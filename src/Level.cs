/*
 * Builds the scene for one map by loading a WorldMap from the given resource path and scanning
 * every cell. Walls and the player go under GameManager's objects container, boxes under its box
 * container and target markers under its target container. Layer 1 of the map holds walls, the
 * player and boxes, while layer 0 holds targets, so one cell can carry both a box and a target.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    public WorldMap world;

	// Use this for initialization
	void Start ()
    {

    }

    public void InitLevel(string level)
    {
        world = new WorldMap();

        world.LoadMap(level);


        int width = world.Width ;
        int height = world.Height ;

        float pixelsPerUnit = 2.0f;
        // Tiles are half a unit apart, so cell (i, j) lands at (0.5 * i, 0.5 * j) before
        // GameManager shifts the containers.
        float spacing = 1.0f / pixelsPerUnit;
        float offset = 0;

        for (int i = width - 1; i >= 0; i--)
        {
            for (int j = height - 1; j >= 0; j--)
            {

                WorldMap.BlockType tile = world.GetTile(1, i, j);

                if (tile == WorldMap.BlockType.Wall)
                {
                    GameObject _wall = Instantiate(GameManager.instance.wallPrefab);

                    _wall.transform.localPosition = new Vector3(spacing * i - offset, spacing * j - offset);
                    _wall.transform.SetParent(GameManager.instance.objects.transform);
                }
                else if(tile == WorldMap.BlockType.Player)
                {
                    GameObject _player = Instantiate(GameManager.instance.playerPrefab, new Vector3(spacing * i - offset, spacing * j - offset), Quaternion.identity);

                    _player.GetComponent<Player>().SetInfo(i, j);
                    _player.transform.SetParent(GameManager.instance.objects.transform);

                    GameManager.instance._player = _player.GetComponent<Player>();
                }
                else if (tile == WorldMap.BlockType.Box)
                {
                    GameObject _box = Instantiate(GameManager.instance.boxPrefab, new Vector3(spacing * i - offset, spacing * j - offset), Quaternion.identity);

                    _box.transform.SetParent(GameManager.instance.box.transform);

                    Box _boxScript = _box.GetComponent<Box>();
                    // This is the same Width * y + x ID that GameManager.MoveBox uses to find the
                    // box later.
                    int id = world.Width * j + i;
                    _boxScript.ID = id;

                    GameManager.instance.boxs.Add(_boxScript);



                    tile = world.GetTile(0, i, j);

                    // A box placed on a target at load already counts toward totalBoxes and starts
                    // in its Hot state.
                    if (tile == WorldMap.BlockType.BoxTarget)
                    {
                        _boxScript.Hot();
                        GameManager.instance.totalBoxes++;
                    }

                }

                tile = world.GetTile(0, i, j);

                if (tile == WorldMap.BlockType.BoxTarget)
                {
                    GameObject _target = Instantiate(GameManager.instance.targetPrefab, new Vector3(spacing * i - offset, spacing * j - offset), Quaternion.identity);

                    _target.transform.SetParent(GameManager.instance.target.transform);
                }
            }


        }

	}
}
