// Stand-in for the Android native plug-in's Google Play achievement record (GPAchievement).
public class GPAchievement
{
	public string id;
	public int currentSteps;
	public bool unlocked;
}
