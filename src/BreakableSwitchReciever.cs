/*
 * On the first switch-on, this receiver can push its Rigidbody with an impulse force or torque,
 * chosen by breaktype. It then breaks the object through its PhysicsController_Child. Switching
 * off does nothing.
 */
using UnityEngine;

public class BreakableSwitchReciever : SwitchReciever {
    public BreakType breaktype;

    public Vector3 direction = new Vector3(100, 0, 0);
    public Vector3 rotation = new Vector3(0, 100, 0);

    public enum BreakType { standard, direction, rotation };

    /// <summary>
    /// This flag is cleared on the first switch-on, so later toggles never apply the impulse again
    /// or break the object twice.
    /// </summary>
    private bool _canBreak = true;
    
    public override void OnSwitchedOn()
    {
        if (_canBreak)
        {
            _canBreak = false;
            // The standard type adds no impulse and goes straight to BreakAndDestroy.
            if (breaktype == BreakType.direction)
                GetComponent<Rigidbody>().AddForce(direction, ForceMode.Impulse);
            else if (breaktype == BreakType.rotation)
                GetComponent<Rigidbody>().AddTorque(rotation, ForceMode.Impulse);
            GetComponent<PhysicsController_Child>().BreakAndDestroy();
        }
    }

    public override void OnSwitchedOff()
    {
        
    }
}
