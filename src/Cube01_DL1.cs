/*
 * Cube01 subtype of PhysicsController_DL1 whose BreakAndDestroy only defers to the base.
 */
using UnityEngine;

public class Cube01_DL1 : PhysicsController_DL1 {

    public override void BreakAndDestroy()
    {
       base.BreakAndDestroy();
    }
}
