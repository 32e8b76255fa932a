// Stand-in for the Smart Levels Map plug-in: the episode that the map screen leaves open.
namespace Assets.Plugins.SmartLevelsMap.Scripts {
	public class PlayerPrefsMapProgressManager {
		public static int Episode;
	}
}
