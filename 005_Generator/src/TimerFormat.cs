/// <summary>
/// How a timer writes its time: SSmm is seconds and hundredths ("07:25").
/// </summary>
public enum TimerFormat
{
    SSmm
}
