/*
 * Hands a file download to the Android side: it fetches the running activity from UnityPlayer's
 * static currentActivity and calls that activity's startDownload method with the address, title
 * and description.
 */
using UnityEngine;

public class DownloadInc {
    /// <summary>
    /// 把下载的任务交给Java处理
    /// </summary>
    /// <param name="url">下载文件的地址</param>
    /// <param name="title">在系统下载界面显示文件的标题</param>
    /// <param name="desc">在系统下载界面显示文件的说明</param>
    public static void DownloadJava(string url,string title,string desc) {
        AndroidJavaClass unityClass=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity=unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startDownload",url,title,desc);
    }
}
