using UnityEngine;
using System.Collections.Specialized;
using GameEntities;

/// <summary>
/// Cache DamageInfo on a per-tick basis.
/// InitDamageInfo is usually not triggered between two tick updates, because waypoints might not have been updated.
/// DamageInfo is usually queried more than once per tick (for each updated nearby client), therefore it is cached.
/// Cache should be cleared after every tick.
/// </summary>
public static class DamageInfoCache
{
    static ListDictionary damageInfoCache = new ListDictionary();

    public static void Clear()
    {
        damageInfoCache.Clear();
    }

    public static void AddInfo(int oid, DamageInfo damageInfo)
    {
        // ListDictionary.Add throws ArgumentException if oid is already cached this tick, so each
        // object may be added only once between calls to Clear.
        damageInfoCache.Add(oid, damageInfo);
    }

    public static DamageInfo GetInfo(int oid)
    {
        // Unknown oids return null rather than throwing.
        if (damageInfoCache.Contains(oid))
            return (DamageInfo)damageInfoCache[oid];
        return null;
    }
}
