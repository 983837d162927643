/*
 * Localized text lookup for one language. Init must build the dictionary from the serialized
 * entries before the indexer is used, and a repeated key keeps the text of its last entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LanguageDictionary : ScriptableObject
{
    public Language language;
    public LanguageEntry[] entries;

    private Dictionary<string, string> dict;

    public void Init()
    {
        dict = new Dictionary<string, string>();
        for (int i = 0; i < entries.Length; i++)
        {
            dict[entries[i].key] = entries[i].text;
        }
    }

    public string this[string key]
    {
        get
        {
            // A missing key returns the key itself, so an absent translation shows its key.
            string result = key;
            if (dict.ContainsKey(key))
            {
                result = dict[key];
            }
            return result;
        }
        set
        {
            dict[key] = value;
        }
    }
}

[Serializable]
public class LanguageEntry
{
    public string key;
    public string text;
}
