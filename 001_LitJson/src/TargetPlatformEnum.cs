/*
 * Three ordered tiers, where High comes first and so is the default value 0.
 */
using UnityEngine;

public enum TargetPlatformEnum
{
	High,
	Medium,
	Low
}
