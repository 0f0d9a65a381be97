/*
 * Barrel subtype of PhysicsController_DL2_Master with no members of its own.
 */
using UnityEngine;

public class Barrel_DL2_Master : PhysicsController_DL2_Master {
}
