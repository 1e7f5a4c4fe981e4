/*
 * Runs one puzzle level at a time. Play tears down the previous level's objects and schedules
 * InitLevel, which builds a fresh Level, reads its WorldMap and centres the three container
 * objects on it. Player moves call MoveBox, which finds the pushed Box by its grid ID, updates the
 * map and the count of boxes on targets, and calls GameOver once every box sits on a target.
 * Level, Player, UndoController and the UI windows reach the shared map, offsets, box list and
 * counters through the static instance, which is set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public int maxMoves;
    public int totalMoves;
    public int totalBoxes;
    public int best;
    public int zone;

    public GameObject playerPrefab;
    public GameObject wallPrefab;
    public GameObject targetPrefab;
    public GameObject boxPrefab;

    public GameObject level;
    private GameObject currentLevel;

    public Level levelScript;

    public Player _player;
    public GameObject objects;
    public GameObject box;
    public GameObject target;

    public float offsetX;
    public float offsetY;

    public WorldMap world;

    public List<Box> boxs;

    public static GameManager instance = null;

    public bool done;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        GUIManager.instance.ShowWinControlPanel(true);
        Play();
    }

    public void Play()
    {
        Ads.instance.CheckForAds();

        if (currentLevel != null)
        {
            Destroy(currentLevel);
        }

        foreach (Transform trans in objects.transform)
        {
            Destroy(trans.gameObject);
        }

        foreach (Transform trans in target.transform)
        {
            Destroy(trans.gameObject);
        }

        foreach (Transform trans in box.transform)
        {
            Destroy(trans.gameObject);
        }

        if (_player != null)
        {
            Destroy(_player);

        }

        // InitLevel runs 0.1 seconds later instead of directly. Unity removes destroyed objects at
        // the end of the frame, so the delay lets the old children leave the containers before the
        // new level adds its own.
        Invoke("InitLevel", 0.1f);

    }

    void InitLevel()
    {
        done = false;

        totalMoves = 0;
        totalBoxes = 0;
        best = ZoneManager.instance.levelInfos[ZoneManager.instance.currentLevelIndex].best;

        // The containers go back to the origin before Level spawns children at spacing * index,
        // and are then shifted by the offsets below. Each child ends at offset + index * spacing,
        // the same world position Player.GoTo tweens to.
        objects.transform.position = new Vector3(0, 0, 0);
        target.transform.position = new Vector3(0, 0, 0);
        box.transform.position = new Vector3(0, 0, 0);

        UndoController.Clear();
        boxs.Clear();

        currentLevel = Instantiate(level);
        levelScript = currentLevel.GetComponent<Level>();

        string mapName = string.Format("Maps/{0}/w{1}", ZoneManager.instance.currentZoneInfo.name,
            (ZoneManager.instance.currentLevelIndex + 1));

        Debug.Log(mapName);
        levelScript.InitLevel(mapName);
        world = levelScript.world;

        // The integer division happens first and the result is then scaled by the half-unit tile
        // spacing. For example, Width 9 gives -9 / 2 = -4, so offsetX = -2.0, and Height 7 gives
        // -3 * 0.5 + 0.5 = -1.0.
        offsetX = -world.Width / 2 * 0.5f;
        offsetY = -world.Height / 2 * 0.5f + 0.5f;

        objects.transform.position = new Vector3(offsetX, offsetY, 0);
        target.transform.position = new Vector3(offsetX, offsetY, 0);
        box.transform.position = new Vector3(offsetX, offsetY, 0);

        UpdateBoxesCompleted();

        GUIManager.instance.winGame.SetLevelText(ZoneManager.instance.currentLevelIndex + 1);
        GUIManager.instance.winGame.SetMovesText(0);

        if (ZoneManager.instance.currentZoneIndex == 0 && ZoneManager.instance.currentLevelIndex == 0)
        {
            GUIManager.instance.winGame.ShowHand(true);
        }
    }

    public void MoveBox(int oldIndexX, int oldIndexY, int indexX, int indexY)
    {
        Box _currBox = null;

        // Box IDs encode a cell as Width * y + x, so (3, 2) in a 10-wide map is 23. The ID is
        // rewritten below so the next lookup finds the box at its new cell.
        int oldId = world.Width * oldIndexY + oldIndexX;

        foreach (Box _box in boxs)
        {
            if(_box.ID == oldId)
            {
                _currBox = _box;
                break;
            }
        }

        if (_currBox != null)
        {
            _currBox.GoTo(indexX, indexY);

            int id = world.Width * indexY + indexX;
            _currBox.ID = id;

            // The box's old cell needs no clearing here, because Player.GoTo has already written
            // the player into it.
            world.SetTile(1, indexX, indexY, WorldMap.BlockType.Box);

            // A box landing on a target raises the count and one leaving a target lowers it. A
            // move from one target to another does both, so the count stays the same.
            if (world.IsBoxTarget(indexX, indexY))
            {
                totalBoxes++;
                _currBox.Hot();

                UpdateBoxesCompleted();

                if (totalBoxes < boxs.Count)
                {
                    AudioManager.instance.PlayHot();
                }

            }
            else
            {
                _currBox.Cool();
            }

            if (world.IsBoxTarget(oldIndexX, oldIndexY))
            {
                totalBoxes--;
                AudioManager.instance.PlayCool();
                UpdateBoxesCompleted();

            }

            if (totalBoxes == boxs.Count)
            {
                GameOver();
            }
        }
    }

    public void GameOver()
    {
        ZoneManager.instance.CurrentLevelDone();

        GUIManager.instance.ShowWinOver(true);
        GUIManager.instance.winZones.UpdateInfo();
        GUIManager.instance.winLevels.CurrentLevelDone();

        done = true;

        AudioManager.instance.PlaySuccess();
    }

    public void UpdateBoxesCompleted()
    {
        GUIManager.instance.winGame.SetBoxesText(totalBoxes, boxs.Count);
    }

    public void NextLevel()
    {
        // On the last level of the zone nothing advances and nothing reloads.
        if(ZoneManager.instance.currentLevelIndex < ZoneManager.instance.currentZoneInfo.numLevel - 1)
        {
            ZoneManager.instance.currentLevelIndex++;

            Play();
        }
    }

    public void PrevLevel()
    {
        if (ZoneManager.instance.currentLevelIndex > 0)
        {
            ZoneManager.instance.currentLevelIndex--;

            Play();
        }
    }
}
