using UnityEngine;

/// <summary>
/// Barrel subtype of PhysicsController_Cargo with no members of its own.
/// </summary>
public class Barrel_Controller : PhysicsController_Cargo {
	
}
