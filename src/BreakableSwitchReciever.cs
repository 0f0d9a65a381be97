using UnityEngine;

/// <summary>
/// Receiver a SwitchController can list. breaktype picks standard, direction or rotation.
/// </summary>
public class BreakableSwitchReciever : SwitchReciever {
    public BreakType breaktype;

    public Vector3 direction = new Vector3(100, 0, 0);
    public Vector3 rotation = new Vector3(0, 100, 0);

    public enum BreakType { standard, direction, rotation };

    private bool _canBreak = true;
    
    public override void OnSwitchedOn()
    {
        if (_canBreak)
        {
            
        }
    }

    public override void OnSwitchedOff()
    {
        
    }
}
