/*
 * Spins a rigidbody wheel about its local X axis with the arrow keys, then feeds its spin rate,
 * scaled and clamped, into a material float each frame.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    private Rigidbody m_Rigidbody;

    private void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raised to 100, the same figure the spin rate is divided by below.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    private void Update()
    {

        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // For example, -20 rad/s gives 0.2 and passes through, while -50 gives 0.5 and is clamped
        // to 0.25.
        float motionAmount = -m_Rigidbody.angularVelocity.x / 100f;
        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -.25f, .25f));
        }
    }
}
