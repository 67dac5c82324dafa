/*
 * Moves a player projectile by its stored velocity, which already includes the speed, and expires
 * it after LifeTime seconds. On touching an Enemy-tagged collider it calls that enemy's GetHit,
 * hides the mesh and destroys itself once the particles have played.
 */
using UnityEngine;

public class Base_Character_Bullet : MonoBehaviour {

	public Vector3 _velocity;
	public ParticleSystem Particles;
	public float LifeTime;
	private float _aliveTime;

	// Use this for initialization
	void Start () 
	{
		_aliveTime = 0.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Translate(_velocity * Time.deltaTime);
		_aliveTime += Time.deltaTime;
		if(_aliveTime > LifeTime)
			Destroy(gameObject);
	}

	public void SetVelocity(Vector3 velocity) {
		_velocity = velocity;
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag.Equals("Enemy")) {
			other.GetComponent<Enemy_Health>().GetHit();
			Destroy(GetComponent<MeshRenderer>());
			Particles.Play();
			Destroy(gameObject, Particles.duration);
		}
	}
}
