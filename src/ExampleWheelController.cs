/*
 * Turns keyboard arrows into torque on a Rigidbody sphere and passes its spin rate to a renderer's
 * material for motion vector debugging. Start must cache the Rigidbody before Update uses it.
 */
using UnityEngine;

// Basic wheel controller for the Rigidbody spheres in the example scene
public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the angular velocity cap so the torque can spin the sphere far past the default
        // limit.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        // Forward/Backward
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // Torque is about the local x axis, and its sign picks the direction, so negative x
            // drives forward here.
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow)) // Break/Reverse
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // Motion vector debug stuff
        float angularVelocity = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
        {
            // The x spin is negated, divided by 100 and clamped to ±0.25. For example, an angular
            // velocity of -40 gives 0.4, which is clamped to 0.25.
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(angularVelocity, -0.25f, 0.25f));
        }
    }

    static class Uniforms
    {
        /// <summary>
        /// The property ID is looked up once and reused every frame instead of resolving the name
        /// each time.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
