/*
 * Barrel subtype of PhysicsController_DL2 with no members of its own.
 */
using UnityEngine;

public class Barrel_DL2 : PhysicsController_DL2
{

}
