/*
 * Hides winQuad at start, keeping a reference because GameObject.Find skips inactive objects;
 * winQuadShow shows it again.
 */
using UnityEngine;

public class depthAction : MonoBehaviour
{
    GameObject winQuad;

    void Start()
    {
        winQuad = GameObject.Find("winQuad");
        winQuad.SetActive(false);
    }

    public void winQuadShow()
    {
        winQuad.SetActive(true);
    }
}
