/*
 * Each physics step, the two wheels get equal and opposite anti-roll forces, proportional to their
 * compression difference.
 */
using UnityEngine;

public class TSAntiRollBar : MonoBehaviour {

	public TSSimpleCar_Wheel wheel1;
	
	public TSSimpleCar_Wheel wheel2;
	
	public float coefficient = 6000;
	void FixedUpdate()
	{
		float antiRoll = (wheel1.compression - wheel2.compression)*coefficient;
		wheel1.AntiRollBarForce = antiRoll;

        wheel2.AntiRollBarForce = -antiRoll;

	}
}
