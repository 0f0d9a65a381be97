/*
 * Base class for switch targets. SwitchController calls OnSwitchedOn or OnSwitchedOff on it, and
 * subclasses override both. The defaults only log a reminder.
 */
using UnityEngine;

public class SwitchReciever : MonoBehaviour
{
    protected Transform _myTransform;

    // Use this for initialization
    void Start ()
    {
        // Caches the Transform for subclasses. It stays null until Start has run.
        _myTransform = transform;
    }

    public virtual void OnSwitchedOn ()
    {
        Debug.Log("Add Switch Function");
    }

    public virtual void OnSwitchedOff()
    {
        Debug.Log("Add Switch Function");
    }
}
