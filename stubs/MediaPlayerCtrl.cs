// Stand-in for the MediaPlayerCtrl video plug-in: Play and Stop print what the video does.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public void Play() => Debug.Log("video play");
	public void Stop() => Debug.Log("video stop");
}
