/*
 * Supplies a per-install identifier kept in PlayerPrefs under "ID", building and saving a new one
 * when none is stored.
 */
using System;
using UnityEngine;

public static class UnitySystemInfo
{
	public static string deviceUniqueIdentifier
	{
		get
		{
			string id = string.Empty;
			// A stored value of five characters or fewer counts as absent and is replaced.
			if (PlayerPrefs.HasKey("ID") && PlayerPrefs.GetString("ID", string.Empty).Length > 5)
			{
				id = PlayerPrefs.GetString("ID");
			}
			else
			{
				System.Random random = new System.Random();
				// This epoch is 08:00 UTC, so seconds run eight hours behind Unix time;
				// Convert.ToInt32 throws OverflowException past Int32.MaxValue.
				DateTime epoch = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
				double seconds = (DateTime.UtcNow - epoch).TotalSeconds;
				// Hyphen-joins language, both IP addresses, and hex-formatted seconds, elapsed
				// microseconds and a random number.
				id = string.Concat(new object[]
				{
					Application.systemLanguage, "-",
					UnityNetwork.ipAddress, "-",
					UnityNetwork.externalIP, "-",
					string.Format("{0:X}", Convert.ToInt32(seconds)), "-",
					string.Format("{0:X}", Convert.ToInt64(Time.time * 1000000f)), "-",
					string.Format("{0:X}", random.Next(1000000000))
				});
				PlayerPrefs.SetString("ID", id);
				PlayerPrefs.Save();
			}
			return id;
		}
	}
}
