using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that keeps the zones, the chosen zone and level, and each level's progress. Done flags
/// and best move counts are saved in PlayerPrefs per zone name and level index; a zone's cleared
/// count is the number of its levels done.
/// </summary>
public class ZoneManager : MonoBehaviour
{
    public class ZoneInfo
    {
        public string name;
        public int numLevel;
        public int cleared;
    }

    public class LevelInfo
    {
        public string info;
        public int best;
        public bool done;
    }

    public List<ZoneInfo> Zones = new List<ZoneInfo>();
    public int currentZoneIndex;
    public ZoneInfo currentZoneInfo;
    public int currentLevelIndex;
    public List<LevelInfo> levelInfos = new List<LevelInfo>();

    public static ZoneManager instance = null;

    // Use this for initialization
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

    /// <summary>
    /// Resources/Zones holds one zone a line: its name and its number of levels.
    /// </summary>
    public void LoadZones()
    {
        string[] lines = Resources.Load<TextAsset>("Zones").text.Split(new[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);

        foreach (string line in lines)
        {
            string[] words = line.Split(' ');

            ZoneInfo zone = new ZoneInfo();
            zone.name = words[0];
            zone.numLevel = int.Parse(words[1]);

            for (int i = 0; i < zone.numLevel; i++)
            {
                if (PlayerPrefs.GetInt(Key(zone.name, "done", i), 0) == 1)
                {
                    zone.cleared++;
                }
            }

            Zones.Add(zone);
        }
    }

    /// <summary>
    /// Fills levelInfos for the zone: the map's size, the best move count (999 when there is none
    /// yet) and the done flag.
    /// </summary>
    public void LoadZone(int index)
    {
        currentZoneIndex = index;
        currentZoneInfo = Zones[index];
        levelInfos.Clear();

        for (int i = 0; i < currentZoneInfo.numLevel; i++)
        {
            WorldMap map = new WorldMap();
            map.LoadMap(string.Format("Maps/{0}/w{1}", currentZoneInfo.name, i + 1));

            LevelInfo level = new LevelInfo();
            level.info = map.Width + "x" + map.Height;
            level.best = PlayerPrefs.GetInt(Key(currentZoneInfo.name, "best", i), 999);
            level.done = PlayerPrefs.GetInt(Key(currentZoneInfo.name, "done", i), 0) == 1;

            levelInfos.Add(level);
        }
    }

    /// <summary>
    /// A level done for the first time adds one to the zone's cleared count, and a move count below
    /// the best becomes the best. GameManager's best is set for the panels that show it.
    /// </summary>
    public void CurrentLevelDone()
    {
        LevelInfo level = levelInfos[currentLevelIndex];

        if (!level.done)
        {
            level.done = true;
            currentZoneInfo.cleared++;
            PlayerPrefs.SetInt(Key(currentZoneInfo.name, "done", currentLevelIndex), 1);
        }

        if (GameManager.instance.totalMoves < level.best)
        {
            level.best = GameManager.instance.totalMoves;
            PlayerPrefs.SetInt(Key(currentZoneInfo.name, "best", currentLevelIndex), level.best);
        }

        GameManager.instance.best = level.best;
    }

    string Key(string zone, string what, int level)
    {
        return string.Format("{0}_{1}_{2}", zone, what, level);
    }
}
