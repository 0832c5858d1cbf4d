// Stand-in for EMTransition, an outside screen-transition effect (a renderer): Play runs for its
// duration, then raises its completion event.
using UnityEngine;
using UnityEngine.Events;

public class EMTransition : MonoBehaviour
{
    public float duration = 1f;
    public UnityEvent onTransitionComplete = new UnityEvent();
    bool playing;
    float elapsed;

    public void Play()
    {
        playing = true;
        elapsed = 0f;
        Engine.Print("[transition] " + name + " plays");
    }

    void Update()
    {
        if (playing && (elapsed += Time.deltaTime) >= duration)
        {
            playing = false;
            onTransitionComplete.Invoke();
        }
    }
}
