using UnityEngine;

public static class GameTools
{
    /// <summary>
    /// Shows the message in a short Android toast, made on the activity's UI thread.
    /// </summary>
    public static void AndroidToast(string message)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");
            toast.CallStatic<AndroidJavaObject>("makeText", activity, message, 0).Call("show"); // 0: Toast.LENGTH_SHORT
        }));
    }
}
