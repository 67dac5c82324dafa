/*
 * Fires player projectiles while the Fire axis is held, at most once per Frequency seconds. A shot
 * is a single bullet along Direction, a fan spread around Direction, or a single shot or fan aimed
 * at Player. Each bullet receives its full velocity, speed included, through SetVelocity. With
 * LifeTime above 0 the component removes itself after that many seconds.
 */
using UnityEngine;

public class Base_Character_Spawner : MonoBehaviour {

	public enum spawnerType { SIMPLE, REGION, PATTERN, HOMING, HOMING_REGION, MULTI };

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
	// Use this for initialization
	void Start () 
	{
		_aliveTime = 0.0f;
		_spawnCountDown = Frequency;
	}
	
	// Update is called once per frame
	void Update () 
	{
		_aliveTime += Time.deltaTime;
		// The countdown keeps falling while the button is up, so the first press after a pause
		// fires at once.
		_spawnCountDown -= Time.deltaTime;

		if(_aliveTime > LifeTime && LifeTime > 0)
			Destroy(this);

		if (_spawnCountDown < 0 && Input.GetAxis("Fire") > 0) {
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
			dir = Direction * Speed;
			spawn.GetComponent<Base_Character_Bullet>().SetVelocity(dir);
			break;
		case spawnerType.REGION:
			Vector3 normDir = Direction.normalized;
			for(int i = 0; i < Amount; i++) {
				spawn = (GameObject) Instantiate(Bullet);
				spawn.transform.position = transform.position;
				// Spreads Amount shots evenly from -Angle/2 to +Angle/2 degrees; Angle 30 and
				// Amount 4 give -15, -5, 5 and 15.
				float diff = -Angle / 2 + (Angle / (Amount - 1)) * i;
				Vector3 ortVec = Vector3.zero;
				// (-z, 0, x) is the aim turned a quarter turn within the XZ plane. Adding it
				// scaled by tan(diff) and normalizing turns the shot by diff degrees.
				ortVec.x = - normDir.z;
				ortVec.z = normDir.x;
				dir = normDir + ortVec.normalized * Mathf.Tan(Mathf.Deg2Rad * diff);
				// Past ±90 degrees the tangent changes sign, so the sum points diff-180 degrees
				// away; negating it yields a turn of diff degrees.
				if(diff < -90.0f || diff > 90.0f)
				{
					dir = -dir.normalized * Speed;
				} else {
					dir = dir.normalized * Speed;
				}
				spawn.GetComponent<Base_Character_Bullet>().SetVelocity(dir);
			}
			break;
		case spawnerType.HOMING:
			spawn = (GameObject) Instantiate(Bullet);
			spawn.transform.position = transform.position;
			Vector3 dirVec = Player.transform.position - transform.position;
			dir = dirVec.normalized * Speed;
			spawn.GetComponent<Base_Character_Bullet>().SetVelocity(dir);
			break;
		case spawnerType.HOMING_REGION:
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
				spawn.GetComponent<Base_Character_Bullet>().SetVelocity(dir);
			}
			break;
		}
	}
	
}
