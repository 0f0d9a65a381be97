// Stand-in for the destruction kit that the breakable props and the projectiles derive from or call: no pieces
// or explosions are simulated; breaking an object destroys it, and the Launcher only stacks spent projectiles.
using System.Collections.Generic;
using UnityEngine;

public class GDG_Main : MonoBehaviour
{
	protected Rigidbody _myRigidbody;

	void Awake()
	{
		_myRigidbody = GetComponent<Rigidbody>();
	}
}

public class PhysicsController_Child : GDG_Main
{
	public virtual void BreakAndDestroy()
	{
		Destroy(gameObject);
	}

	public void explodeObject()
	{
		BreakAndDestroy();
	}
}

public class PhysicsController_DL0 : PhysicsController_Child { }
public class PhysicsController_DL0_Cargo : PhysicsController_Child { }
public class PhysicsController_DL1 : PhysicsController_Child { }
public class PhysicsController_DL2 : PhysicsController_Child { }
public class PhysicsController_DL3 : PhysicsController_Child { }

public class PhysicsController : MonoBehaviour { }
public class PhysicsController_Cargo : MonoBehaviour { }
public class PhysicsController_DL1_Master : MonoBehaviour { }
public class PhysicsController_DL2_Master : MonoBehaviour { }
public class ExplosionSphereController : MonoBehaviour { }
public class FPSController_Singleton : MonoBehaviour { }

public class Launcher : MonoBehaviour
{
	public Stack<Rigidbody> projectiles = new Stack<Rigidbody>();
	public Stack<Rigidbody> explosiveProjectiles = new Stack<Rigidbody>();

	public void PushProjectile(Rigidbody body)
	{
		Push(projectiles, body);
	}

	public void PushExplosiveProjectile(Rigidbody body)
	{
		Push(explosiveProjectiles, body);
	}

	void Push(Stack<Rigidbody> stack, Rigidbody body)
	{
		stack.Push(body);
		body.gameObject.SetActive(false);
	}
}
