/// <summary>
/// Nests AdLocation, the type of AdsController.loadAd's location parameter.
/// </summary>
public class Enums {
	public enum AdLocation {
		GameOver
	}
}
