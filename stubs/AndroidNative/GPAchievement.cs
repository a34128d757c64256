// Stand-in for the Android native plug-in's Google Play achievement record (GPAchievement). totalSteps is 0
// for an achievement that is not incremental.
public class GPAchievement
{
	public string id;
	public int currentSteps;
	public int totalSteps;
	public bool unlocked;
}
