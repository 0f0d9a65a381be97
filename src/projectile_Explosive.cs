/*
 * When this projectile hits an object tagged Breakable, it explodes that object and returns itself
 * to the launcher early. Collisions with anything else leave it flying until its lifetime ends.
 */
using UnityEngine;

public class projectile_Explosive : Projectile {
	
	public Transform explosion;
	
	protected void OnCollisionEnter (Collision col) {
				if (col.gameObject.tag == "Breakable") {
						col.gameObject.GetComponent<PhysicsController_Child> ().explodeObject ();
						Restack ();
				}
		}
	
		/// <summary>
		/// Both lifetime expiry and a Breakable hit return the projectile through
		/// PushExplosiveProjectile instead of PushProjectile.
		/// </summary>
		protected override void Restack () {
				launcher.PushExplosiveProjectile (_myRigidbody);
		}

}
