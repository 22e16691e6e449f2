// Stand-ins for the four outside assets that src/ names: the traffic AI, the simple car's wheel, the car
// controller and the animator locomotion helper. Only the members src/ calls; the host plays the AI's and
// the wheels' part by setting these fields and calling the callbacks.
using UnityEngine;

public class TSTrafficAI : MonoBehaviour
{
    public delegate void OnUpdateAIDelegate(float steering, float brake, float throttle, bool isUpSideDown);
    public delegate void UpdateCarSpeedDelegate(out float carSpeed);
    public OnUpdateAIDelegate OnUpdateAI;
    public UpdateCarSpeedDelegate UpdateCarSpeed;
}

public class TSSimpleCar_Wheel : MonoBehaviour
{
    public float compression;
    public float AntiRollBarForce;
}

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
}

public class Locomotion
{
    Animator animator;

    public Locomotion(Animator animator) { this.animator = animator; }

    public void Do(float speed, float direction)
    {
        animator.SetFloat("Speed", speed);
        animator.SetFloat("Direction", direction);
    }
}
