using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Puts the text for the current language (the device's, Application.systemLanguage) on labels,
/// from the Translation records shipped in Resources/Translations.json; a key with no translation
/// for that language is shown as it is.
/// </summary>
public static class Language
{
    private static Dictionary<string, Translation> translations;

    public static void Update(SpriteText text, string key)
    {
        text.Text = Get(key);
    }

    private static string Get(string key)
    {
        if (translations == null)
        {
            Load();
        }
        Translation translation;
        string text;
        if (translations.TryGetValue(key, out translation) && translation.translations.TryGetValue(Application.systemLanguage.ToString(), out text))
        {
            return text;
        }
        return key;
    }

    private static void Load()
    {
        string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Translations.json"));
        translations = new Dictionary<string, Translation>();
        foreach (Translation translation in JsonSerializer.Deserialize<List<Translation>>(json, new JsonSerializerOptions { IncludeFields = true }))
        {
            translations[translation.key] = translation;
        }
    }
}
