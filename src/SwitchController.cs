/*
 * Drives a lever switch whose state flips between On and Off when a matching collision or trigger
 * arrives, subject to a cooldown. Each flip notifies every non-null receiver in
 * switchRecieverArray. Every frame, Update eases the handle's local X rotation toward the angle
 * for the current state. Start sets the initial state from defaultOn and notifies the receivers
 * once, so targets match that state from the outset. Trigger entries can also set scene objects
 * named Dossun_Up, Dossun_Left, Dossun_Down, Door and Rotater moving.
 */
using UnityEngine;

public class SwitchController : MonoBehaviour {
    private const float SWITCHANGLE = 20f / (360f / (2 * Mathf.PI)); //20 degrees converted to radians

    public Transform switchHandle;
    public float smooth = .75f; //interpolation value
    public bool defaultOn;
    public switchPosition _switchPos;
    public SwitchReciever[] switchRecieverArray; //array of object/gameobject/particle systems...whatever with switchreceiver script attached
    public string[] collisionTag;

	//for dossun door
    public bool isDossunDown, isDossunLeft, isDossunUp;

    //inspector values
    public float switchDelayTime = .5f;
    public int posRotAmount = -70;
    public int negRotAmount = -110;

    //positions
    public enum switchPosition {On, Off };

    private float _SwitchDelayTimer;

    // Use this for initialization
    void Start () {
        // Start overwrites the inspector value of _switchPos, so defaultOn alone decides the
        // starting state.
        if (defaultOn == false)
        {
            _switchPos = switchPosition.Off;
        }
        else
        {
            _switchPos = switchPosition.On;
        }

        ActivateSwitchReciever();
    }
	
	// Update is called once per frame
	void Update () {
        if (_switchPos == switchPosition.Off)
        {
            SwitchOff();
        }
        else if (_switchPos == switchPosition.On)
        {
            SwitchOn();
        }
    }

    /// <summary>
    /// Each frame this moves the handle a fraction Time.deltaTime * smooth of the remaining way to
    /// posRotAmount degrees about X. At 60 fps with smooth 0.75, that is about 1.25% per frame, so
    /// the handle approaches the target without ever exactly reaching it.
    /// </summary>
    public void SwitchOff()
    {
        //angle update
        Quaternion target = Quaternion.Euler(new Vector3(posRotAmount, 0, 0));

        //applying angle update
        switchHandle.localRotation = Quaternion.Slerp(switchHandle.localRotation, target, Time.deltaTime * smooth);
    }

    /// <summary>
    /// The easing matches SwitchOff, but On aims at negRotAmount (default -110) while Off aims at
    /// posRotAmount (default -70).
    /// </summary>
    public void SwitchOn()
    {
        //angle update
        Quaternion target = Quaternion.Euler(new Vector3(negRotAmount, 0, 0));

        //applying angle update
        switchHandle.localRotation = Quaternion.Slerp(switchHandle.localRotation, target, Time.deltaTime * smooth);
    }

    void OnCollisionEnter(Collision col)
    {
        // If a collider matches several entries, ChangeSwitchPosition runs more than once, but the
        // cooldown lets only the first flip through.
        for (int i = 0; i < collisionTag.Length; i++)
        {
            if (col.gameObject.tag == collisionTag[i])
            {
                ChangeSwitchPosition();
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {

		//Dossun - open logic
	    if (isDossunUp) {
			GameObject.Find("Dossun_Up").GetComponent<Move>().MoveUp_PingPong(1.3f, 0.5f);
	    }
	    if (isDossunLeft) {
			GameObject.Find("Dossun_Left").GetComponent<Move>().MoveLeft_PingPong(-3.5f, 0.5f);
	    }
	    if (isDossunDown) {
			GameObject.Find("Dossun_Down").GetComponent<Move>().MoveUp_PingPong(-3f, 0.5f);
	    }

        for (int i = 0; i < collisionTag.Length; i++)
        {
            if (col.gameObject.tag == collisionTag[i])
            {
                ChangeSwitchPosition();
            }
        }
		// actual logic end

	    if (col.gameObject.tag == "cu_cat") {
		    // A cu_cat collider flips the switch here as well. If cu_cat is also listed in
		    // collisionTag, the cooldown still allows only one flip. Door and Rotater move even
		    // when the flip is rejected.
		    ChangeSwitchPosition();
		   
		    if (GameObject.Find("Door") != null) {
			    GameObject.Find("Door").GetComponent<Move>().MoveUp(4f, 5f);
		    }
		    if (GameObject.Find("Rotater") != null) {
				GameObject.Find("Rotater").GetComponent<Rotation>().Rotate(-.5f, 3f);
		    }
	    }
    }

    void ChangeSwitchPosition ()
    {
        // Flips are ignored until switchDelayTime seconds (0.5 by default) have passed since the
        // last accepted flip. _SwitchDelayTimer starts at 0, so the first flip passes.
        if (Time.time > _SwitchDelayTimer)
        {
            _SwitchDelayTimer = Time.time + switchDelayTime;

            // The sound plays only for accepted flips, and only when an AudioSource is attached.
            if (GetComponent<AudioSource>() != null)
            {
                GetComponent<AudioSource>().Play();
            }
            
            // The enum has two values, so Length - 1 is 1 (Off). Off wraps around to On, and On
            // (0) steps to Off (1).
            if ((int)_switchPos == System.Enum.GetValues(typeof(switchPosition)).Length - 1)
            {
                _switchPos = (switchPosition.On);
            }
            else
            {
                _switchPos = _switchPos + 1;
            }

            ActivateSwitchReciever();
        }
    }

    void ActivateSwitchReciever ()
    {
        for (int i = 0; i < switchRecieverArray.Length; i++)
        {
            if (switchRecieverArray[i] != null)
            {
                // A value of 0 is On, the enum's first value.
                if (_switchPos == 0)
                {
                    switchRecieverArray[i].OnSwitchedOn();
                }
                else
                {
                    switchRecieverArray[i].OnSwitchedOff();
                }
            }
        }
    }
}
