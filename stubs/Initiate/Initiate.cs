// Stand-in for Initiate (the scene fade-and-load helper): only the members the game's scripts call.
using UnityEngine;
using UnityEngine.SceneManagement;

// Fade waits about 1/speed seconds (nothing is drawn), then loads the scene; a Fade asked for
// while one runs is ignored.
public static class Initiate
{
    static Fader fader;

    public static void Fade(string scene, Color color, float speed)
    {
        if (fader != null && fader.scene != null) return;
        if (fader == null)
        {
            GameObject go = new GameObject("[Initiate]");
            fader = go.AddComponent<Fader>();
            Object.DontDestroyOnLoad(go);
        }
        fader.scene = scene;
        fader.left = speed > 0 ? 1 / speed : 0;
        Debug.Log("Initiate Fade to " + scene + " over " + fader.left.ToString("0.##") + " s");
    }

    sealed class Fader : MonoBehaviour
    {
        public string scene;  // the scene being faded to, null when idle
        public float left;

        void Update()
        {
            if (scene == null) return;
            left -= Time.deltaTime;
            if (left > 0) return;
            string s = scene;
            scene = null;
            SceneManager.LoadScene(s);
        }
    }
}
