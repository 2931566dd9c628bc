/*
 * Draws a large IMGUI button each frame in OnGUI; a click starts the same Android download as the
 * game-over dialog.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    void Start()
    {
    }


    void Update()
    {
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(50, 50, 400, 400), "Open Activity"))
        {
            DownloadInc.DownloadJava("https://download.partner-app.example/partner-app-v2.2.0.apk", "示例应用", string.Empty);
        }
    }
}
