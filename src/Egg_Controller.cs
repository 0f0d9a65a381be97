/*
 * Egg subtype of PhysicsController_Cargo with no members of its own.
 */
using UnityEngine;

public class Egg_Controller : PhysicsController_Cargo {
	
}
