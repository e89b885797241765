// Stand-in for the Camera Path Animator plug-in's CameraPathAnimator: it moves no camera; PlayForward marks
// the path playing and logs it.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
    public float animationDuration = 1;
    public bool isPlaying;

    public void PlayForward()
    {
        isPlaying = true;
        Debug.Log("CameraPathAnimator " + name + " plays forward");
    }
}
