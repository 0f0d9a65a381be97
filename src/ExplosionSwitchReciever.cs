/*
 * Explodes the object through its PhysicsController_Child the first time the switch turns on.
 * Later toggles and switch-off do nothing.
 */
using UnityEngine;

public class ExplosionSwitchReciever : SwitchReciever
{
    private bool _canExplode = true;

    public override void OnSwitchedOn ()
    {
        if (_canExplode)
        {
            _canExplode = false;
            GetComponent<PhysicsController_Child>().explodeObject();
        }
    }

    public override void OnSwitchedOff()
    {
        
    }
}
