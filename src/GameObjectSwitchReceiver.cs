/*
 * Activates this GameObject on switch-on and deactivates it on switch-off.
 */
using UnityEngine;

public class GameObjectSwitchReceiver : SwitchReciever {

    public override void OnSwitchedOn()
    {
        gameObject.SetActive(true);
    }

    public override void OnSwitchedOff()
    {
        gameObject.SetActive(false);
    }
    
}
