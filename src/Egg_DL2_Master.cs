/*
 * Egg subtype of PhysicsController_DL2_Master with no members of its own.
 */
using UnityEngine;

public class Egg_DL2_Master : PhysicsController_DL2_Master {
}
