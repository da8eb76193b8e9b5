/*
 * Drives the game only through Program.Run, with the same text commands the console takes, then
 * checks visibility, label text, parents, saved PlayerPrefs values, Time.timeScale,
 * AudioListener.pause and the last ad slot. Each test loads a scene first, which drops earlier
 * objects and timers, and the constructor empties PlayerPrefs, so unset keys read as 0. Time moves
 * only on "wait", in frames of 0.02 s of scaled time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

// One class, so that no two tests share the engine's static state at once.
public class JobTests
{
	public JobTests () => PlayerPrefs.DeleteAll ();

	static void Do (params string[] lines)
	{
		// Run prints usage instead of throwing, so a mistyped command fails only at the asserts
		// that follow.
		foreach (var line in lines)
			Run (line);
	}

	/// <summary>
	/// Find throws for a name that no object has, so these helpers fail the test instead of
	/// returning false or null.
	/// </summary>
	static bool Shown (string name) => Find (name).activeSelf;
	static string Text (string name) => Find (name).GetComponent<Text> ().text;
	static Transform ParentOf (string name) => Find (name).transform.parent;
	static int Saved (string key) => PlayerPrefs.GetInt (key);

	[Fact]
	public void LevelsOpenUpToTheSavedOne ()
	{
		Do ("load Menu");
		Assert.True (Find ("Level0").GetComponent<Button> ().enabled);
		Assert.True (Shown ("LevelLock1"));
		Do ("set UnLockLevel 2", "load Menu");
		Assert.False (Shown ("LevelLock2"));
		Assert.False (Find ("Level3").GetComponent<Button> ().enabled || !Shown ("LevelLock3"));
	}

	[Fact]
	public void CarsSeedOnceAndShowTheUnlocked ()
	{
		Do ("load Menu");
		Assert.False (Shown ("CarLock0") || Shown ("Buy0"));
		Assert.True (Shown ("CarLock1") && Shown ("Buy1"));
		Do ("set UnLockCar3 1", "load Menu");
		Assert.False (Shown ("CarLock3") || Shown ("Buy3"));
	}

	[Theory]
	[InlineData (0, 0, "Red")]
	[InlineData (1, 2, "Green")]
	public void RoundStartsHeldBehindTheLevelPanel (int level, int car, string material)
	{
		// Sound takes the level's value, so level 0 also means sound 0 and an expected paused
		// listener; CarSelect 2 picks the third material, Green.
		Do ($"set SelectedLevel {level}", $"set Sound {level}", $"set CarSelect {car}", "load GamePlay", "wait 2");
		Assert.Equal (level == 0, AudioListener.pause);
		Assert.Equal (material, Find ("Ball").GetComponent<MeshRenderer> ().material.name);
		Assert.Equal (level != 0, Shown ("AI1") && Shown ("AI2"));
		// Together with the && check above, this rules out one rival shown and the other hidden.
		Assert.Equal (level != 0, Shown ("AI1") || Shown ("AI2"));
		Assert.Equal ("60", Text ("Time"));
		Assert.True (Shown ("LevelPanel"));
		Do ("click ok");
		Assert.False (Shown ("LevelPanel"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void ClockAndScoreRunFromOneSecond ()
	{
		// 0.9 s is 45 frames, before the first tick; 2.1 s more brings the total to 3.0 s, so
		// ticks at 1, 2 and 3 s take the clock from 60 to 57.
		Do ("load GamePlay", "click ok", "wait 0.9");
		Assert.Equal ("60", Text ("Time"));
		Do ("wait 2.1");
		Assert.Equal ("57", Text ("Time"));
		Assert.Equal ("21", Text ("Score"));
	}

	[Fact]
	public void PlayerGathersEachObjectOnceAndSkipsTheStreet ()
	{
		Do ("load GamePlay", "click ok", "hit Player Box1", "hit Player Box1", "hit Player Street");
		Assert.Equal ("Ball", ParentOf ("Box1").gameObject.name);
		Assert.Null (ParentOf ("Street"));
		Assert.Equal ("5", Text ("Coins"));
	}

	[Fact]
	public void RivalGathersOnlyLooseObjects ()
	{
		// AI1 takes Box1 first, so the player's later hit on it earns no coins.
		Do ("set SelectedLevel 1", "load GamePlay", "click ok", "hit AI1 Box1", "hit Player Box1", "hit AI1 Street", "hit AI1 AI2", "hit AI1 Player");
		Assert.Equal ("AI1Load", ParentOf ("Box1").gameObject.name);
		Assert.Null (ParentOf ("Street") ?? ParentOf ("AI2") ?? ParentOf ("Player"));
		Assert.Equal ("0", Text ("Coins"));
	}

	[Fact]
	public void CrashEndsTheRoundTwoSecondsLater ()
	{
		// "wait 1.9" stops short of two seconds and the next 0.1 s reaches it; saved coins become
		// 7 + 5 = 12, while HighScore keeps 1000.
		Do ("set SelectedLevel 1", "set HighScore 1000", "set TotalEarning 7", "load GamePlay", "click ok", "hit Player Box1", "hit Player AI1", "wait 1.9");
		Assert.False (Shown ("Ball") || Shown ("AI1") || Shown ("GameOverPanel"));
		Assert.True (Shown ("Particle(Clone)"));
		Do ("wait 0.1");
		Assert.True (Shown ("GameOverPanel"));
		Assert.Equal ("5", Text ("ResultCoins"));
		Assert.Equal ((1000, 12, 0f), (Saved ("HighScore"), Saved ("TotalEarning"), Time.timeScale));
	}

	[Fact]
	public void TimeUpCompletesTheLevelOnce ()
	{
		Do ("load GamePlay", "click ok", "hit Player Box1", "wait 61");
		Assert.True (Shown ("CompletePanel"));
		Assert.Equal ("OnGameComplete", AdsManager.Instance.slot);
		Assert.Equal ("5", Text ("ResultCoins"));
		Assert.Equal (Text ("ResultScore"), Saved ("HighScore").ToString ());
		Assert.Equal ((5, 0f), (Saved ("TotalEarning"), Time.timeScale));
	}

	[Fact]
	public void ReviveTakes300CoinsOrShowsTheNotice ()
	{
		// Crashing with 300 saved and 5 earned gives 305; the revive takes 300, leaving 5, so the
		// second revive shows the notice for two seconds.
		Do ("set SelectedLevel 1", "set TotalEarning 300", "load GamePlay", "click ok", "hit Player Box1", "hit Player AI1", "wait 2", "click revive");
		Assert.True (Shown ("Ball") && !Shown ("GameOverPanel"));
		Assert.Equal ((5, 1f), (Saved ("TotalEarning"), Time.timeScale));
		Do ("click revive", "wait 1.9");
		Assert.True (Shown ("NotEnoughCoins"));
		Do ("wait 0.1");
		Assert.False (Shown ("NotEnoughCoins"));
		Do ("wait 60");
		Assert.Equal (5, Saved ("TotalEarning"));
	}

	[Fact]
	public void PauseStopsTimeAndSoundUntilResume ()
	{
		Do ("set Sound 1", "load GamePlay", "click ok", "click pause");
		Assert.Equal ("OnGamePause", AdsManager.Instance.slot);
		Assert.Equal ((true, true, 0f), (Shown ("PausePanel"), AudioListener.pause, Time.timeScale));
		Do ("click resume");
		Assert.Equal ((false, false, 1f), (Shown ("PausePanel"), AudioListener.pause, Time.timeScale));
	}

	[Fact]
	public void HomeRestartAndNextLoadTheirScenes ()
	{
		// Restart reloads GamePlay with coins back at 0; next raises SelectedLevel from 1 to 2,
		// and home loads Menu.
		Do ("set SelectedLevel 1", "load GamePlay", "click ok", "hit Player Box1", "click restart");
		Assert.Equal (("OnReplayButton", "0"), (AdsManager.Instance.slot, Text ("Coins")));
		Do ("click next");
		Assert.Equal (("OnNextButton", 2, "GamePlay"), (AdsManager.Instance.slot, Saved ("SelectedLevel"), SceneManager.GetActiveScene ().name));
		Do ("click home");
		Assert.Equal (("OnHomeButton", "Menu"), (AdsManager.Instance.slot, SceneManager.GetActiveScene ().name));
	}
}
