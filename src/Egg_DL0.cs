/*
 * Egg subtype of PhysicsController_DL0_Cargo whose BreakAndDestroy only defers to the base.
 */
using UnityEngine;

public class Egg_DL0 : PhysicsController_DL0_Cargo {
	
    public override void BreakAndDestroy()
    {
        base.BreakAndDestroy();
    }
}
