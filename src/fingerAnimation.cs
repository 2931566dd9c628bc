using UnityEngine;

public class fingerAnimation : MonoBehaviour
{
    public Vector3 sizeScale;

    public float speed;


    /// <summary>
    /// Keeps easing the scale between 0.5 and 0.7; Lerp only comes near its target, so the target
    /// flips once the scale is within 0.01 of an end, and it pulses endlessly.
    /// </summary>
    void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, sizeScale, Time.deltaTime * speed);
        if (transform.localScale.x <= 0.51f)
        {
            sizeScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        else if (transform.localScale.x >= 0.69f)
        {
            sizeScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
    }
}
