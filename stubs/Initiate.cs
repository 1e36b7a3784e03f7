// Replacement for the scene fader: the screen fades for 1/damp seconds, then the named scene loads.
// A second fade before that scene has loaded is ignored, as a running fade ignores it.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Initiate
{
    static object pending;

    public static void Fade(string scene, Color col, float damp)
    {
        if (Engine.Queued(pending) || Engine.LoadPending) return;
        pending = Engine.Later(1f / damp, () => SceneManager.LoadScene(scene));
    }
}
