/*
 * Cube01 subtype of PhysicsController_DL0 whose BreakAndDestroy only defers to the base.
 */
using UnityEngine;

public class Cube01_DL0 : PhysicsController_DL0 {
	
    public override void BreakAndDestroy()
    {
        base.BreakAndDestroy();
    }
}
