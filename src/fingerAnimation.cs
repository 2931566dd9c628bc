using UnityEngine;

public class fingerAnimation : MonoBehaviour
{
    public Vector3 sizeScale;

    public float speed;


    /// <summary>
    /// Keeps easing the scale between 0.5 and 0.7; the target flips at each end, so it pulses
    /// endlessly.
    /// </summary>
    void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, sizeScale, Time.deltaTime * speed);
        if (transform.localScale.x <= 0.5f)
        {
            sizeScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        else if (transform.localScale.x >= 0.7f)
        {
            sizeScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
    }
}
