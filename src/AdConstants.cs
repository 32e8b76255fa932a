/// <summary>
/// What the ad service is told: whether the banner may show during a match, and the game's state.
/// </summary>
public class AdConstants {
	public enum States { OnMenu, OnPlaying }

	public static int shouldBannerShowInMatch;
	public static States currentState = States.OnMenu;
}
