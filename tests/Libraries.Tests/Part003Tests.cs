/*
 * Tests for the game's data records in two namespaces, GameEntities and InternalEntities, which
 * share type names; the aliases keep them apart. They cover field access by reflection and derived
 * values such as cost text and drag times. They also cover the current-level and championship
 * statics, save-record conversions, lookups by OID, and the result and replay-damage types.
 */
using System.Reflection;
using GameEntities;
using InternalEntities;
using UnityEngine;
using Xunit;
using GameChampionshipInfo = GameEntities.ChampionshipInfo;
using GameLevelInfo = GameEntities.LevelInfo;
using GameTruckInfo = GameEntities.TruckInfo;
using GameUpgradeInfo = GameEntities.UpgradeInfo;
using OldTruckInfo = InternalEntities.TruckInfo;

public class Part003Tests
{
	[Fact]
	public void Records_are_read_and_written_through_reflection_and_answer_their_own_questions()
	{
		Engine.Reset();
		GameTruckInfo truck = new GameTruckInfo();
		FieldInfo horsepower = typeof(GameTruckInfo).GetField("horsepower");
		// SetValue and GetValue take a FieldInfo and behave the same whether called on the record
		// or through its Info base.
		truck.SetValue(horsepower, 450);
		((GameEntities.Info)truck).SetValue(typeof(GameTruckInfo).GetField("cost"), 12500);
		Assert.Equal(450, truck.GetValue(horsepower));
		Assert.Equal(450, ((GameEntities.Info)truck).GetValue(horsepower));
		// Cost is expected in whole units with the generic ¤ sign, as an invariant-culture
		// currency string without decimals would give.
		Assert.Equal("¤12,500", truck.Cost);

		GameLevelInfo level = new GameLevelInfo { OID = 7, levelName = "Quarry", minSplit = new float[] { 2.1f, 3.4f, 4.0f, 9f } };
		// 9.5 is the sum of the first three splits, 2.1 + 3.4 + 4.0; the last split, 9, is not
		// counted.
		Assert.Equal(9.5f, level.MinDragTime, 4);
		GameLevelInfo.Current = null;
		GameChampionshipInfo.Current = null;
		// With no current record, CurrentOID is 0.
		Assert.Equal(0, GameLevelInfo.CurrentOID);
		Assert.Equal(0, GameChampionshipInfo.CurrentOID);
		GameLevelInfo.Current = level;
		GameChampionshipInfo.Current = new GameChampionshipInfo { OID = 3, championshipName = "Cup" };
		Assert.Equal(7, GameLevelInfo.CurrentOID);
		Assert.Equal(3, GameChampionshipInfo.CurrentOID);
		Assert.StartsWith("[LevelInfo: current=Quarry, prefab=", level.ToString());
		Assert.StartsWith("[ChampionshipInfo: current=Cup, championshipName=Cup", GameChampionshipInfo.Current.ToString());
		// The statics are cleared again so the current level and championship don't outlive this
		// test.
		GameLevelInfo.Current = null;
		GameChampionshipInfo.Current = null;

		GameUpgradeInfo[] upgrades = { new GameUpgradeInfo { index = 2, type = 1 } };
		Assert.True(GameUpgradeInfo.Contains(upgrades, 2));
		// Contains matches on index only, so type plays no part, and a null array is answered
		// false.
		Assert.False(GameUpgradeInfo.Contains(upgrades, 1));
		Assert.False(GameUpgradeInfo.Contains(null, 2));
	}

	[Theory]
	[InlineData("icon_a", "icon_a")]
	[InlineData("  ", "body_a")]
	public void Upgrade_icon_falls_back_to_the_prefab_when_blank(string icon, string expected)
	{
		Engine.Reset();
		// A whitespace-only icon counts as blank in both record types.
		Assert.Equal(expected, new GameUpgradeInfo { prefab = "body_a", prefab_icon = icon }.PrefabIcon);
		Assert.Equal(expected, new InternalEntities.UpgradeInfo { prefab = "body_a", prefab_icon = icon }.PrefabIcon);
	}

	[Fact]
	public void Old_upgrade_icon_without_an_icon_is_the_prefab()
	{
		Engine.Reset();
		Assert.Equal("body_a", new InternalEntities.UpgradeInfo { prefab = "body_a" }.PrefabIcon);
	}

