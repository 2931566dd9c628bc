// Stand-ins of the Java side on the device, written for this project: Unity's player class with the
// running activity, the game's Android activity (its Java source is not part of these scripts), and
// the system's download manager. Nothing goes to the network.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
    }

    public class UnityPlayerActivity
    {
        private readonly android.app.DownloadManager downloadManager = new android.app.DownloadManager();

        /// <summary>Hands the download to the system's download manager.</summary>
        public void startDownload(string url, string title, string desc)
        {
            downloadManager.enqueue(new android.app.DownloadManager.Request(url, title, desc));
        }
    }
}

namespace android.app
{
    public class DownloadManager
    {
        private readonly List<Request> queue = new List<Request>();

        public class Request
        {
            public readonly string uri, title, description;

            public Request(string uri, string title, string description)
            {
                this.uri = uri;
                this.title = title;
                this.description = description;
            }
        }

        /// <summary>Queues the request and prints it; returns its id.</summary>
        public long enqueue(Request request)
        {
            queue.Add(request);
            Player.Log($"download queued: {request.uri} \"{request.title}\" \"{request.description}\"");
            return queue.Count;
        }
    }
}
