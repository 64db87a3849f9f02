/*
 * Plain data object pairing a key with a string-to-string dictionary that starts empty.
 */
using System.Collections.Generic;

public class Translation {
    public string key;
    public Dictionary<string, string> translations = new Dictionary<string, string>();

    public Translation () {
    }
}
