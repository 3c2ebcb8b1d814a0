using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Probe : GameTest
{
	private readonly ITestOutputHelper output;
	public Probe (ITestOutputHelper output) { this.output = output; }

	[Fact]
	public void Run ()
	{
		StartLevel (1);
		WheelCar car = Car.GetComponent<WheelCar> ();
		output.WriteLine ("muzzle up " + car.gunMuzzle.up + " pos " + car.gunMuzzle.position);
		Play.Hold (KeyCode.Space);
		Play.Wait (0.5f);
		output.WriteLine ("input fire " + LevelController.Instance.GetPlayerInputController ().GetInput ().fire + " trigger life " + GameObject.Find ("Trigger").GetComponent<TriggerEvent> ().objectLife);
		RaycastHit hit;
		output.WriteLine ("ray " + Physics.Raycast (new Ray (Vector3.zero, Vector3.forward), out hit, 100, 1 << 9));
		foreach (Object b in Object.FindObjectsOfType (typeof(Bullet))) output.WriteLine ("bullet " + ((Bullet)b).transform.position + " up " + ((Bullet)b).transform.up);
		foreach (string e in Host.errors) output.WriteLine (e);
	}
}
