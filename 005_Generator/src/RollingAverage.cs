using System.Collections.Generic;

/// <summary>
/// Average and median of the last size values added.
/// </summary>
public class RollingAverage
{
	int size;
	List<float> values = new List<float>();

	public RollingAverage(int size)
	{
		this.size = size;
	}

	public void AddValue(float value)
	{
		values.Add(value);
		if (values.Count > size)
			values.RemoveAt(0);
	}

	public float AverageValue
	{
		get
		{
			float sum = 0f;
			foreach (float v in values)
				sum += v;
			return sum / values.Count;
		}
	}

	/// <summary>
	/// The middle value, or the mean of the two middle ones for an even count.
	/// </summary>
	public float MedianValue
	{
		get
		{
			List<float> sorted = new List<float>(values);
			sorted.Sort();
			int middle = sorted.Count / 2;
			if (sorted.Count % 2 == 1)
				return sorted[middle];
			return (sorted[middle - 1] + sorted[middle]) / 2f;
		}
	}
}
