// Stand-in for the game's ad service, which is not rebuilt: no ad shows; slot tells the last one reached.
public class AdsManager
{
	public static AdsManager Instance = new AdsManager ();
	public string slot;

	public void OnGameComplete () => slot = nameof (OnGameComplete);
	public void OnGamePause () => slot = nameof (OnGamePause);
	public void OnHomeButton () => slot = nameof (OnHomeButton);
	public void OnReplayButton () => slot = nameof (OnReplayButton);
	public void OnNextButton () => slot = nameof (OnNextButton);
}
