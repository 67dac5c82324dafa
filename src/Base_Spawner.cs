/*
 * Fires Base_Bullet projectiles every Frequency seconds in one of several shapes, gives each the
 * object named Player (when found at start) as its target, and sets its Speed. LifeTime bounds how
 * long it fires. Without burnout the component then removes itself; with burnout it alternates
 * LifeTime seconds of firing with burnoutTime seconds of pause.
 */
using UnityEngine;

public class Base_Spawner : MonoBehaviour {

	public enum spawnerType { SIMPLE, REGION, PATTERN, HOMING, HOMING_REGION, MULTI, SPAWNING };
	
	public GameObject Bullet;
	public float Speed;
	public float Frequency;
	public float LifeTime;
	public spawnerType Type;

	public Vector3 Direction;
	public float Angle;
	public int Amount;

	public GameObject Player;

	public GameObject[] Bullet_Multi;

	private float _aliveTime;
	private float _spawnCountDown;

	public bool burnout;
	public int burnoutTime = 1;
	public float timeout;

	// Use this for initialization
	void Start () 
	{
		_aliveTime = 0.0f;
		_spawnCountDown = Frequency;

		Player = GameObject.Find ("Player");

		// Starting past LifeTime makes the first Update (with LifeTime above 0) enter the pause,
		// so a burnout emitter waits burnoutTime seconds before its first volley.
		if(burnout) {
			_aliveTime = LifeTime + 1f;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// During a pause both the lifetime and the spawn countdown are frozen.
		if(timeout > 0) {
			timeout -= Time.deltaTime;
			return;
		}

		_aliveTime += Time.deltaTime;
		_spawnCountDown -= Time.deltaTime;

		if(_aliveTime >= LifeTime && LifeTime > 0) {
			if(burnout) {
				timeout = burnoutTime;
				_aliveTime = 0f;
				return;
			}
			else {
				Destroy(this);
			}
		}
		
		if (_spawnCountDown < 0) {
			_spawnCountDown = Frequency;
			SpawnBullet();
		}
	}


	void SpawnBullet() {
		GameObject spawn;
		Vector3 dir = Vector3.zero;
		switch(Type) {
		case spawnerType.SIMPLE:
			spawn = (GameObject) Instantiate(Bullet);
			spawn.transform.position = transform.position;
			// SetVelocity normalizes, so only the direction matters here; the bullet's Speed field
			// sets the pace.
			dir = Direction;
			spawn.GetComponent<Base_Bullet>().SetVelocity(dir);
			if(Player != null) {
				spawn.GetComponent<Base_Bullet>().SetTarget(Player);
			}
			spawn.GetComponent<Base_Bullet>().Speed = Speed;
			break;
		case spawnerType.REGION:
			Vector3 normDir = Direction.normalized;
			for(int i = 0; i < Amount; i++) {
				spawn = (GameObject) Instantiate(Bullet);
				spawn.transform.position = transform.position;
				// Uses the same evenly spaced fan as the player spawner. It places Amount shots
				// from -Angle/2 to +Angle/2, turned within the XZ plane through the perpendicular
				// vector, with the sign flip beyond ±90 degrees.
				float diff = -Angle / 2 + (Angle / (Amount - 1)) * i;
				Vector3 ortVec = Vector3.zero;
				ortVec.x = - normDir.z;
				ortVec.z = normDir.x;
				dir = normDir + ortVec.normalized * Mathf.Tan(Mathf.Deg2Rad * diff);
				if(diff < -90.0f || diff > 90.0f)
				{
					dir = -dir.normalized * Speed;
				} else {
					dir = dir.normalized * Speed;
				}
				spawn.GetComponent<Base_Bullet>().Speed = Speed;
				spawn.GetComponent<Base_Bullet>().SetVelocity(dir);
				if(Player != null) {
					spawn.GetComponent<Base_Bullet>().SetTarget(Player);
				}
			}
			break;
		case spawnerType.HOMING:
			spawn = (GameObject) Instantiate(Bullet);
			spawn.transform.position = transform.position;
			// Player must be present for this case. A random offset of up to 0.1 on x and z varies
			// the aim slightly.
			Vector3 dirVec = Player.transform.position - transform.position + new Vector3(Random.Range(-0.1f,0.1f), 0f, Random.Range(-0.1f,0.1f));
			dir = dirVec.normalized * Speed;
			spawn.GetComponent<Base_Bullet>().SetVelocity(dir);
			if(Player != null) {
				spawn.GetComponent<Base_Bullet>().SetTarget(Player);
			}
			spawn.GetComponent<Base_Bullet>().Speed = Speed;
			break;
		case spawnerType.HOMING_REGION:
			// Centres the fan on the player's position at the moment of firing.
			Vector3 normPlayerDir = (Player.transform.position - transform.position).normalized;
			for(int i = 0; i < Amount; i++) {
				spawn = (GameObject) Instantiate(Bullet);
				spawn.transform.position = transform.position;
				float diff = -Angle / 2 + (Angle / (Amount - 1)) * i;
				Vector3 ortVec = Vector3.zero;
				ortVec.x = - normPlayerDir.z;
				ortVec.z = normPlayerDir.x;
				dir = normPlayerDir + ortVec.normalized * Mathf.Tan(Mathf.Deg2Rad * diff);
				if(diff < -90.0f || diff > 90.0f)
				{
					dir = -dir.normalized * Speed;
				} else {
					dir = dir.normalized * Speed;
				}
				spawn.GetComponent<Base_Bullet>().SetVelocity(dir);
				spawn.GetComponent<Base_Bullet>().Speed = Speed;
				if(Player != null) {
					spawn.GetComponent<Base_Bullet>().SetTarget(Player);
				}
			}
			break;
		}
	}
}
