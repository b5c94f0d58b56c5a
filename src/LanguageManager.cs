/*
 * Each line is split at its first '=': the part before it must parse as an int id, or construction
 * throws; the part after it is the text, less any trailing carriage returns. A line with no '=',
 * or one that starts with it, is skipped, and a repeated id keeps the last text.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by id, read once from Resources/Language.txt, one id=text a line.
/// </summary>
public class LanguageManager : BaseSinglton<LanguageManager> {
    private readonly Dictionary<int, string> _texts = new Dictionary<int, string>();

    public LanguageManager() {
        foreach ( string line in Resources.Load<TextAsset>("Language").text.Split('\n') ) {
            int split = line.IndexOf('=');
            if ( split > 0 ) {
                _texts[int.Parse(line.Substring(0, split))] = line.Substring(split + 1).TrimEnd('\r');
            }
        }
    }

    public string GetValue(int id) {
        return _texts[id];
    }

    public string GetValueToFormat(int id, params object[] args) {
        return string.Format(GetValue(id), args);
    }
}
