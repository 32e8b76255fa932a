/// <summary>
/// Returns the shared array of eight team names, not a copy.
/// </summary>
public class ControllerScript {
	static string[] teams = { "Brazil", "China", "England", "India", "Japan", "Mexico", "Russia", "USA" };

	public static string[] getArrayOfTeams () {
		return teams;
	}
}
