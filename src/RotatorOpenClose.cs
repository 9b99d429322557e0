using UnityEngine;
using System.Collections;

/// <summary>
/// Swings a hinge arm back and forth, pausing topPause seconds at 90 degrees and bottomPause
/// seconds at 0.
/// </summary>
public class RotatorOpenClose : MonoBehaviour {

	private HingeJoint arm;
	private JointMotor armMotor;
	public int topPause;
	public int bottomPause;

	// Use this for initialization
	void Start () {
		this.arm = GetComponentInChildren<HingeJoint>();
		this.armMotor = arm.motor;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// The arm reverses only when the angle lands exactly on 90 or 0. A new coroutine starts on
		// each physics step where that holds.
		if (arm.angle == 90f)
		{
			StartCoroutine(DelayedBack());
		}
		if (arm.angle == 0f)
		{
			StartCoroutine(DelayedForward());
		}
	}

	IEnumerator DelayedBack()
	{
		yield return new WaitForSeconds(topPause);
		// Replaces the motor read at Start with one at velocity 10 or -10 and a very large force.
		JointMotor m = new JointMotor();
		m.targetVelocity = -10;
		m.force = 99999;
		arm.motor = m;
	}

	IEnumerator DelayedForward()
	{
		yield return new WaitForSeconds(bottomPause);
		
		JointMotor m = new JointMotor();
		m.targetVelocity = 10;
		m.force = 99999;
		arm.motor = m;
	}
}
