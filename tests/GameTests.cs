/*
 * Drives the example game through the stub engine and checks positions, counts, texts and the
 * scores file. Each test starts with Scores.txt deleted and a freshly built level. Run hands lines
 * to Program.Command; as the tests use them, a line such as "30 D LeftShift" steps that many
 * frames with those keys held, while words such as play, hard, restart and name pick menu actions.
 * Helpers look objects up by name, change enemy templates before any copy spawns, or add a bare
 * test gun. Engine, Input and Time state are static and shared, which is why the assembly
 * attribute turns off parallel runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test lets go of the last test's keys, loads the example's level afresh and drives it as the example does:
// keys, buttons and frames.
public class GameTests
{
	public GameTests()
	{
		File.Delete("Scores.txt");
		Engine.Step();
		// Time.time is static and never reset, so it keeps growing from test to test. Load clears
		// every object and every pending destruction before it rebuilds.
		Level.Load();
	}

	static T Get<T>(string name) where T : Component { return Program.Named(name).GetComponent<T>(); }
	static LevelScript MainLevel { get { return Get<LevelScript>("MainLevel"); } }
	static GameObject[] Enemies { get { return GameObject.FindGameObjectsWithTag("Enemy"); } }
	/// <summary>
	/// The implicit bool on GetComponent's result also drops components that have been destroyed.
	/// </summary>
	static IEnumerable<T> Live<T>() where T : Component { return Engine.Objects.Where(o => o.activeSelf && o.GetComponent<T>()).Select(o => o.GetComponent<T>()); }

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Program.Command(line);
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		// Compares by straight-line distance, so the tolerance bounds the total error over all
		// three axes.
		Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
	}

	// Before the first frame: enough health to outlast a long test.
	static void Tough() { Get<Character_Health>("Player").health = 1000; }

	static void EndGame()
	{
		// One frame after health reaches 0 the game is over; the tests that follow read the
		// high-score text and Scores.txt.
		Get<Character_Health>("Player").health = 0;
		Run("1");
	}

	// Every enemy type appears at this one point.
	static void Pin(float x, float z)
	{
		foreach (GameObject type in MainLevel._EnemyTypes)
		{
			// Setting both min and max to the same value shrinks the roaming area to one point.
			// Only templates change, so only enemies spawned afterwards are pinned, and the next
			// test's Load discards the change.
			OutputPositionAI area = type.GetComponent<OutputPositionAI>();
			area.m_XBoundaryMin = area.m_XBoundaryMax = x;
			area.m_ZBoundaryMin = area.m_ZBoundaryMax = z;
		}
	}

	static Base_Spawner Gun(Base_Spawner.spawnerType type, float x)
	{
		// A bare spawner at z 12 with no enemy around it, so nothing shoots or destroys it. It
		// borrows the Gunner's simple bullet, and Frequency 0.1 is a shot every 6 frames.
		Base_Spawner gun = new GameObject("Gun").AddComponent<Base_Spawner>();
		gun.transform.position = new Vector3(x, 0, 12);
		gun.Type = type;
		gun.Bullet = MainLevel._EnemyTypes[0].GetComponent<Base_Spawner>().Bullet;
		gun.Speed = 8;
		gun.Frequency = 0.1f;
		gun.Direction = new Vector3(0, 0, -1);
		gun.Angle = 30;
		gun.Amount = 3;
		return gun;
	}

	[Fact]
	public void TitlePromptPulsesUntilSpaceShowsTheMenu()
	{
		Transform prompt = Program.Named("SpaceToStart").transform;
		float min = 1, max = 1;
		// 200 frames is about 3.3 s, enough for several pulses; the prompt's scale swings between
		// 0.8 and 1.2.
		for (int i = 0; i < 200; i++)
		{
			Engine.Step();
			min = System.Math.Min(min, prompt.localScale.x);
			max = System.Math.Max(max, prompt.localScale.x);
		}
		Assert.InRange(max, 1.2f, 1.21f);
		Assert.InRange(min, 0.79f, 0.8f);
		Run("1 Space");
		Assert.False(Program.Named("SpaceToStart").activeSelf);
		Assert.True(Program.Named("Menu").activeSelf);
	}

	[Fact]
	public void PlayStartsANormalGame()
	{
		// 310 frames is about 5.2 s, just past the first wave's 5 s wait, so the first two enemies
		// are out.
		Run("1 Space", "play", "310");
		Assert.False(Program.Named("Menu").activeSelf);
		Assert.True(Program.Named("Game-GUI").activeSelf);
		Transform camera = Program.Named("Camera").transform;
		Near(Program.Named("Camera-Game").transform.position, camera.position);
		Near(new Vector3(0, -0.7193f, 0.6947f), camera.rotation * new Vector3(0, 0, 1));
		Assert.Equal(2, Enemies.Length);
	}

	[Fact]
	public void HardGameStartsAtWave26AndScoresFiveTimes()
	{
		Run("1 Space", "hard", "310");
		Assert.Equal(14, Enemies.Length);
		Enemy_Health enemy = Enemies[0].GetComponent<Enemy_Health>();
		// Hits Health + 1 times, because an enemy dies only on the hit that takes it below zero.
		// The text still shows 10 after one frame because the displayed score catches up over
		// later frames, as the next test checks.
		for (int i = 0; i <= enemy.Health; i++)
			enemy.GetHit();
		Run("1");
		Assert.Equal(50, Get<Score_Keeper>("Score-Screen").myScore);
		Assert.Equal("Score: 10", Get<Text>("Score-Screen").text);
	}

	[Fact]
	public void ShipMovesWithinItsBoundsOnlyInGame()
	{
		Transform player = Program.Named("Player").transform;
		// Holding D in the menu does not move the ship. In game, shift speed 4 for 0.5 s gives x
		// 2, then speed 8 for 0.5 s takes z from -4 to 0, and 150 more frames of D would reach x
		// 22 but stop at 10.
		Run("1 Space", "60 D");
		Near(new Vector3(0, 0, -4), player.position);
		Run("play", "30 D LeftShift", "30 Z");
		Near(new Vector3(2, 0, 0), player.position);
		Run("150 D");
		Near(new Vector3(10, 0, 0), player.position);
		// Rotations are compared by their effect on one vector, since the stub Quaternion has no
		// equality.
		Near(Quaternion.Euler(new Vector3(-120, -90, 90)) * new Vector3(1, 2, 3), Program.Named("Ship").transform.rotation * new Vector3(1, 2, 3));
		Run("300 S Q");
		Near(new Vector3(-10, 0, -5), player.position);
	}

	[Fact]
	public void PlayerFireHitsEnemiesAndScores()
	{
		Pin(0, 10);
		// Pinned straight ahead of the player, both enemies are in the fan's path; the first burst
		// leaves them alive and the second kills both, for 2 × 10 points.
		Run("1 Space", "play", "310", "25 J", "60");
		Assert.Equal(2, Enemies.Length);
		Run("5 J", "60");
		Assert.Empty(Enemies);
		Assert.Equal(20, Get<Score_Keeper>("Score-Screen").myScore);
		Assert.NotEqual("Score: 20", Get<Text>("Score-Screen").text);
		Run("60");
		Assert.Equal("Score: 20", Get<Text>("Score-Screen").text);
		Run("20 J LeftShift");
		// Normally the side shots have x velocity 20 · sin 15°, about 5.2; with LeftShift held the
		// fan closes to within ±0.9.
		Assert.All(Live<Base_Character_Bullet>().TakeLast(3), b => Assert.InRange(b._velocity.x, -0.9f, 0.9f));
	}

	[Fact]
	public void WavesArriveWithTheSliderShowingTheirTime()
	{
		Tough();
		Run("1 Space", "play", "60");
		Slider slider = Get<Slider>("Wave-Slider");
		Assert.Equal(5, slider.maxValue);
		// After 1 s of the 5 s wait the slider reads about 4, so it shows the time left.
		Assert.InRange(slider.value, 3.9f, 4.1f);
		Run("250");
		Assert.Equal(2, Enemies.Length);
		Assert.All(Enemies, e => Assert.Equal(3, e.GetComponent<Enemy_Health>().Health));
		Assert.Equal(10, slider.maxValue);
	}

	[Fact]
	public void EnemiesRoamTheirArea()
	{
		Tough();
		GameObject enemy = (GameObject)Object.Instantiate(MainLevel._EnemyTypes[0]);
		OutputPositionAI area = enemy.GetComponent<OutputPositionAI>();
		Run("1");
		HashSet<Vector3> targets = new HashSet<Vector3>();
		int moving = 0;
		for (int i = 0; i < 300; i++)
		{
			Vector3 before = enemy.transform.position;
			Run("1");
			Vector3 position = enemy.transform.position;
			Assert.InRange(position.x, -10.1f, 10.1f);
			// Bounds are x -10 to 10 and z 10 to 20 with 0.1 of slack, and each frame's step is at
			// most speed 3 × 1/60.
			Assert.InRange(position.z, 9.9f, 20.1f);
			Assert.True(Vector3.Distance(before, position) < 3 / 60f + 1e-4f);
			moving += Vector3.Distance(before, position) > 0 ? 1 : 0;
			targets.Add(area.OutputPosition);
		}
		Assert.Equal(4, targets.Count);
		Assert.True(moving > 100);
	}

	[Fact]
	public void EnemiesFireBulletsThatMoveAndExpire()
	{
		Tough();
		Pin(5, 15);
		Object.Instantiate(MainLevel._EnemyTypes[0]);
		// After 65 frames only the one-second spawner has fired once; the 1.5 s burnout spawner
		// has not fired yet.
		Run("65");
		Base_Bullet bullet = Assert.Single(Live<Base_Bullet>());
		Vector3 at = bullet.transform.position;
		Run("30");
		// 30 frames at speed 8 is 0.5 s × 8 = 4 units along -z.
		Near(at + new Vector3(0, 0, -4), bullet.transform.position);
		// Shot near frame 60 with a 4 s LifeTime, the bullet should go near frame 300: alive at
		// 295, gone by 310.
		Run("200");
		Assert.True(bullet);
		Run("15");
		Assert.False(bullet);
	}

	[Fact]
	public void EnemyBulletsCostHealthThroughTheShield()
	{
		Run("1 Space", "play");
		GameObject shot = MainLevel._EnemyTypes[0].GetComponent<Base_Spawner>().Bullet;
		Transform camera = Program.Named("Camera").transform;
		for (int hit = 1; hit <= 4; hit++)
		{
			// The 60-frame wait outlasts the half-second hit delay, so each dropped bullet costs
			// one health point.
			Run("60");
			((GameObject)Object.Instantiate(shot)).transform.position = Program.Named("Player").transform.position;
			float x = camera.position.x;
			Run("3");
			Assert.Equal(6 - hit, Get<Character_Health>("Player").health);
			Assert.NotEqual(x, camera.position.x);
		}
		Assert.Equal("Critical Damage!", Get<TextMesh>("Damage-Indicator").text);
	}

	[Fact]
	public void AGameThroughTheButtonsEndsOnTheEndScreen()
	{
		// GetKeyDown fires only on the first of the 60 Space frames. Without Tough the 6 health
		// points run out within the 6600 frames, about 110 s.
		Run("60 Space", "play", "600 J", "6600");
		Assert.True(Program.Named("End-Screen").activeSelf);
		Assert.False(Program.Named("Player").activeSelf);
		Assert.Empty(Enemies);
		Assert.Equal("No-Name : " + Get<Score_Keeper>("Score-Screen").myScore + "\n", Get<Text>("High-Score").text);
		Assert.Contains("No-Name", File.ReadAllText("Scores.txt"));
	}

	[Fact]
	public void TypedNameReplacesNoName()
	{
		Run("1 Space", "play");
		EndGame();
		Run("name Ace");
		Assert.Equal("Ace : 0\n", Get<Text>("High-Score").text);
		Assert.Contains("Ace", File.ReadAllText("Scores.txt"));
		Assert.DoesNotContain("No-Name", File.ReadAllText("Scores.txt"));
	}

	[Fact]
	public void RestartBringsBackAFreshLevel()
	{
		Run("1 Space", "play", "310", "60 D");
		// The added score must not survive the restart; the checks below expect Score: 0.
		Get<Score_Keeper>("Score-Screen").AddScore(30);
		EndGame();
		Run("restart", "1");
		Assert.True(Program.Named("SpaceToStart").activeSelf);
		Assert.False(Program.Named("End-Screen").activeSelf);
		Near(new Vector3(0, 0, -4), Program.Named("Player").transform.position);
		Assert.Equal(6, Get<Character_Health>("Player").health);
		Assert.Equal("Score: 0", Get<Text>("Score-Screen").text);
		Run("1 Space", "play", "60");
		Assert.Empty(Enemies);
		Assert.Equal(5, Get<Slider>("Wave-Slider").maxValue);
	}

	[Fact]
	public void BackgroundScrollsAndWraps()
	{
		Transform background = Program.Named("Background").transform;
		Run("1");
		// One frame moved the background by -0.8, which is 48 units per second. A position past
		// the wrap point is put back at z 195.
		Assert.Equal(-0.8f, background.position.z, 3);
		background.position = new Vector3(0, 0, -204.5f);
		Run("1");
		Assert.Equal(195f, background.position.z);
	}

	[Fact]
	public void HomingBulletsBendTowardThePlayerThenFlyStraight()
	{
		GameObject shot = (GameObject)Object.Instantiate(MainLevel._EnemyTypes[1].GetComponent<Base_Spawner>().Bullet);
		Base_Bullet bullet = shot.GetComponent<Base_Bullet>();
		shot.transform.position = new Vector3(6, 0, 10);
		bullet.SetVelocity(new Vector3(0, 0, -1));
		bullet.SetTarget(Program.Named("Player"));
		bullet.Speed = 8;
		Run("30");
		// Starting at x 6, the homing bullet turns toward the player, who is at x 0.
		Assert.InRange(shot.transform.position.x, 0f, 5.9f);
		Run("40");
		Assert.Equal(Base_Bullet.bulletType.SIMPLE, bullet.Type);
		Vector3 a = shot.transform.position;
		Run("10");
		Vector3 b = shot.transform.position;
		Run("10");
		Near(b - a, shot.transform.position - b, 1e-3f);
		// Once SIMPLE, the bullet covers equal steps in equal times: 10 frames at speed 8 is 8/6
		// units.
		Assert.Equal(8 / 6f, Vector3.Distance(a, b), 3);
	}

	[Fact]
	public void CameraShakesBelowThreeHealthUntilRecharged()
	{
		Run("1 Space", "play", "60");
		for (int i = 0; i < 4; i++)
		{
			// Four hits 40 frames apart, each past the half-second delay, leave health 2, below
			// the shake threshold of 3.
			Get<Character_Health>("Player").OnHit();
			Run("40");
		}
		Transform camera = Program.Named("Camera").transform;
		float shake = 0;
		for (int i = 0; i < 10; i++)
		{
			float x = camera.position.x;
			Run("1");
			shake = System.Math.Max(shake, System.Math.Abs(camera.position.x - x));
		}
		Assert.True(shake > 0.1f);
		Get<Shield_Hit>("Shield").Recharge();
		Run("60");
		float still = camera.position.x;
		Run("1");
		Assert.Equal(still, camera.position.x, 3);
	}

	static Vector3[] Volley(Base_Spawner.spawnerType type)
	{
		Base_Spawner gun = Gun(type, 4);
		// Frequency 0 fires on the first frame. Bullets spawned during that Step were not in its
		// snapshot, so they still sit at z 12, which sets them apart from older bullets.
		gun.Frequency = 0;
		Run("1");
		gun.gameObject.SetActive(false);
		return Live<Base_Bullet>().Where(b => b.transform.position.z == 12).Select(b => b.Velocity).ToArray();
	}

	[Fact]
	public void SpawnersSpreadTheirFanAndAimAtThePlayer()
	{
		// These are sin and cos of 15°, half the 30° fan. The enemy fan points along -z, so its x
		// order runs opposite to the player's.
		float sin = 0.2588f, cos = 0.9659f;
		Run("1 Space", "play", "12 J");
		Vector3[] shots = Live<Base_Character_Bullet>().Select(b => b._velocity).ToArray();
		Assert.Equal(3, shots.Length);
		Near(new Vector3(sin, 0, cos) * 20, shots[0]);
		Near(new Vector3(0, 0, 20), shots[1]);
		Near(new Vector3(-sin, 0, cos) * 20, shots[2]);
		Vector3[] region = Volley(Base_Spawner.spawnerType.REGION);
		Near(new Vector3(-sin, 0, -cos), region[0]);
		Near(new Vector3(0, 0, -1), region[1]);
		Near(new Vector3(sin, 0, -cos), region[2]);
		Vector3 aim = (Program.Named("Player").transform.position - new Vector3(4, 0, 12)).normalized;
		Near(aim, Assert.Single(Volley(Base_Spawner.spawnerType.HOMING)), 0.02f);
		Vector3[] fan = Volley(Base_Spawner.spawnerType.HOMING_REGION);
		Near(aim, fan[1]);
		// 0.2611 is 2 · sin 7.5°, the distance between two unit vectors 15° apart.
		Assert.All(new[] { fan[0], fan[2] }, v => Assert.Equal(0.2611f, Vector3.Distance(aim, v), 3));
	}

	[Fact]
	public void BurnoutSpawnersRestAndResumeOthersStop()
	{
		Base_Spawner burnout = Gun(Base_Spawner.spawnerType.SIMPLE, -8);
		burnout.burnout = true;
		burnout.LifeTime = 1;
		burnout.burnoutTime = 1;
		GameObject plain = Gun(Base_Spawner.spawnerType.SIMPLE, 8).gameObject;
		plain.GetComponent<Base_Spawner>().LifeTime = 1;
		List<(int, float)> shots = new List<(int, float)>();
		HashSet<Base_Bullet> seen = new HashSet<Base_Bullet>();
		for (int frame = 1; frame <= 240; frame++)
		{
			Run("1");
			// HashSet.Add returns true only for a bullet not seen before, so each shot is logged
			// once, at the frame and gun x where it appears.
			foreach (Base_Bullet b in Live<Base_Bullet>().Where(seen.Add))
				shots.Add((frame, b.transform.position.x));
		}
		int Count(float x, int from, int to) { return shots.Count(s => s.Item2 == x && s.Item1 >= from && s.Item1 <= to); }
		// The windows leave a few frames of slack at each switch. The burnout gun is idle in its
		// first second, fires in its second, rests, then fires again. The plain gun fires for its
		// one-second LifeTime and then its spawner is removed.
		Assert.Equal(new[] { 0, 8, 0, 8 }, new[] { Count(-8, 1, 55), Count(-8, 65, 125), Count(-8, 130, 175), Count(-8, 185, 240) });
		Assert.Equal(new[] { 8, 0 }, new[] { Count(8, 1, 61), Count(8, 62, 240) });
		Assert.Null(plain.GetComponent<Base_Spawner>());
	}

	[Fact]
	public void EnemiesDieOnTheHitBelowZeroAndScoreOnce()
	{
		GameObject enemy = (GameObject)Object.Instantiate(MainLevel._EnemyTypes[0]);
		Run("1");
		enemy.GetComponent<Enemy_Health>().GetHit();
		Run("1");
		Assert.True(enemy);
		enemy.GetComponent<Enemy_Health>().GetHit();
		Run("1");
		Assert.False(enemy);
		Assert.Equal(10, Get<Score_Keeper>("Score-Screen").myScore);
	}

	[Fact]
	public void WavesFollowTheCountdownAfterTheLastEnemyAndTheTimer()
	{
		Tough();
		Run("1 Space", "play", "310", "120");
		foreach (GameObject enemy in Enemies)
			Object.Destroy(enemy);
		// After the last enemy goes, the next wave is due about 5 s later: none at 295 frames, two
		// by 305.
		Run("295");
		Assert.Empty(Enemies);
		Run("10");
		Assert.Equal(2, Enemies.Length);
		Run("610");
		Assert.Equal(4, Enemies.Length);
		Run("600");
		Assert.Equal(7, Enemies.Length);
	}

	[Fact]
	public void HitsWaitHalfASecondAndTheShieldRechargesInFortySeconds()
	{
		Character_Health health = Get<Character_Health>("Player");
		Run("1");
		// Two hits in the same frame count once, taking health from 6 to 5. The third hit comes 29
		// frames later, inside the 30-frame half second, so it is ignored.
		health.OnHit();
		health.OnHit();
		Run("29");
		health.OnHit();
		Assert.Equal(5, health.health);
		Run("2");
		health.OnHit();
		Assert.Equal(4, health.health);
		// 40 s is 2400 frames at the stub's 1/60 s.
		Run("2360");
		Assert.Equal(4, health.health);
		Run("20");
		Assert.Equal(6, health.health);
	}

	[Fact]
	public void ScoresFileKeepsEveryGame()
	{
		Run("1 Space", "play");
		Get<Score_Keeper>("Score-Screen").AddScore(30);
		EndGame();
		Assert.True(File.Exists("Scores.txt"));
		// Load rebuilds the level without deleting Scores.txt, so the second game's line is
		// appended after the first one's.
		Level.Load();
		Run("1 Space", "play");
		Get<Score_Keeper>("Score-Screen").AddScore(40);
		EndGame();
		Assert.Equal("No-Name : 30\nNo-Name : 40\n", Get<Text>("High-Score").text);
	}
}
