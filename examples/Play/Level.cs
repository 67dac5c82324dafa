// Does Unity's part for the scripts: the scene they expect, by name, tag and reference.
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
	// Registers the scene as level 0, so that LevelScript.Restart builds it again, and loads it.
	public static void Load()
	{
		Application.levels = new System.Action[] { Build };
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Creates every object the example's scripts reach by name, tag or field, and writes
	/// references straight into their fields. Each call starts from an empty scene, because
	/// Application.LoadLevel clears the engine's objects before it calls this.
	/// </summary>
	public static void Build()
	{
		GameObject menu = Hidden(new GameObject("Menu"));
		GameObject gameGui = Hidden(new GameObject("Game-GUI"));
		GameObject endScreen = Hidden(new GameObject("End-Screen"));
		SceneState state = new GameObject("Scene-State").AddComponent<SceneState>();
		state.GuiMenu = menu;
		state.GuiGame = gameGui;
		new GameObject("SpaceToStart").AddComponent<SpaceToStart>().menuScreen = menu;
		GameObject scoreScreen = new GameObject("Score-Screen");
		scoreScreen.AddComponent<Text>();
		scoreScreen.AddComponent<Score_Keeper>();
		new GameObject("High-Score").AddComponent<Text>();
		new GameObject("Name-Input-Field").AddComponent<Text>();

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		// The player starts at z -4, which is also where a restarted level puts it back.
		player.transform.position = new Vector3(0, 0, -4);
		Character_Health health = player.AddComponent<Character_Health>();
		health.health = 6;
		health.endScreen = endScreen;
		Character_Movement movement = player.AddComponent<Character_Movement>();
		movement.Speed = 8;
		movement.ShiftSpeed = 4;
		// Only the minimum bounds are set here; the maxima keep Character_Movement's own values.
		movement.m_XBoundaryMin = -10;
		movement.m_ZBoundaryMin = -5;
		player.AddComponent<Collider>();
		Base_Character_Spawner gun = player.AddComponent<Base_Character_Spawner>();
		// Each burst is three bullets at speed 20 along +z, every 0.15 s. The 30° Angle spans the
		// fan, so the side shots leave 15° either side of straight ahead, as the spawner test
		// checks.
		gun.Type = Base_Character_Spawner.spawnerType.REGION;
		gun.Amount = 3;
		gun.Angle = 30;
		gun.Direction = new Vector3(0, 0, 1);
		gun.Speed = 20;
		gun.Frequency = 0.15f;
		gun.Bullet = Bullet("Player-Bullet");
		// Particles points at the template's own ParticleSystem. When Instantiate copies the
		// bullet, GameObject.Copy redirects such fields to the copy's components, so each shot
		// gets its own.
		Base_Character_Bullet shot = gun.Bullet.AddComponent<Base_Character_Bullet>();
		shot.LifeTime = 1.5f;
		shot.Particles = gun.Bullet.GetComponent<ParticleSystem>();
		player.AddComponent<Character_Spawner_Switcher>();
		// Binds the axis name Fire to the key held in KeyBinds' Fire field, so
		// Input.GetAxis("Fire") reads 1 while that key is down.
		Input.axes["Fire"] = player.AddComponent<KeyBinds>().Fire;
		new GameObject("Ship").AddComponent<Ship_Tilt>();
		// AddComponent returns the component, so .gameObject reaches the new object and gives it a
		// MeshRenderer as well.
		new GameObject("Shield").AddComponent<Shield_Hit>().gameObject.AddComponent<MeshRenderer>();
		new GameObject("Damage-Indicator").AddComponent<TextMesh>().gameObject.AddComponent<MeshRenderer>();

		CameraController cam = new GameObject("Camera").AddComponent<CameraController>();
		cam.player = player;
		cam.target1 = new GameObject("Camera-Game");
		cam.target1.transform.position = new Vector3(0, 20, -20);
		cam.target2 = new GameObject("Camera-Menu");
		// The camera starts on the menu view, the same point as target2; target1 at (0, 20, -20)
		// is the in-game view.
		cam.target2.transform.position = cam.transform.position = new Vector3(0, 4, -14);
		new GameObject("Background").AddComponent<BackgroundMove>();

		LevelScript level = new GameObject("MainLevel").AddComponent<LevelScript>();
		level.WaveSlider = new GameObject("Wave-Slider").AddComponent<Slider>();
		GameObject simple = EnemyBullet("Enemy-Bullet", Base_Bullet.bulletType.SIMPLE);
		GameObject homing = EnemyBullet("Homing-Bullet", Base_Bullet.bulletType.HOMING);
		// Order matters here: the tests take index 0 as the Gunner, whose first spawner fires
		// simple bullets, and index 1 as the Hunter, whose first spawner fires homing ones.
		level._EnemyTypes = new GameObject[] {
			Enemy("Gunner", Spawner(Base_Spawner.spawnerType.SIMPLE, simple, 1f, false), Spawner(Base_Spawner.spawnerType.REGION, simple, 1.5f, true)),
			Enemy("Hunter", Spawner(Base_Spawner.spawnerType.HOMING, homing, 2f, false), Spawner(Base_Spawner.spawnerType.HOMING_REGION, simple, 3f, false)),
		};
	}

	/// <summary>
	/// Hidden objects are skipped by Find, by the tag searches, by Start and Update, and by
	/// collisions, so the bullets and enemy types built here serve only as templates. Copies made
	/// by Object.Instantiate come out active, because Copy does not carry activeSelf over.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject Bullet(string name)
	{
		GameObject bullet = Hidden(new GameObject(name));
		bullet.AddComponent<Collider>().radius = 0.3f;
		bullet.AddComponent<MeshRenderer>();
		bullet.AddComponent<ParticleSystem>();
		return bullet;
	}

	static GameObject EnemyBullet(string name, Base_Bullet.bulletType type)
	{
		// Both enemy bullets get these settings, SIMPLE ones included, and each takes Particles
		// from its own object.
		GameObject bullet = Bullet(name);
		Base_Bullet script = bullet.AddComponent<Base_Bullet>();
		script.Type = type;
		script.LifeTime = 4;
		script.Particles = bullet.GetComponent<ParticleSystem>();
		script.HomingUpdate = 6;
		script.HomingTicks = 8;
		script.HomingInfluence = 0.5f;
		return bullet;
	}

	// A burnout spawner fires for 3 s and rests 2 s; the others never stop.
	static System.Action<GameObject> Spawner(Base_Spawner.spawnerType type, GameObject bullet, float frequency, bool burnout)
	{
		// Returns a deferred setup rather than a spawner, so that Enemy can add each spawner to
		// the enemy object it is building.
		return enemy => {
			Base_Spawner spawner = enemy.AddComponent<Base_Spawner>();
			spawner.Type = type;
			spawner.Bullet = bullet;
			spawner.Frequency = frequency;
			spawner.Speed = 8;
			spawner.burnout = burnout;
			spawner.LifeTime = burnout ? 3 : 0;
			spawner.burnoutTime = 2;
			spawner.Direction = new Vector3(0, 0, -1);
			spawner.Angle = 40;
			spawner.Amount = 3;
		};
	}

	static GameObject Enemy(string name, params System.Action<GameObject>[] spawners)
	{
		// Templates are inactive but tagged Enemy, so FindGameObjectsWithTag counts only live
		// copies. With Health 1 an enemy survives one hit and dies on the next, scoring 10. Its
		// roaming area starts at x -10 and z 10.
		GameObject enemy = Hidden(new GameObject(name));
		enemy.tag = "Enemy";
		Enemy_Health health = enemy.AddComponent<Enemy_Health>();
		health.Health = 1;
		health.Score = 10;
		enemy.AddComponent<Enemy_Movement>().Speed = 3;
		OutputPositionAI area = enemy.AddComponent<OutputPositionAI>();
		area.m_XBoundaryMin = -10;
		area.m_ZBoundaryMin = 10;
		enemy.AddComponent<Collider>().radius = 0.8f;
		// Spawners are added in argument order, so the first one listed is the one
		// GetComponent<Base_Spawner> returns.
		foreach (System.Action<GameObject> spawner in spawners)
			spawner(enemy);
		return enemy;
	}
}
