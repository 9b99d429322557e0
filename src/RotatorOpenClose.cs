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
	private bool pausing;

	// Use this for initialization
	void Start () {
		this.arm = GetComponentInChildren<HingeJoint>();
		this.armMotor = arm.motor;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// The arm reverses once it reaches 90 or 0 while turning that way, one pause at a time.
		if (!pausing && arm.angle >= 90f && arm.motor.targetVelocity >= 0)
		{
			pausing = true;
			StartCoroutine(DelayedBack());
		}
		if (!pausing && arm.angle <= 0f && arm.motor.targetVelocity <= 0)
		{
			pausing = true;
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
		pausing = false;
	}

	IEnumerator DelayedForward()
	{
		yield return new WaitForSeconds(bottomPause);
		
		JointMotor m = new JointMotor();
		m.targetVelocity = 10;
		m.force = 99999;
		arm.motor = m;
		pausing = false;
	}
}
