using UnityEngine;

public class Projectile : GDG_Main {

	private float temptime;
	
	public float lifetime = 10;

	protected Launcher launcher;

	// Use this for initialization
	void OnEnable () {
		// Set in OnEnable so every re-enable restarts the clock. Enabled at 2s with lifetime 10,
		// it expires after 12s.
		temptime = Time.time + lifetime;
        // Needs an object tagged "Launcher" that has a Launcher component.
        launcher = GameObject.FindGameObjectWithTag("Launcher").GetComponent<Launcher>();
	}
	
	// Update is called once per frame
	void Update () {
		// This keeps calling Restack every frame after expiry for as long as the object stays
		// enabled.
		if (Time.time > temptime) {
			Restack();
		}
	}

	protected virtual void Restack() {
		launcher.PushProjectile (_myRigidbody);
	}
}
