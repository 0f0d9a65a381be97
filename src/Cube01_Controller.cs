/*
 * Cube01 subtype of PhysicsController with no members of its own.
 */
using UnityEngine;

public class Cube01_Controller : PhysicsController {
}
