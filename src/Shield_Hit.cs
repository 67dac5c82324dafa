/*
 * Turns a shield's hit points into colors: its own material flashes after each hit, and below half
 * health both it and the Damage-Indicator object pulse and show Critical Damage!. Health must be
 * set before Start, since each color divides by _maxHealth. OnHit and Recharge report the new
 * health to the Camera object's CameraController.
 */
using UnityEngine;

public class Shield_Hit : MonoBehaviour {
    private float visibility;
    private float _health;
    private float _maxHealth;

    private float pulser;
    private bool pulserup = true;
    
	/// <summary>
	/// Setting Health also sets the maximum, so the shield starts at full strength.
	/// </summary>
	public float Health {
		get {
			return _health;
		}
		set {
			_health = value;
			_maxHealth = value;
		}
	}

    /**
     * Called on Level Load and sets Render-Color
     */
	void Start() {
        GameObject indicator = GameObject.Find("Damage-Indicator");
        indicator.GetComponent<Renderer>().material.SetColor("_Color", new Color((1 - (_health / _maxHealth)) * 4f, (_health / _maxHealth) * 2, 0.5f, 0));
	}
	
	/**
     * Called every frame 
     */
	void Update () {
        // After OnHit resets it to 1, the alpha fades to 0 in about 0.67 seconds.
        visibility -= Time.deltaTime * 1.5f;
        gameObject.GetComponent<Renderer>().material.SetColor("_Color", new Color((1 - (_health / _maxHealth)) * 4f, (_health / _maxHealth) * 2, 0.5f, visibility));

        // Once pulsing starts, pulser > 0 keeps it running after Recharge until the ramp falls
        // back below 0.
        if(_health < _maxHealth/2 || pulser > 0)
        {
            GameObject.Find("Damage-Indicator").GetComponent<TextMesh>().text = "Critical Damage!";

            if (pulserup)
            {
                pulser += Time.deltaTime;
            }
            else
            {
                pulser -= Time.deltaTime;
            }

            if (pulser > 0.7f)
            {
                pulserup = false;
            }

            if (pulser < 0f)
            {
                pulserup = true;
            }

            // Replaces the fade color set above, using pulser (0 to about 0.7) as the alpha.
            gameObject.GetComponent<Renderer>().material.SetColor("_Color", new Color((1 - (_health / _maxHealth)) * 4f, (_health / _maxHealth) * 2, 0.2f, pulser));

            GameObject indicator = GameObject.Find("Damage-Indicator");
            indicator.GetComponent<Renderer>().material.SetColor("_Color", new Color((1 - (_health / _maxHealth)) * 4f, (_health / _maxHealth) * 2, 0.2f, pulser));
        }
        
    }

    /**
     * Called when hit
     */
	public void OnHit() {
		this.visibility = 1;
		_health--;

        CameraController cam = GameObject.Find("Camera").GetComponent<CameraController> ();
        cam.GetHit (_health, _maxHealth);
	}
	public void Recharge() {
        _health = _maxHealth;

        CameraController cam = GameObject.Find("Camera").GetComponent<CameraController>();
        cam.Recharge(_health);
    }
}
