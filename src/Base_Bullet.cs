/*
 * Moves an enemy projectile each frame along Velocity scaled by Speed, optionally steering it
 * toward Target. It removes the projectile after LifeTime seconds, or on hitting the player, where
 * it reports the hit and lets the particle effect finish before destruction.
 */
using UnityEngine;

public class Base_Bullet : MonoBehaviour {

	public Vector3 Velocity;
	public float Speed;
	public float LifeTime;
	private float _aliveTime;
	
	public enum bulletType { SIMPLE, HOMING, SPAWNING };

	public bulletType Type;
	public GameObject Target;
	public ParticleSystem Particles;
	public float HomingUpdate;
	public float HomingInfluence;

	public int HomingTicks;
	private float _homingCounter;

	// Use this for initialization
	void Start () 
	{
		_aliveTime = 0.0f;
		_homingCounter = HomingUpdate;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// SIMPLE keeps Velocity at unit length. HOMING nudges Velocity by HomingInfluence every
		// HomingUpdate+1 frames, because the counter drops by 1 per frame (HomingUpdate 3 fires on
		// the fourth frame). It switches to SIMPLE once HomingTicks reaches 0, so HomingTicks must
		// start positive for that switch to happen.
		switch(Type) 
		{
		case bulletType.SIMPLE:
			Velocity = Velocity.normalized;
			break;
		case bulletType.HOMING:
			_homingCounter -= 1;
			if(_homingCounter < 0) 
			{
				// With no target the counter is not reset, so this check repeats every frame until
				// a target exists.
				if(Target == null)
					break;
				_homingCounter = HomingUpdate;
				HomingTicks--;
				Velocity += (Target.transform.position - transform.position).normalized * HomingInfluence;
				if(HomingTicks == 0)
					Type = bulletType.SIMPLE;
			}
			break;

		}
		transform.Translate(Velocity * Speed * Time.deltaTime);
		_aliveTime += Time.deltaTime;
		if(_aliveTime > LifeTime)
			Destroy(gameObject);
	}

	public void SetVelocity(Vector3 velocity) {
		Velocity = velocity.normalized;
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag.Equals("Player")) {
			other.GetComponent<Character_Health>().OnHit();
			Destroy(GetComponent<MeshRenderer>());
			Particles.Play();
			Destroy(gameObject, Particles.duration);
		}
	}

	public void SetTarget(GameObject target) {
		Target = target;
	}
}
