/*
 * Picks the point an enemy walks to. At start it chooses a random spot inside the bounds and
 * teleports the enemy there. Every TimeToSwitch seconds it then takes either a random step or a
 * fresh random spot. The point is passed to Enemy_Movement every frame.
 */
using UnityEngine;

public class OutputPositionAI : MonoBehaviour {

	public Vector3 OutputPosition;
	public float RepositionDistance;
	private float m_TimePassed;
	public float TimeToSwitch = 1.5f;

	public float m_XBoundaryMax = 10;
	public float m_ZBoundaryMax = 20;
	public float m_XBoundaryMin = 10;
	public float m_ZBoundaryMin = 20;
	// Use this for initialization
	void Start () {
		// Random.value in [0,1] maps linearly into [min, max] on each axis.
		OutputPosition = new Vector3 (Random.value * (m_XBoundaryMax - m_XBoundaryMin) + m_XBoundaryMin, 0, Random.value * (m_ZBoundaryMax - m_ZBoundaryMin) + m_ZBoundaryMin);
		transform.GetComponent<Enemy_Movement>().Teleport(OutputPosition);
		transform.GetComponent<Enemy_Movement>().SetUseTarget(true);
	}
	
	// Update is called once per frame
	void Update () {
		m_TimePassed += Time.deltaTime;
		// A TimeToSwitch of 0 or less keeps the start point for good.
		if(TimeToSwitch > 0 && m_TimePassed > TimeToSwitch) {
			m_TimePassed = 0;
			if(RepositionDistance > 0)
			{
				float distZ = Random.value * RepositionDistance;
				float distX = Random.value * RepositionDistance;

				// Points below half of the max step up and others step down, each by up to
				// RepositionDistance and clamped to the bounds; with a max of 10, x = 3 moves up.
				if(OutputPosition.x < m_XBoundaryMax / 2) {
					OutputPosition.x += distX;
					if(OutputPosition.x > m_XBoundaryMax) {
						OutputPosition.x = m_XBoundaryMax;
					}
				}
				else {
					OutputPosition.x -= distX;
					if(OutputPosition.x < m_XBoundaryMin) {
						OutputPosition.x = m_XBoundaryMin;
					}
				}

				if(OutputPosition.z < m_ZBoundaryMax / 2) {
					OutputPosition.z += distZ;
					if(OutputPosition.z > m_ZBoundaryMax) {
						OutputPosition.z = m_ZBoundaryMax;
					}
				}
				else {
					OutputPosition.z -= distZ;
					if(OutputPosition.z < m_ZBoundaryMin) {
						OutputPosition.z = m_ZBoundaryMin;
					}
				}
			}
			else 
			{
				OutputPosition = new Vector3 (Random.value * (m_XBoundaryMax - m_XBoundaryMin) + m_XBoundaryMin, 0, Random.value * (m_ZBoundaryMax - m_ZBoundaryMin) + m_ZBoundaryMin);
			}
		}
		transform.GetComponent<Enemy_Movement>().SetTarget(OutputPosition);
	}
}
