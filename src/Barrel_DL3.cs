/*
 * Barrel subtype of PhysicsController_DL3 with no members of its own.
 */
using UnityEngine;

public class Barrel_DL3 : PhysicsController_DL3
{

}
