using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using GameEntities;

/// <summary>
/// The game's data, read from Resources/Database.json: a list of truck records, each field given
/// by its name; a truck's place in the list is its index.
/// </summary>
public static class Database
{
	static TruckInfo[] trucks;

	public static void Trucks(out TruckInfo[] list)
	{
		Load();
		list = trucks;
	}

	public static void Truck(int index, out TruckInfo truck)
	{
		Load();
		truck = trucks[index];
	}

	static void Load()
	{
		if (trucks != null)
			return;
		List<TruckInfo> list = new List<TruckInfo>();
		using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Database.json"))))
		{
			foreach (JsonElement record in document.RootElement.GetProperty("trucks").EnumerateArray())
			{
				TruckInfo truck = new TruckInfo();
				foreach (JsonProperty value in record.EnumerateObject())
				{
					FieldInfo field = typeof(TruckInfo).GetField(value.Name);
					truck.SetValue(field, Convert.ChangeType(value.Value.ToString(), field.FieldType, CultureInfo.InvariantCulture));
				}
				list.Add(truck);
			}
		}
		trucks = list.ToArray();
	}
}
