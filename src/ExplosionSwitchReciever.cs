using UnityEngine;

/// <summary>
/// Receiver a SwitchController can list in its array.
/// </summary>
public class ExplosionSwitchReciever : SwitchReciever
{
    private bool _canExplode = true;

    public override void OnSwitchedOn ()
    {
        if (_canExplode)
        {
            
        }
    }

    public override void OnSwitchedOff()
    {
        
    }
}
