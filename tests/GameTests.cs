/*
 * xUnit tests that play the game through Program.Run and check the returned screen line, statics,
 * scene objects and console output. Before each test the constructor gives it a fresh prefs file,
 * captured output, reset statics and a newly loaded scene. Drop advances to a falling kuso, and
 * GameOver advances to the result screen.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so that its tests run one after another: the scripts keep state in statics.
public class GameTests {
	/// <summary>
	/// Console output goes here, so the "sound:" and "open:" lines can be checked.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	public GameTests () {
		// a fresh start: hi scores of its own, statics as at launch
		PlayerPrefs.file = Path.GetTempFileName ();
		Console.SetOut (output);
		// Statics outlast LoadScene, so they are reset here by hand.
		Controller.miss = Controller.LifeChanged = Controller.HardStarted = Player.HardMode = 0;
		SoundPlayer.Requests = new int [10];
		Program.Load ();
	}

	/// <summary>
	/// Each empty line runs one frame; this loops until some kuso is in the scene.
	/// </summary>
	static void Drop () {
		while (Program.Falling () == null) Program.Run ("");
	}

	// Starts a game in a mode, scores one goal and loses the last life with two kuso falling.
	static string GameOver (string mode) {
		Program.Load ();
		Program.Run (mode);
		Drop ();
		Program.Run ("goal");
		Drop ();
		Program.Run ("200");
		// Setting Life to 1 lets this one miss end the game in either mode, whatever lives that
		// mode started with.
		Controller.Life = 1;
		return Program.Run ("miss 90");
	}

	[Fact]
	public void ZStartsNormalGameWithItsHiScore () {
		PlayerPrefs.SetInt ("HiScorePP", 7);
		Assert.Contains ("HiScore:7", Program.Run ("z"));
		Assert.False (Program.player.Obj [0].activeSelf);
		Assert.Equal (0, Controller.Stopped);
	}

	[Fact]
	public void KStartsHardModeWithSixLives () {
		PlayerPrefs.SetInt ("HiScorePPH", 5);
		var screen = Program.Run ("k 5");
		Assert.Contains ("HiScore:5", screen);
		Assert.Contains ("lives 6", screen);
		Assert.EndsWith ("| hard sky, hard frame, hard mark, field, walls", screen);
	}

	[Fact]
	public void KusoFallsFromTheTopAfterTheDropInterval () {
		// After 40 frames nothing has fallen, and by frame 45 one kuso has, so the first drop
		// comes in between.
		Assert.Contains ("kuso 0", Program.Run ("z 40"));
		Assert.Contains ("kuso 1", Program.Run ("5"));
		var position = Program.Falling ().transform.position;
		Assert.Equal (17, position.y);
		Assert.InRange (position.x, -18, 0);
	}

	[Fact]
	public void PaddleMovesUpToTheEdgesAndTilts () {
		var paddle = Program.player.transform;
		Program.Run ("z");
		// 90 frames left or 180 frames right reach the edges; x turns the paddle down and z up, at
		// 1 degree a frame.
		Program.Run ("left 90");
		Assert.InRange (paddle.position.x, -22.7f, -22);
		Program.Run ("right 180");
		Assert.InRange (paddle.position.x, 22, 22.7f);
		float tilt = paddle.eulerAngles.z;
		Program.Run ("x 30");
		Assert.Equal (tilt - 30, paddle.eulerAngles.z, 2);
		Program.Run ("z 60");
		Assert.Equal (tilt + 30, paddle.eulerAngles.z, 2);
	}

	[Fact]
	public void GoalScoresAndBurstsOnce () {
		Program.Run ("z");
		Drop ();
		Assert.StartsWith ("Score:1 HiScore:1 Combo:1", Program.Run ("goal"));
		Assert.Contains ("burst", Engine.scene.ConvertAll (g => g.name));
		Program.Run ("70");
		// The burst's particles play for one second (60 frames), so after 70 frames it has been
		// removed.
		Assert.DoesNotContain ("burst", Engine.scene.ConvertAll (g => g.name));
	}

	[Fact]
	public void BonusGoalAddsALifeUpToTwenty () {
		Program.Run ("z");
		Drop ();
		var screen = Program.Run ("bonus 5");
		Assert.StartsWith ("Score:1 HiScore:1 Combo:1", screen);
		Assert.Contains ("lives 4", screen);
		Drop ();
		Controller.Life = 20;
		Program.Run ("bonus");
		Assert.Equal (20, Controller.Life);
	}

	[Fact]
	public void MissCostsALifeAndTheCombo () {
		Program.Run ("z");
		Drop ();
		Program.Run ("goal");
		Drop ();
		var screen = Program.Run ("miss 5");
		Assert.Contains ("Combo:0", screen);
		Assert.Contains ("lives 2", screen);
		Drop ();
		Program.Run ("miss 5");
		Drop ();
		Assert.Contains ("Combo:1", Program.Run ("goal"));
	}

	[Fact]
	public void GameOverShowsTheResultAndSavesTheHiScoreOfItsMode () {
		// Both falling kuso are gone at game over, and a score of 1 beats the empty hi score, so
		// new record (Obj[5]) shows.
		Assert.Contains ("Score:1 | lives 0 | kuso 0", GameOver ("z"));
		Assert.Equal (1, PlayerPrefs.GetInt ("HiScorePP", 0));
		Assert.True (Program.controller.Obj [5].activeSelf);
		// An equal score is no new record, but hard mode keeps its own hi score key, so its first
		// game sets one.
		GameOver ("z");
		Assert.False (Program.controller.Obj [5].activeSelf);
		GameOver ("k");
		Assert.Equal (1, PlayerPrefs.GetInt ("HiScorePPH", 0));
		Assert.True (Program.controller.Obj [5].activeSelf);
	}

	[Fact]
	public void ResultScreenSharesClearsAndRestarts () {
		GameOver ("k");
		Program.Run ("return 20");
		Assert.Contains ("open: http://twitter.com/intent/tweet?text=", output.ToString ());
		Assert.Contains ("Score%5B%201%20%5D", output.ToString ());
		PlayerPrefs.SetInt ("HiScorePP", 3);
		Program.Run ("delete");
		// Both keys read 0 though the default is 3, so delete wrote zero to both.
		Assert.Equal (0, PlayerPrefs.GetInt ("HiScorePP", 3) + PlayerPrefs.GetInt ("HiScorePPH", 3));
		var result = Program.controller;
		Program.Run ("escape 20");
		Assert.NotSame (result, Program.controller);
	}

	[Fact]
	public void EscapeDuringPlayRestarts () {
		Program.Run ("z");
		var game = Program.controller;
		Program.Run ("escape 20");
		Assert.NotSame (game, Program.controller);
	}

	[Fact]
	public void SoundFlagPlaysItsClipOnce () {
		Program.Run ("");
		// Index 3 is the miss clip in Build's list; the first line has already started the
		// scripts, and the flag is cleared once the clip is played.
		SoundPlayer.Requests [3] = 1;
		Program.Run ("2");
		Assert.Equal ("sound: miss" + Environment.NewLine, output.ToString ());
		Assert.Equal (0, SoundPlayer.Requests [3]);
	}

	[Fact]
	public void DifficultyFollowsTheScoreBands () {
		Program.Run ("z");
		var bands = new (int score, int hard, float gravity, float timeOut)[] {
			(5, 0, -50, 2.65f), (20, 0, -90, 2.1f), (40, 0, -120, 1.7f), (70, 0, -143, 1.1f), (90, 0, -147, 0.7f), (100, 0, -148, 0.6f), (100, 1, -80, 0.4f)
		};
		foreach (var band in bands) {
			Player.HardMode = band.hard;
			Controller.Score = band.score;
			// This is set so that the next frame applies the band for the new score and mode, e.g.
			// score 40 in normal mode gives gravity -120 and timeOut 1.7.
			Controller.RefreshPending = 1;
			Program.Run ("");
			Assert.Equal (band.gravity, Physics.gravity.y, 3);
			Assert.Equal (band.timeOut, Program.controller.timeOut, 3);
		}
	}
}
