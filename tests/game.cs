// The jobs, played through the example's scenes and frame loop with input as a player gives it.
using System;
using System.IO;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class game {
	/// <summary>
	/// Collects everything the stubs print, so the tests can count service calls in it.
	/// </summary>
	StringWriter said = new StringWriter();

	/// <summary>
	/// Runs before each test, because the engine's scene, PlayerPrefs and Application state are
	/// static and shared: output is redirected, stored values are cleared, and the game is
	/// relaunched to Menu.
	/// </summary>
	public game() {
		Console.SetOut(said);
		PlayerPrefs.DeleteAll();
		host.launch();
	}

	/// <summary>
	/// Gives the screen line after the last command, or null when no commands are given.
	/// </summary>
	static string play(params string[] lines) {
		string s = null;
		foreach (string line in lines) s = host.run(line);
		return s;
	}

	static GameObject tagged(string tag) { return GameObject.FindGameObjectWithTag(tag); }
	static gameController controller { get { return tagged("GameController").GetComponent<gameController>(); } }
	/// <summary>
	/// The argument is a regular expression, so the count is the number of matches anywhere in the
	/// captured output.
	/// </summary>
	int count(string line) { return Regex.Matches(said.ToString(), line).Count; }

	// Shoots straight right at full draw and sets the target where the arrow first meets it inside the bullseye.
	static void bullseye() {
		play("down -9 -2", "drag -12 -2", "up -12 -2");
		// The release test asserts 39 per second, which is 0.65 per 1/60 frame. Ten frames on, the
		// arrow is then 0.4 short of the target's centre, inside the bullseye's 0.4 plus the
		// arrow's 0.15 half widths. One frame earlier it is 1.05 off, beyond the target's 0.8 plus
		// 0.15, so the first contact is with the bullseye.
		tagged("cell").transform.position = new Vector3(tagged("strela").transform.position.x + 0.65f * 10 + 0.4f, -2, 0);
	}

	// Pulls down and left, so the arrow flies steeply up into the top border, clear of the targets.
	static string missshot() { return play("down -8.5 -3.5", "drag -8.5 -3.5", "up -8.5 -3.5", "wait 0.6"); }

	[Fact]
	public void launch_resets_the_ad_counter_activates_play_games_and_moves_on_to_menu() {
		PlayerPrefs.SetInt("banner", 2);
		// A second launch on top of the constructor's, so the banner value of 2 must be reset by
		// the launch itself.
		host.launch();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("banner", -1));
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.Contains("Play Games: sign-in, not signed in", said.ToString());
	}

	[Fact]
	public void play_opens_main() {
		Assert.StartsWith("Main", play("button load"));
		Assert.Equal("10", tagged("textstreli").GetComponent<Text>().text);
	}

	[Fact]
	public void sound_flips_the_button_and_mains_volume() {
		Assert.EndsWith("sound off", play("button sound"));
		Assert.Equal(-1, PlayerPrefs.GetInt("sound", 1));
		Assert.Contains("volume 0", play("button load"));
		Assert.EndsWith("sound on", play("button load Menu", "button sound"));
		Assert.Contains("volume 1", play("button load"));
	}

	[Fact]
	public void achievements_and_leaderboard_show_play_games_ui_from_menu_and_main() {
		play("button Achievement", "button Leaderboard", "button load", "button Achievement", "button Leaderboard");
		Assert.Equal(2, count("Play Games: achievements UI"));
		Assert.Equal(2, count("Play Games: leaderboard UI"));
	}

	[Fact]
	public void more_apps_asks_chartboost() {
		play("button chartboost");
		Assert.Equal(1, count("Chartboost: more apps"));
	}

	[Fact]
	public void escape_in_the_menu_quits() {
		// Main reads these lines; the Escape key sets the quit flag, so button load is never read
		// and the scene stays Menu.
		Console.SetIn(new StringReader("key Escape\nbutton load\n"));
		host.Main();
		Assert.True(Application.quit);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void the_bow_turns_after_the_pointer_in_the_region_only() {
		play("button load", "down -9 -2", "drag -10 -2");
		Transform bow = tagged("luk").transform;
		Vector3[] ends = tagged("luk").GetComponent<LineRenderer>().positions;
		Assert.Equal(90, bow.rotation.eulerAngles.z, 3);
		Assert.Equal(ends[0].x, ends[2].x, 3);
		Assert.True(ends[0].y > bow.position.y && ends[2].y < bow.position.y);
		Assert.Equal(30, GameObject.scene.Find(g => g.GetComponent<headrotate>() != null).transform.rotation.eulerAngles.z, 3);
		Assert.Equal(-10, tagged("strela").transform.position.x, 3);
		// A drag outside the region leaves the bow where it was; the later drags reach the two
		// ends of its sweep, 160 and 20.
		play("drag -4 -2");
		Assert.Equal(90, bow.rotation.eulerAngles.z, 3);
		play("up -4 -2", "down -9 -5", "drag -9 -5");
		Assert.Equal(160, bow.rotation.eulerAngles.z, 3);
		play("drag -6 -1");
		Assert.Equal(20, bow.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void a_release_in_the_region_shoots_and_leaves_a_trail_that_the_next_shot_clears() {
		play("button load", "wait 0.1");
		tagged("cell").transform.position = new Vector3(5, 3, 0);
		play("down -9 -2", "drag -12 -2", "up -12 -2");
		GameObject arrow = tagged("strela");
		Assert.Equal(9, controller.streli);
		Assert.Equal(39, arrow.GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.Equal(0, arrow.GetComponent<Rigidbody2D>().velocity.y, 3);
		Assert.True(arrow.GetComponent<AudioSource>().isPlaying);
		play("wait 0.2");
		Assert.Equal(45, arrow.transform.rotation.eulerAngles.z, 3);
		// Only copies count: the trail template is out of the scene, so more than two means
		// several dots are live.
		Assert.True(GameObject.FindGameObjectsWithTag("sled").Length > 2);
		Assert.Contains("armed", play("wait 0.5"));
		play("down -9 -2", "up -9 -2");
		Assert.Equal(8, controller.streli);
		Assert.True(GameObject.FindGameObjectsWithTag("sled").Length <= 1);
	}

	[Fact]
	public void leaving_the_region_cancels_the_draw() {
		play("button load", "down -9 -2", "drag -10 -2", "drag -4 -2", "drag -10 -2", "up -10 -2");
		Assert.False(tagged("strela").GetComponent<fly>().press);
		// Cancelling spends no arrow, so the count stays at host's starting 10.
		Assert.Equal(10, controller.streli);
		Assert.Contains("armed", play("wait 0.2"));
	}

	[Fact]
	public void the_first_target_stands_still_until_2000_then_moves_and_turns_back_at_the_edges() {
		play("button load", "wait 0.1");
		Transform cell = tagged("cell").transform;
		// With the score below 2000 the target must hold still. After addScore it moves at speed
		// 2, so 0.5 s moves it about 1 up, and from 4.5 near the edge about 1 back down to 3.5.
		cell.position = new Vector3(4, 0, 0);
		play("wait 1");
		Assert.Equal(0, cell.position.y);
		controller.addScore(2000);
		play("wait 0.5");
		Assert.Equal(1, cell.position.y, 1);
		cell.position = new Vector3(4, 4.5f, 0);
		play("wait 0.5");
		Assert.Equal(3.5, cell.position.y, 1);
	}

	[Fact]
	public void touching_targets_push_apart() {
		play("button load", "wait 0.1");
		GameObject other = UnityEngine.Object.Instantiate(tagged("cell"));
		play("wait 0.1");
		other.transform.position = new Vector3(0, 4, 0);
		tagged("cell").transform.position = new Vector3(8, -4, 0);
		// The first wait lets the copy start, and the spread-out positions leave no contact pair.
		// The next overlap (1.5 apart against 0.8 + 0.8) is then a fresh enter.
		play("wait 0.1");
		other.transform.position = new Vector3(4.5f, 0, 0);
		tagged("cell").transform.position = new Vector3(3, 0, 0);
		play("wait 0.1");
		Assert.True(tagged("cell").GetComponent<Rigidbody2D>().velocity.x < 0);
		Assert.True(other.GetComponent<Rigidbody2D>().velocity.x > 0);
	}

	[Fact]
	public void reverse_mirrors_the_view_swaps_the_colours_and_aims_from_the_other_side() {
		play("button load");
		Color lr = tagged("textLR").GetComponent<Text>().color;
		Assert.Contains("mirrored", play("button reverse"));
		Assert.Equal(lr, tagged("textRL").GetComponent<Text>().color);
		play("down 9 -2", "drag 10 -2");
		Assert.Equal(90, tagged("luk").transform.rotation.eulerAngles.z, 3);
		play("up 10 -2", "wait 1", "down -9 -5", "drag -9 -5");
		Assert.Equal(90, tagged("luk").transform.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void restart_and_menu_load_their_scenes() {
		play("button load");
		controller.score = 30;
		// The restart must reset the shown score to 0 even though the controller's score was set
		// to 30.
		Assert.StartsWith("Main text=0", play("button load Main"));
		Assert.StartsWith("Menu", play("button load Menu"));
	}

	[Fact]
	public void a_bullseye_scores_50_and_two_arrows_and_the_arrow_comes_back() {
		play("button load");
		bullseye();
		Assert.Contains("stopped", play("wait 0.3"));
		Assert.Equal(50, controller.score);
		// 10 arrows, minus one for the shot, plus the two shown as +2, gives 11.
		Assert.Equal(11, controller.streli);
		// Index 0 is load's own popup, which keeps its empty text; index 1 is the copy made for
		// this hit.
		Assert.Equal("+2", GameObject.FindGameObjectsWithTag("textscore")[1].GetComponent<Text>().text);
		// The bullseye plus the stuck arrow; when the arrow is re-armed, the stuck one goes and
		// only the bullseye is left.
		Assert.Equal(2, tagged("cell").transform.childCount);
		Assert.Contains("armed", play("wait 0.5"));
		Assert.Equal(1, tagged("cell").transform.childCount);
	}

	[Fact]
	public void a_miss_rearms_the_arrow() {
		play("button load");
		Assert.Contains("armed", missshot());
		Assert.Equal(9, controller.streli);
		Assert.Equal(0, controller.score);
	}

	[Fact]
	public void reaching_2000_raises_the_level_gives_arrows_cycles_the_background_and_moves_the_target() {
		play("button load");
		// 1950 + 50 reaches 2000 exactly. 21 arrows is the 11 left after the shot and the
		// bullseye, plus ten more.
		controller.score = 1950;
		bullseye();
		play("wait 0.3");
		Assert.Equal("2", tagged("textlevel").GetComponent<Text>().text);
		Assert.Equal(21, controller.streli);
		Assert.Equal("bg1", tagged("bg").GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(tagged("cell").GetComponent<movecell>().statik);
		Assert.Equal(1, count("Achievements: Score 2000"));
	}

	[Fact]
	public void the_last_arrow_ends_the_game_and_every_third_game_over_shows_an_ad() {
		PlayerPrefs.SetInt("bestscore", 40);
		play("button load");
		for (int i = 1; i <= 6; i++) {
			controller.streli = 1;
			controller.score = i * 10;
			Assert.Contains("GAME OVER", missshot());
			Assert.Equal(i * 10 + "", tagged("scoreval").GetComponent<Text>().text);
			Assert.Equal(Math.Max(40, i * 10) + "", tagged("bestscoreval").GetComponent<Text>().text);
			Assert.Null(tagged("cell"));
			Assert.False(tagged("luk").GetComponent<lookatmause>().enabled);
			// Integer division gives 0, 0, 1, 1, 1, 1 for i = 1 to 6, so AdMob shows at the third
			// game over and Chartboost (i / 6) at the sixth.
			Assert.Equal(i / 3 - i / 6, count("AdMob: interstitial"));
			Assert.Equal(i / 6, count("Chartboost: interstitial"));
			play("button load Main");
		}
		// The leaderboard gets 60 once, the best of the six scores and above the stored 40.
		Assert.Equal(1, count("Leaderboard: Score 60"));
	}
}
