/*
 * Drives a ball material's rotation and fill through two shader properties. Init caches the
 * property IDs, and Update spins the ball up toward a maximum speed while startRotation is set and
 * eases it down to a stop otherwise. Fill writes the cut-off value directly.
 */
using UnityEngine;


public class BallUIController : MonoBehaviour
{
    public Material ballMaterial;
    private int rotationAnglePropertyID;
    private int cutOffPropertyID;

    [Header("Rotation")]
    public bool startRotation;
    public float maxRotationSpeed;
    public float accelRotation;
    private float currentRotationSpeed;
    private float currentAngle;

    /// <summary>
    /// Must run before Update or Fill so the cached IDs refer to the rotation and cut-off
    /// properties.
    /// </summary>
    public void Init()
    {
        this.rotationAnglePropertyID = Shader.PropertyToID("_RotationAngle");
        this.cutOffPropertyID = Shader.PropertyToID("_CutOff");
    }
    /// <summary>
    /// Each frame writes the current angle and then changes speed by accelRotation, clamped between
    /// zero and the maximum. For example, with an acceleration of 90 and a maximum of 360, the ball
    /// reaches full speed after 4 seconds from rest. The angle is written before it advances, so
    /// the material trails the computed angle by one frame.
    /// </summary>
    private void Update()
    {
        if (startRotation)
        {
            ballMaterial.SetFloat(rotationAnglePropertyID, this.currentAngle);
            this.currentRotationSpeed += this.accelRotation * Time.deltaTime;
            this.currentRotationSpeed = Mathf.Clamp(this.currentRotationSpeed, 0f, maxRotationSpeed);
            

            this.currentAngle += this.currentRotationSpeed * Time.deltaTime;
        }
        else
        {
            // When stopping, speed falls to zero and the angle holds its last value; the angle is
            // also kept from going negative.
            ballMaterial.SetFloat(rotationAnglePropertyID, this.currentAngle);
            this.currentRotationSpeed -= this.accelRotation * Time.deltaTime;
            this.currentRotationSpeed = Mathf.Clamp(this.currentRotationSpeed, 0f, maxRotationSpeed);
            
            this.currentAngle += this.currentRotationSpeed * Time.deltaTime;
            this.currentAngle = Mathf.Clamp(currentAngle, 0, float.MaxValue);
        }
    }

    public void Fill(float fillAmount)
    {
        this.ballMaterial.SetFloat(cutOffPropertyID, fillAmount);
    }
}
