// Stand-in for NGUI's Localization: keys looked up in the game's CSV table (Resources/Localization.txt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public static class Localization
{
    static string[] languages;
    static Dictionary<string, string[]> table;
    static int column = 1;

    static void Load()
    {
        if (table != null) return;
        table = new Dictionary<string, string[]>();
        languages = new[] { "KEY", "en" };
        // Read from disk under the program's base folder, not from a TextAsset through
        // Resources.Load as NGUI does. A missing file leaves the table empty, so Get returns each
        // key.
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt");
        if (!File.Exists(path)) return;
        bool header = true;
        foreach (string line in File.ReadAllLines(path))
        {
            if (line.Trim().Length == 0) continue;
            string[] cells = Split(line);
            if (header) { languages = cells; header = false; }
            else table[cells[0]] = cells;
        }
    }

    // One CSV line: cells split on commas, "quoted" cells may hold commas and "" quotes; \n means a newline.
    static string[] Split(string line)
    {
        var cells = new List<string>();
        var cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c != '"') cell.Append(c);
                else if (i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { cells.Add(cell.ToString()); cell.Clear(); }
            else cell.Append(c);
        }
        cells.Add(cell.ToString());
        return cells.ConvertAll(s => s.Replace("\\n", "\n")).ToArray();
    }

    public static string language
    {
        get { Load(); return languages[column]; }
        set { Load(); int i = Array.IndexOf(languages, value); if (i > 0) column = i; }
    }

    public static string Get(string key)
    {
        Load();
        string[] row;
        if (key != null && table.TryGetValue(key, out row) && row.Length > column && row[column].Length > 0) return row[column];
        return key;
    }

    public static string Format(string key, params object[] parameters)
    {
        return string.Format(Get(key), parameters);
    }
}
