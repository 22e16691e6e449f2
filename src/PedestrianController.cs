using UnityEngine;

/// <summary>
/// Drives a pedestrian's Animator from the throttle, brake and steering that TSTrafficAI reports.
/// It needs a Rigidbody, an Animator and a TSTrafficAI on the same object.
/// </summary>
public class PedestrianController : MonoBehaviour
{
	protected Animator animator;
	
	private float speed;
	
	public float direction;

	// objects
	private Locomotion locomotion;

    Rigidbody body;

	// Use this for initialization
	void Start()
	{
        body = GetComponent<Rigidbody>();
		animator = GetComponent<Animator>();
		locomotion = new Locomotion(animator);
		TSTrafficAI ai = GetComponent<TSTrafficAI>();
		ai.OnUpdateAI = OnAIUpdate;
		ai.UpdateCarSpeed = UpdateSpeed;

	}

    void UpdateSpeed(out float carSpeed)
    {
        // Reports the body's speed, whatever its direction.
        carSpeed = body.velocity.magnitude;
    }

	void OnAIUpdate(float steering, float brake, float throttle, bool isUpSideDown)
	{
		// For example, throttle 0.8 and brake 0.3 give 0.5. Whenever brake is equal to or greater
		// than throttle, the result is 0.
		speed = Mathf.Clamp01(throttle- brake);
		direction = steering;
	}
	
	void Update()
	{
		

		// warning: lot of magic number here

		if (animator)
		{
            if (body.constraints != RigidbodyConstraints.FreezeRotation)
            {
                // Rotation is re-frozen every frame in case something else cleared the constraint.
                body.constraints = RigidbodyConstraints.FreezeRotation;
            }
		// update animator state
			locomotion.Do(speed,45*direction);

		}
	}

}
