/*
 * Tests for the object registry: objects are built from a prefab under a type label and cleared
 * one type at a time. Timed objects expire on the engine clock apart from the registry. Bad prefab
 * paths either fall back to a placeholder or log a failure.
 */
using System.IO;
using Generator;
using UnityEngine;
using Xunit;

public class ObjectsTests
{
	const string Prefab = "Trucks/body_pickup";

	static GameObject Create(string type, float life = 0f)
	{
		return Objects.CreateImmediate(type, Prefab, null, Vector3.one, Quaternion.identity, life);
	}

	[Fact]
	public void ObjectsAreTrackedByTypeAndClearedByTypeOnly()
	{
		Engine.Reset();
		GameObject a1 = Create("A"), a2 = Create("A"), b = Create("B");
		Assert.NotEqual(a1.name, a2.name);
		Assert.Equal(Vector3.one, a1.transform.position);
		Assert.True(a1.GetComponent<TruckBody>() != null);
		Objects.ClearAllFromType("A");
		// Unity's overloaded == reports destroyed objects as null, so this shows ClearAllFromType
		// destroyed both objects without a frame being run.
		Assert.True(a1 == null && a2 == null);
		Assert.False(b == null);
		Objects.ClearAllFromType("B");
		Assert.True(b == null);
	}

	[Fact]
	public void TimedObjectDiesAfterItsLifeAndIsNotTracked()
	{
		Engine.Reset();
		GameObject timed = Create("Timed", 1f);
		// Clearing the type does not kill a timed object; only its one-second life does, which
		// ends between the 0.9 and 1.1 second marks.
		Objects.ClearAllFromType("Timed");
		Engine.Run(0.9f);
		Assert.False(timed == null);
		Engine.Run(0.2f);
		Assert.True(timed == null);
	}

	[Fact]
	public void MissingPrefabGivesThePlaceholderAndAFailedLoadIsLogged()
	{
		Engine.Reset();
		GameObject missing = Objects.CreateImmediate("missing", "M", "Nowhere/missing", null, Vector3.zero, Quaternion.identity);
		Assert.Equal("missing", missing.name);
		Assert.Empty(Engine.Log);

		string broken = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Assets", "Broken");
		Directory.CreateDirectory(broken);
		// A truncated JSON file under Resources/Assets is read as the prefab "Broken/bad", so
		// loading fails with a logged exception instead of falling back.
		File.WriteAllText(Path.Combine(broken, "bad.json"), "{ \"name\": ");
		Assert.Null(Objects.CreateImmediate("bad", "M", "Broken/bad", null, Vector3.zero, Quaternion.identity));
		Assert.Contains(Engine.Log, l => l.StartsWith("Exception: Unable to load prefab Broken/bad"));
	}
}
