/*
 * Reloads the currently loaded scene by its index, restarting the level.
 */
using UnityEngine;

public class UIRestartLevel : MonoBehaviour {

    public void RestartLevel()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