	[Fact]
	public void Save_records_keep_cash_at_zero_or_more_convert_id_lists_and_find_by_OID()
	{
		Engine.Reset();
		Profile profile = new Profile { cash = 100 };
		profile.AddCash(-40);
		Assert.Equal(60, profile.cash);
		profile.AddCash(-500);
		// AddCash floors the balance at 0, so 60 - 500 gives 0, not -440.
		Assert.Equal(0, profile.cash);
		profile.cash = 250000;
		// The cash property writes through to _cash.
		Assert.Equal(250000, profile._cash);

		// The conversions keep order and duplicates, and the upgrade lists take the second
		// constructor value.
		Assert.Equal(new[] { 4, 2, 4 }, new[] { new TruckUnlocked(4), new TruckUnlocked(2), new TruckUnlocked(4) }.ToTrucks());
		Assert.Equal(new[] { 9, 8 }, new[] { new UpgradeUnlocked(1, 9, 0, 0), new UpgradeUnlocked(1, 8, 0, 1) }.ToUpgrades());
		Assert.Equal(new[] { 6 }, new[] { new UpgradeAttached(1, 6, 0, 0) }.ToUpgrades());
		Assert.Equal(new[] { 3, 5 }, new[] { new LevelUnlocked(3), new LevelUnlocked(5) }.ToLevels());

		OldTruckInfo first = new OldTruckInfo { OID = 5 };
		OldTruckInfo[] trucks = { new OldTruckInfo { OID = 1 }, first, new OldTruckInfo { OID = 5 } };
		OldTruckInfo found;
		Assert.True(trucks.FindTruckInfo(5, out found));
		// With two records of OID 5, the first one in the array is returned.
		Assert.Same(first, found);
		Assert.False(trucks.FindTruckInfo(9, out found));
		Assert.Null(found);
		// Contains compares by OID across record types, so the level with OID 1 matches the truck
		// with OID 1.
		Assert.True(((InternalEntities.Info[])trucks).Contains(new InternalEntities.LevelInfo { OID = 1 }));
		Assert.False(((InternalEntities.Info[])trucks).Contains(new OldTruckInfo { OID = 2 }));
	}

	[Fact]
	public void Drag_result_total_sums_every_split()
	{
		Engine.Reset();
		// 1.2 + 2.3 + 3.1 + 4 = 10.6, and a result made with no splits totals 0.
		Assert.Equal(10.6f, new DragResult { splits = new[] { 1.2f, 2.3f, 3.1f, 4f } }.Total, 4);
		Assert.Equal(0f, new DragResult().Total);
	}

	[Fact]
	public void Leaderboard_result_truncates_toward_zero()
	{
		Engine.Reset();
		// -3.7 becomes -3, toward zero, not -4 as flooring would give.
		Assert.Equal(-3, new LeaderboardResult("DRAG1", -3.7f, true).val);
	}

	[Fact]
	public void Replay_damage_splits_each_point_across_the_axis_arrays()
	{
		Engine.Reset();
		ReplayDamageData damage = new ReplayDamageData(4, new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6) },
			new Vector3(0, 0, 1), 2f, 0.5f, 0.7f, Vector3.up, new Vector3(7, 8, 9));
		// Each point is split across posX, posY and posZ in order, and direction, normal and
		// velocity become three scalars each.
		Assert.Equal(4, damage.snapshot);
		Assert.Equal(new[] { 1f, 4f }, damage.posX);
		Assert.Equal(new[] { 2f, 5f }, damage.posY);
		Assert.Equal(new[] { 3f, 6f }, damage.posZ);
		Assert.Equal(new object[] { 0f, 0f, 1f, 2f, 0.5f, 0.7f, 0f, 1f, 0f, 7f, 8f, 9f },
			new object[] { damage.dirX, damage.dirY, damage.dirZ, damage.power, damage.deformRadius, damage.damageRadius,
				damage.normalX, damage.normalY, damage.normalZ, damage.velX, damage.velY, damage.velZ });
		Assert.Empty(new ReplayDamageData(0, new Vector3[0], Vector3.zero, 0, 0, 0, Vector3.zero, Vector3.zero).posX);
	}

	[Fact]
	public void Results_are_stamped_with_the_engine_fixed_time()
	{
		Engine.Reset();
		Engine.DeltaTime = 0.5f;
		Engine.Frames(2);
		// Two frames of 0.5 seconds bring fixedTime past 0.9, so a zero started value would fail
		// the check.
		Assert.True(Time.fixedTime > 0.9f);
		Assert.Equal(Time.fixedTime, new Results(1, 2).started);
		Assert.Equal(Time.fixedTime, new DragResults(1, 2).started);
		Assert.Equal(Time.fixedTime, new FreestyleResults(1, 2).started);
	}
}
