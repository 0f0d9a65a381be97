/*
 * Barrel subtype of PhysicsController_DL1_Master with no members of its own.
 */
using UnityEngine;

public class Barrel_DL1_Master : PhysicsController_DL1_Master {
	
}
