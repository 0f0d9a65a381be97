/*
 * Shows this object's Renderer on switch-on and hides it on switch-off, leaving the GameObject
 * itself active.
 */
using UnityEngine;

public class RendererSwitchReceiver : SwitchReciever {

    public override void OnSwitchedOn()
    {
        transform.GetComponent<Renderer>().enabled = true;
    }

    public override void OnSwitchedOff()
    {
        transform.GetComponent<Renderer>().enabled = false;
    }
    
}
