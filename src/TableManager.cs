/*
 * Loads three CSV tables from Unity Resources into static collections and answers random lookups
 * against them: per-level angle template choices, per-wave angle nodes and a daily sign cycle.
 * Lookups read only what TableManager.InitTableData loaded, and each InitData clears its table
 * first, so reloading replaces rather than appends. Every loader discards the header line, skips
 * rows whose first cell contains #, and splits rows with SplitCsvLine.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;

public class table_angles
{
    public class angleNode
    {
        public int left;
        public int right;
        public int chance;
    }

    public class angleTemplate
    {
        public int id;
        /// <summary>
        /// Maps a wave number to its node; duplicate rows for the same wave keep the last one read.
        /// </summary>
        public Dictionary<int, angleNode> levels = new Dictionary<int, angleNode>();

        public angleNode GetAngleNodeByWave(int wave)
        {
            angleNode node = null;
            levels.TryGetValue(wave, out node);

            if (node == null)
            {
                return s_normal;
            }

            // Range with int bounds excludes 100, so r is 0 to 99, and a chance of 30 returns the
            // node for r 0 to 29. Waves missing from the table and failed rolls both get the
            // shared s_normal object.
            int r = UnityEngine.Random.Range(0, 100);
            UnityEngine.Debug.Log("wave = " + wave + "; r=" + r);

            if (r < node.chance)
            {
                return node;
            }

            return s_normal;
        }
    }

    public static Dictionary<int, angleTemplate> s_datas = new Dictionary<int, angleTemplate>();
    /// <summary>
    /// Template ids in first-seen file order, used for the uniform random pick when a level asks
    /// for a random template.
    /// </summary>
    private static List<int> s_ids = new List<int>();
    public static angleNode s_normal = new angleNode();

    public const string assetPathName = "Data/table/angles";
    public static void InitData()
    {
        s_datas.Clear();
        s_ids.Clear();
        s_normal.left = 0;
        s_normal.right = 0;
        s_normal.chance = 100;

        UnityEngine.TextAsset ta = UnityEngine.Resources.Load<UnityEngine.TextAsset>(assetPathName);
        if (ta == null)
        {
            UnityEngine.Debug.LogError(assetPathName + " is not found.");
            return;
        }

        angleTemplate angleTemplate = null;

        using (System.IO.StringReader reader = new System.IO.StringReader(ta.text))
        {
            string line = reader.ReadLine(); // 先把标题读出来，防止处理AA的时候报错

            while ((line = reader.ReadLine()) != null)
            {
                string[] words = TableManager.SplitCsvLine(line);

                if (!words[0].Contains("#"))
                {
                    int id = Convert.ToInt32(words[0]);
                    // The current template is reused while consecutive rows share an id. A new id
                    // looks up an existing template first, so non-contiguous rows still merge into
                    // one template.
                    if (angleTemplate == null || angleTemplate.id != id)
                    {
                        s_datas.TryGetValue(id, out angleTemplate);
                        if (angleTemplate == null)
                        {
                            angleTemplate = new angleTemplate();
                            angleTemplate.id = id;
                            s_datas[id] = angleTemplate;
                            s_ids.Add(id);
                        }
                    }
                    // The columns after the id are the wave key and the node's left, right and
                    // chance values; Convert.ToInt32 throws on non-numeric text.
                    int key = Convert.ToInt32(words[1]);
                    angleNode node = new angleNode();
                    node.left = Convert.ToInt32(words[2]);
                    node.right = Convert.ToInt32(words[3]);
                    node.chance = Convert.ToInt32(words[4]);
                    angleTemplate.levels[key] = node;
                }
            }
        }
    }

    public static angleTemplate GetAngleTempleByLevel(int level)
    {
        table_levelAngle.levelNode node = table_levelAngle.GetNodeByLevel(level);
        if (node == null)
        {
            return null;
        }

        // A cumulative roll picks from the level's chances: with chances 50, 30, 20 and r = 65,
        // the running sum first exceeds r at 80, so the second angle id wins. If the chances sum
        // below 100, a high roll returns null.
        int r = UnityEngine.Random.Range(0, 100);
        int min = 0;

        for (int i = 0; i < node.angles.Count; i++)
        {
            int angleId = node.angles[i];
            int chance = node.chances[i];

            // A negative id, such as the -1 table_levelAngle stores when its lists do not pair up,
            // selects any loaded template uniformly and ignores r.
            if (angleId < 0)
            {
                // 表示随机
                int j = UnityEngine.Random.Range(0, s_ids.Count);
                angleTemplate template = s_datas[s_ids[j]];
                return template;
            }

            min += chance;

            if (r < min)
            {
                return GetDataById(angleId);
            }
        }

        return null;
    }

    public static angleTemplate GetDataById(int id)
    {
        angleTemplate data = null;
        s_datas.TryGetValue(id, out data);
        return data;
    }
}

public class table_levelAngle
{
    public class levelNode
    {
        public int level;
        public List<int> angles = new List<int>();
        public List<int> chances = new List<int>();
    }

    public static Dictionary<int, levelNode> s_datas = new Dictionary<int, levelNode>();

    public const string assetPathName = "Data/table/level";
    public static void InitData()
    {
        s_datas.Clear();

        UnityEngine.TextAsset ta = UnityEngine.Resources.Load<UnityEngine.TextAsset>(assetPathName);
        if (ta == null)
        {
            UnityEngine.Debug.LogError(assetPathName + " is not found.");
            return;
        }

        using (System.IO.StringReader reader = new System.IO.StringReader(ta.text))
        {
            string line = reader.ReadLine(); // 先把标题读出来，防止处理AA的时候报错

            while ((line = reader.ReadLine()) != null)
            {
                string[] words = TableManager.SplitCsvLine(line);

                if (!words[0].Contains("#"))
                {
                    levelNode node = new levelNode();
                    node.level = Convert.ToInt32(words[0]);
                    string margin = words[1];
                    string chances = words[2];
                    string[] margins = margin.Split(',');
                    string[] cs = chances.Split(',');

                    // Each list comes from one quoted cell. Unequal counts replace the whole row
                    // with a single -1 entry, which GetAngleTempleByLevel reads as a request for a
                    // random template.
                    if (margins.Length != cs.Length)
                    {
                        // 随机角度
                        node.angles.Add(-1);
                        node.chances.Add(-1);
                    }
                    else
                    {
                        for (int i = 0; i < margins.Length; i++)
                        {
                            node.angles.Add(int.Parse(margins[i]));
                            node.chances.Add(int.Parse(cs[i]));
                        }
                    }

                    s_datas[node.level] = node;
                }
            }
        }
    }

    public static levelNode GetNodeByLevel(int level)
    {
        levelNode node = null;
        s_datas.TryGetValue(level, out node);
        return node;
    }
}

public class table_sign
{
    public class Data
    {
        public int m_type;
        public int m_num;
    }

    public static List<Data> s_datas = new List<Data>();

    public const string assetPathName = "Data/table/sign";
    public static void InitData()
    {
        s_datas.Clear();

        UnityEngine.TextAsset ta = UnityEngine.Resources.Load<UnityEngine.TextAsset>(assetPathName);
        if (ta == null)
        {
            UnityEngine.Debug.LogError(assetPathName + " is not found.");
            return;
        }

        using (System.IO.StringReader reader = new System.IO.StringReader(ta.text))
        {
            string line = reader.ReadLine(); // 先把标题读出来，防止处理AA的时候报错

            while ((line = reader.ReadLine()) != null)
            {
                string[] words = TableManager.SplitCsvLine(line);

                if (!words[0].Contains("#"))
                {
                    Data data = new Data();
                    data.m_type = Convert.ToInt32(words[0]);
                    data.m_num = Convert.ToInt32(words[1]);
                    s_datas.Add(data);
                }
            }
        }
    }

    public static Data GetDataByDay(int day)
    {
        // Days cycle through the rows: with 7 rows, day 9 uses row 2. An empty table makes the
        // modulo divide by zero.
        return s_datas[day % s_datas.Count];
    }
}

public class TableManager
{
    public static void InitTableData()
    {
        table_angles.InitData();
        table_levelAngle.InitData();
        table_sign.InitData();
    }

    public static string[] SplitCsvLine(string line)
    {
        var list = new List<string>();
        // Each match is one field: an empty field before a comma, a double-quoted field that may
        // contain commas (outer quotes dropped, doubled quotes left as they are), or an unquoted
        // run up to the next comma. ExplicitCapture leaves only the named group x, which becomes
        // group 1.
        var r = new Regex(@"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)", RegexOptions.ExplicitCapture);
        foreach (Match ma in r.Matches(line))
        {
            list.Add(ma.Groups[1].Value);
        }
        // The pattern finds no field after a final comma, so the empty last field is added here;
        // for example, 1,"3,5",x, gives 1, 3,5, x and an empty string.
        if (line.EndsWith(","))
        {
            list.Add(string.Empty);
        }
        return list.ToArray();
    }
}
