/*
 * Sets this object's material color to color1 when switched on and to color2 when switched off.
 */
using UnityEngine;

public class CustomSwitchReceiver : SwitchReciever {

    public Color color1;
    public Color color2;
    
    public override void OnSwitchedOn()
    {
        // Renderer.material gives this renderer its own material instance.
        transform.GetComponent<Renderer>().material.color = color1;
    }

    public override void OnSwitchedOff()
    {
        transform.GetComponent<Renderer>().material.color = color2;
    }
    
}
