/*
 * Keeps one dictionary per language, picks the current one and answers text lookups from it. The
 * chosen language lives in the player config module, so `GetCurrentLanguage` and `NextLanguage`
 * read it from there instead of from this class. Every change of language goes through
 * `SetCurrentLanguage`, which also raises the static `OnLocalize` event so listeners can refresh
 * their text. `Init` must run on all dictionaries first, and `currentDictionary` is only assigned
 * by `SetCurrentLanguage`, so no lookup works before a language has been set.
 */
using UnityEngine;
using System;

public class LocalizationManager : Singleton<LocalizationManager> {

    public static event Action OnLocalize;
    public bool initialized { get; set; }
    public LanguageDictionary[] languagesDictionaries;
    LanguageDictionary currentDictionary;

    public PlayerConfigModule playerConfig;

    public string GetLocalizedLanguage(Language newLanguage)
    {
        // The key is built from the enum name, so `Language.es` gives "str_language_es". It is
        // read from the current dictionary, so each language's name is shown in the language
        // currently in use.
        string language = "str_language_" + newLanguage;
        return currentDictionary[language];
    } 

    public void Init()
    {
        for (int i=0; i < languagesDictionaries.Length; i++ )
        {
            languagesDictionaries[i].Init();
        }

        initialized = true;
    }

    public void FireOnLocalize()
    {
        if (OnLocalize != null)
            OnLocalize();
    }

    public void SetCurrentLanguage(Language selectedLanguage)
    {
        playerConfig.SetSelectedLanguage(selectedLanguage);
        // The lookup returns null when no dictionary in the array has this language.
        currentDictionary = GetLanguageDictionaryByLanguage(selectedLanguage);

        if (OnLocalize != null)
            OnLocalize();
    }

    public Language GetCurrentLanguage()
    {
        return playerConfig.selectedLanguage;
    }

    public void NextLanguage()
    {
        Language currentLanguage = GetCurrentLanguage();

        // This treats the enum as consecutive values starting at 0. With N values, index N-1 plus
        // one reaches N and wraps to 0, so the cycle restarts at the first language.
        int languageIndex = (int)currentLanguage;
        languageIndex = languageIndex + 1;
        if (languageIndex >= Enum.GetValues(typeof(Language)).Length)
            languageIndex = 0;

        currentLanguage = (Language)languageIndex;
        SetCurrentLanguage(currentLanguage); 
    }

    public string GetLocalizedText(string key)
    {
        return currentDictionary[key];
    }

    public void SelectSystemLanguage()
    {
        Language language = GetLanguageBySystemLanguage(Application.systemLanguage);
        SetCurrentLanguage(language);
    }

    private Language GetLanguageBySystemLanguage(SystemLanguage systemLanguage) 
    {
        // Any system language that is not listed falls back to English.
        Language language = Language.en;

        switch(systemLanguage)
        {
            case SystemLanguage.English: language = Language.en; break;
            case SystemLanguage.Spanish: language = Language.es; break;
            case SystemLanguage.French: language = Language.fr; break;
            case SystemLanguage.Portuguese: language = Language.pt; break;
            default: language = Language.en; break;
        }

        return language;
    }

    private LanguageDictionary GetLanguageDictionaryByLanguage(Language language)
    {
        LanguageDictionary languageDictionary = null;

        // The first dictionary with a matching language wins.
        for (int i=0; i < languagesDictionaries.Length; i++)
        {
            if (languagesDictionaries[i].language == language)
            {
                languageDictionary = languagesDictionaries[i];
                break;
            }
        }

        return languageDictionary;
    }

    public void OverwriteData()
    {
        // Replays the stored language after player config data has been applied, which also raises
        // `OnLocalize`.
        SetCurrentLanguage(playerConfig.selectedLanguage);
    }

}
