/*
 * Checks level 1's gimmicks without their scenes. Each gimmick is built as a bare GameObject with
 * Make, placed far from the cat, and fed the messages the engine would send: OnTriggerEnter,
 * OnCollisionEnter through Hit, and OnMouseDown. Player.Step and Player.Play then advance frames
 * or seconds so tweens, timers and physics act before the assertions. The Switch helper wires a
 * SwitchController to a handle, the box tag and the receivers under test. It steps once so the
 * controller starts up, then returns it with a box-tagged object to hit it with.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GimmickTests : Play
{
	// Away from the cat, so its ground checks don't meet the gimmicks.
	static readonly Vector3 far = new Vector3(20, 20, 0);

	/// <summary>
	/// Visibility is read from the MeshRenderer, so only objects made with one can be passed here.
	/// </summary>
	static bool Shown(GameObject g) { return g.GetComponent<MeshRenderer>().enabled; }

	[Fact]
	public void KeyFromTheVaseOpensTheDoor()
	{
		Load(1);
		GameObject vase = Make("vaseWithKey", "Untagged", far);
		GameObject key = Make("key1_lod0", "key", far, typeof(MeshRenderer), typeof(Collider));
		GameObject keyhole = Make("keyhole", "keyhole", far, typeof(Collider));
		GameObject door = Make("Door", "Untagged", far, typeof(Move));
		GameObject ring = Make("lockring1_lod0", "Untagged", far, typeof(MeshRenderer));
		key.GetComponent<MeshRenderer>().enabled = false;
		Player.Step();
		Assert.False(Shown(key));
		// This first touch comes while the vase still exists. After the vase is destroyed the key
		// is expected shown but still at far, so this touch picked nothing up.
		Cat.SendMessage("OnTriggerEnter", key.GetComponent<Collider>());
		UnityEngine.Object.Destroy(vase);
		Player.Step();
		Assert.True(Shown(key));
		Near(far, key.transform.position);
		// With the vase gone, a second touch makes the key follow one unit above the cat.
		Cat.SendMessage("OnTriggerEnter", key.GetComponent<Collider>());
		Player.Step();
		Near(Cat.transform.position + Vector3.up, key.transform.position);
		// Touching the keyhole while carrying the key hides the lock ring at once and raises the
		// door 4 units within 5 seconds.
		Cat.SendMessage("OnTriggerEnter", keyhole.GetComponent<Collider>());
		Assert.False(Shown(ring));
		Player.Play(5);
		Near(far + new Vector3(0, 4, 0), door.transform.position);
	}

	[Fact]
	public void RocketItemAndHaloDoubleThePower()
	{
		Load(1);
		var halo = (Behaviour)Cat.GetComponent("Halo");
		Assert.False(halo.enabled);
		// All three flings use the same small offset, so their velocities compare directly. The
		// rocket item doubles the single fling, and EnableHalo doubles it again to four times.
		Vector3 offset = new Vector3(-0.08f, -0.04f, 0);
		Fling(offset);
		Vector3 single = CatBody.velocity;
		GameObject rocket = Make("Rocket", "item_rocket", far, typeof(Collider));
		Cat.SendMessage("OnTriggerEnter", rocket.GetComponent<Collider>());
		// Unity objects compare equal to null once destroyed, so this checks that the item was
		// consumed.
		Assert.True(rocket == null);
		Assert.True(halo.enabled);
		// Velocity is reset before each fling because the stage tests expect a fling to take
		// effect only on a still cat or a grounded one.
		CatBody.velocity = Vector3.zero;
		Fling(offset);
		Near(single * 2, CatBody.velocity);
		CatBody.velocity = Vector3.zero;
		Cat.SendMessage("EnableHalo");
		Fling(offset);
		Near(single * 4, CatBody.velocity);
	}

	[Fact]
	public void HardImpactsBurstAndDustNearTheGround()
	{
		Load(1);
		var wall = new GameObject("Wall");
		Vector3 contact = Cat.transform.position + new Vector3(0.5f, 0, 0);
		// A relative speed of 15 makes no burst and 16 does, so the threshold lies between them.
		// The burst is placed at the contact point.
		Hit(Cat, wall, new Vector3(15, 0, 0), contact);
		Assert.Null(Find("Burst(Clone)"));
		Hit(Cat, wall, new Vector3(16, 0, 0), contact);
		Near(contact, Find("Burst(Clone)").transform.position);
		Assert.Null(Find("Dust(Clone)"));
		// A collider 0.9 below the cat counts as ground nearby. There even a zero-speed hit raises
		// dust at the contact.
		Make("Ground", "Untagged", Cat.transform.position + new Vector3(0, -0.9f, 0), typeof(Collider));
		Hit(Cat, wall, Vector3.zero, contact);
		Near(contact, Find("Dust(Clone)").transform.position);
	}

	[Fact]
	public void FallingFastCloseAboveTheGroundPlaysTheLanding()
	{
		Load(1);
		// The ground is 1.6 below the cat. Falling at 5 plays no landing and falling at 6 does, so
		// the landing needs a downward speed above 5 within that distance.
		Make("Ground", "Untagged", Cat.transform.position + new Vector3(0, -1.6f, 0), typeof(Collider));
		CatBody.velocity = new Vector3(0, -5, 0);
		Player.Step();
		Assert.DoesNotContain("jump_end", Cat.GetComponent<Animator>().triggers);
		CatBody.velocity = new Vector3(0, -6, 0);
		Player.Step();
		Assert.Contains("jump_end", Cat.GetComponent<Animator>().triggers);
	}

	static (SwitchController, GameObject) Switch(params SwitchReciever[] receivers)
	{
		GameObject handle = new GameObject("Handle");
		var controller = new GameObject("Switch", typeof(SwitchController)).GetComponent<SwitchController>();
		controller.switchHandle = handle.transform;
		controller.collisionTag = new[] { "box" };
		controller.switchRecieverArray = receivers;
		// The step runs the controller's start-up with the fields above already set, before the
		// box is made.
		Player.Step();
		return (controller, Make("Box", "box", far));
	}

	[Fact]
	public void SwitchTurnsItsReceiversOnAndOff()
	{
		Load(1);
		GameObject lamp = Make("Lamp", "Untagged", far, typeof(MeshRenderer), typeof(Light), typeof(CustomSwitchReceiver),
			typeof(LightSwitchReceiver), typeof(RendererSwitchReceiver));
		var custom = lamp.GetComponent<CustomSwitchReceiver>();
		custom.color1 = new Color(1, 0, 0);
		custom.color2 = new Color(0, 0, 1);
		GameObject shown = Make("Shown", "Untagged", far, typeof(GameObjectSwitchReceiver));
		GameObject barrel = Make("Barrel", "Untagged", far, typeof(Rigidbody), typeof(Barrel_DL1), typeof(BreakableSwitchReciever));
		GameObject egg = Make("Egg", "Untagged", far, typeof(Rigidbody), typeof(Egg_DL1), typeof(ExplosionSwitchReciever));
		var (controller, box) = Switch(custom, lamp.GetComponent<LightSwitchReceiver>(), lamp.GetComponent<RendererSwitchReceiver>(),
			shown.GetComponent<GameObjectSwitchReceiver>(), barrel.GetComponent<BreakableSwitchReciever>(), egg.GetComponent<ExplosionSwitchReciever>());
		// Before any hit every receiver is in its off state: the custom receiver shows color2, the
		// light and renderer are off, and the GameObject receiver is inactive.
		Assert.Equal(new Color(0, 0, 1), lamp.GetComponent<Renderer>().material.color);
		Assert.False(lamp.GetComponent<Light>().enabled || Shown(lamp) || shown.activeSelf);

		// The first box hit switches everything on. The breakable and explosion receivers destroy
		// the barrel and the egg.
		Hit(controller.gameObject, box, Vector3.zero);
		Assert.Equal(new Color(1, 0, 0), lamp.GetComponent<Renderer>().material.color);
		Assert.True(lamp.GetComponent<Light>().enabled && Shown(lamp) && shown.activeSelf);
		Assert.True(barrel == null && egg == null);
		Player.Play(5);
		// For a rotation about x only the quaternion's x and w are nonzero, so this dot product
		// compares the handle with -110 degrees about x. An absolute value near 1 means the same
		// orientation for either quaternion sign.
		Quaternion on = Quaternion.Euler(-110, 0, 0), handle = controller.switchHandle.localRotation;
		Assert.True(Math.Abs(on.x * handle.x + on.w * handle.w) > 0.999f);

		// A hit 5 seconds later switches the receivers off again.
		Hit(controller.gameObject, box, Vector3.zero);
		Assert.False(lamp.GetComponent<Light>().enabled || Shown(lamp) || shown.activeSelf);
		// An object without the box tag is expected not to toggle the switch, so the light stays
		// off.
		Hit(controller.gameObject, new GameObject("Stone"), Vector3.zero);
		Player.Play(1);
		Assert.False(lamp.GetComponent<Light>().enabled);
	}

	[Fact]
	public void SwitchRefusesASecondHitWithinItsDelay()
	{
		Load(1);
		GameObject lamp = Make("Lamp", "Untagged", far, typeof(MeshRenderer), typeof(CustomSwitchReceiver));
		lamp.GetComponent<CustomSwitchReceiver>().color1 = new Color(1, 0, 0);
		var (controller, box) = Switch(lamp.GetComponent<CustomSwitchReceiver>());
		// A second hit 0.4 seconds after the first is refused and color1 stays. After 0.6 seconds
		// in all, the hit goes through and turns the lamp off, setting the default Color because
		// color2 was never set.
		Hit(controller.gameObject, box, Vector3.zero);
		Player.Play(0.4f);
		Hit(controller.gameObject, box, Vector3.zero);
		Assert.Equal(new Color(1, 0, 0), lamp.GetComponent<Renderer>().material.color);
		Player.Play(0.2f);
		Hit(controller.gameObject, box, Vector3.zero);
		Assert.Equal(new Color(), lamp.GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void BreakableReceiverPushesOrSpinsBeforeBreaking()
	{
		Load(1);
		GameObject pushed = Make("Pushed", "Untagged", far, typeof(Rigidbody), typeof(Cube01_DL1), typeof(BreakableSwitchReciever));
		GameObject spun = Make("Spun", "Untagged", far, typeof(Rigidbody), typeof(Egg_DL2), typeof(BreakableSwitchReciever));
		pushed.GetComponent<BreakableSwitchReciever>().breaktype = BreakableSwitchReciever.BreakType.direction;
		spun.GetComponent<BreakableSwitchReciever>().breaktype = BreakableSwitchReciever.BreakType.rotation;
		Rigidbody push = pushed.GetComponent<Rigidbody>(), spin = spun.GetComponent<Rigidbody>();
		var (controller, box) = Switch(pushed.GetComponent<BreakableSwitchReciever>(), spun.GetComponent<BreakableSwitchReciever>());
		// Both objects break on the switch. The Rigidbody references kept above show that the
		// direction type pushed at 100 along x with no spin, and the rotation type spun at 100
		// about y.
		Hit(controller.gameObject, box, Vector3.zero);
		Assert.True(pushed == null && spun == null);
		Near(new Vector3(100, 0, 0), push.velocity);
		Near(new Vector3(0, 100, 0), spin.angularVelocity);
		Near(Vector3.zero, push.angularVelocity);
	}

	[Fact]
	public void CatTriggerOpensDossunDoorsTheDoorAndTheRotater()
	{
		Load(1);
		GameObject up = Make("Dossun_Up", "Untagged", far, typeof(Move)), left = Make("Dossun_Left", "Untagged", far, typeof(Move));
		GameObject down = Make("Dossun_Down", "Untagged", far, typeof(Move)), door = Make("Door", "Untagged", far, typeof(Move));
		GameObject rotater = Make("Rotater", "Untagged", far, typeof(Rotation));
		GameObject lamp = Make("Lamp", "Untagged", far, typeof(MeshRenderer), typeof(RendererSwitchReceiver));
		var (controller, box) = Switch(lamp.GetComponent<RendererSwitchReceiver>());
		// With all three Dossun flags set, one cat trigger drives each named Dossun object, the
		// door and the rotater together with the switch's receivers.
		controller.isDossunUp = controller.isDossunLeft = controller.isDossunDown = true;
		controller.SendMessage("OnTriggerEnter", Cat.GetComponent<Collider>());
		Assert.True(Shown(lamp));
		// After half a second the Dossun pieces are expected at their end offsets: up 1.3, left
		// 3.5 and down 3. By 5 seconds in all, the door has risen 4 and the rotater has turned 180
		// degrees about z.
		Player.Play(0.5f);
		Near(far + new Vector3(0, 1.3f, 0), up.transform.position);
		Near(far + new Vector3(-3.5f, 0, 0), left.transform.position);
		Near(far + new Vector3(0, -3, 0), down.transform.position);
		Player.Play(4.5f);
		Near(far + new Vector3(0, 4, 0), door.transform.position);
		Assert.InRange(rotater.transform.localEulerAngles.z, 179.9f, 180.1f);
	}

	[Fact]
	public void GimmicksMoveOnTheirCues()
	{
		Load(1);
		GameObject elevator = Make("Elevator", "Untagged", far, typeof(Elevator));
		GameObject crate = Make("Crate", "Untagged", far + new Vector3(0, 1.2f, 0), typeof(Collider));
		GameObject clock = Make("BigClock", "Untagged", far, typeof(Rigidbody), typeof(BigClock));
		GameObject force = Make("Force", "Untagged", far, typeof(Rigidbody), typeof(Collider), typeof(Force));
		GameObject jumper = Make("Jumper", "Untagged", far, typeof(Rigidbody), typeof(Jumper));
		GameObject cube = Make("Cube", "Untagged", far, typeof(Cube));
		GameObject hit = Make("Vase", "Untagged", far, typeof(Hit));
		// The Hit component spawns this Shards prefab when it breaks.
		hit.GetComponent<Hit>().DestroyedObject = Player.Prefab("Shards");
		GameObject center = Make("CenterCurtain", "Untagged", far), side = Make("LeftCurtain_1", "Untagged", far);
		Make("Curtain", "Untagged", far, typeof(Curtain));
		// Gravity is turned off on the clock and the force body so the checks below see only what
		// the gimmicks turn back on.
		clock.GetComponent<Rigidbody>().useGravity = force.GetComponent<Rigidbody>().useGravity = false;
		Player.Step();
		// The jumper's first frame gives it an upward speed of exactly 10.
		Assert.Equal(10f, jumper.GetComponent<Rigidbody>().velocity.y);

		// A cat hit makes the clock fall. A click on the force object sets its velocity to -12
		// along z and turns its gravity on.
		Hit(clock, Cat, Vector3.zero);
		Assert.True(clock.GetComponent<Rigidbody>().useGravity);
		force.SendMessage("OnMouseDown");
		Near(new Vector3(0, 0, -12), force.GetComponent<Rigidbody>().velocity);
		Assert.True(force.GetComponent<Rigidbody>().useGravity);
		// A hit at relative speed 6 leaves the vase whole, while 7 destroys it and spawns a Shards
		// clone.
		Hit(hit, Cat, new Vector3(0, 6, 0));
		Assert.False(hit == null);
		Hit(hit, Cat, new Vector3(0, 7, 0));
		Assert.True(hit == null);
		Assert.NotNull(Find("Shards(Clone)"));

		// The crate starts 1.2 above the elevator, and the elevator rises 6 in 2.1 seconds. Moving
		// the crate up with it keeps the elevator at the top for the next 2.1 seconds.
		Player.Play(2.1f);
		Near(far + new Vector3(0, 6, 0), elevator.transform.position);
		crate.transform.position = elevator.transform.position + new Vector3(0, 1.2f, 0);
		Player.Play(2.1f);
		Near(far + new Vector3(0, 6, 0), elevator.transform.position);
		// About 4.2 seconds in, the jumper's upward speed is 30, the cube has turned about 211
		// degrees about y, and the center curtain is at x -8. The side curtain reaches 4 along z
		// two seconds later.
		Assert.Equal(30f, jumper.GetComponent<Rigidbody>().velocity.y);
		Assert.InRange(cube.transform.localEulerAngles.y, 210.9f, 211.1f);
		Assert.Equal(-8f, center.transform.position.x, 3);
		Player.Play(2);
		Near(far + new Vector3(0, 0, 4), side.transform.position);
	}

	[Fact]
	public void TappingShareOpensTheShareSheet()
	{
		Load(1);
		GameObject share = new GameObject("Share", typeof(Collider), typeof(CallSocialConnector));
		var shared = new StringWriter();
		TextWriter console = Console.Out;
		// SocialConnector.Share prints the shared text and link to the console, so the output is
		// captured here. The finally restores the console even if the message throws.
		Console.SetOut(shared);
		try { share.SendMessage("OnMouseDown"); }
		finally { Console.SetOut(console); }
		// Only the share text's bracketed title and the store link's prefix are compared; the app
		// id after it is not.
		Assert.Contains("[Android Cute Action Game]", shared.ToString());
		Assert.Contains("https://play.google.com/store/apps/details?id=", shared.ToString());
	}

	[Fact]
	public void SpentProjectilesGoBackToTheLauncher()
	{
		Load(1);
		Launcher launcher = Make("Launcher", "Launcher", far, typeof(Launcher)).GetComponent<Launcher>();
		GameObject shot = Make("Shot", "Untagged", far, typeof(Rigidbody), typeof(Projectile));
		GameObject bomb = Make("Bomb", "Untagged", far, typeof(Rigidbody), typeof(projectile_Explosive));
		GameObject barrel = Make("Barrel", "Breakable", far, typeof(Rigidbody), typeof(Barrel_DL1));
		// A hit on an untagged post leaves the bomb active. A hit on the Breakable-tagged barrel
		// destroys the barrel, deactivates the bomb and puts its body at the front of the
		// launcher's explosiveProjectiles.
		Hit(bomb, new GameObject("Post"), Vector3.zero);
		Assert.True(bomb.activeSelf);
		Hit(bomb, barrel, Vector3.zero);
		Assert.True(barrel == null);
		Assert.False(bomb.activeSelf);
		Assert.Same(bomb.GetComponent<Rigidbody>(), launcher.explosiveProjectiles.Peek());
		// The plain shot is still active at 9.9 seconds and spent by 10.1. Its body is then the
		// only entry in the launcher's projectiles.
		Player.Play(9.9f);
		Assert.True(shot.activeSelf);
		Player.Play(0.2f);
		Assert.False(shot.activeSelf);
		Assert.Same(shot.GetComponent<Rigidbody>(), launcher.projectiles.Single());
	}

	[Fact]
	public void BreakablePropsBreakThroughTheKit()
	{
		Load(1);
		var props = new[] { typeof(Barrel_DL0), typeof(Egg_DL0), typeof(Cube01_DL1) }
			.Select(t => Make(t.Name, "Breakable", far, typeof(Rigidbody), t)).ToList();
		// Every prop type answers GetComponent for PhysicsController_Child, so all three derive
		// from it. explodeObject destroys each one.
		foreach (GameObject prop in props) prop.GetComponent<PhysicsController_Child>().explodeObject();
		Assert.All(props, prop => Assert.True(prop == null));
	}
}
