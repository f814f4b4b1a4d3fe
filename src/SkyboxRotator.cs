/*
 * While toggled on, sets the skybox _Rotation each frame from the elapsed time.
 */
using UnityEngine;

public class SkyboxRotator : MonoBehaviour
{
    public float        RotationPerSecond = 1.0f;

    private bool        _rotate;

    protected void      Update()
    {
        // Uses absolute time, so at a rate of 1 the rotation reads 90 after 90 seconds, even
        // straight after toggling on.
        if (_rotate) RenderSettings.skybox.SetFloat("_Rotation", Time.time * RotationPerSecond);
    }

    public void         ToggleSkyboxRotation()
    {
        _rotate = !_rotate;
    }
}
