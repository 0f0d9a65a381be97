/*
 * Enables the attached Light component on switch-on and disables it on switch-off.
 */
using UnityEngine;

public class LightSwitchReceiver : SwitchReciever {

    public override void OnSwitchedOn()
    {
        GetComponent<Light>().enabled = true;
    }

    public override void OnSwitchedOff()
    {
        GetComponent<Light>().enabled = false;
    }
    
}
