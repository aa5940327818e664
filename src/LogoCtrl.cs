/*
 * Sets a 1280x720 windowed resolution, asks the saveData object to run LoadR, then applies
 * GManager's window setting as fullscreen or windowed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoCtrl : MonoBehaviour
{
    GameObject saveData;

    public Fungus.Flowchart flowchart;

    private void Start() {
        Screen.SetResolution(1280, 720, false, 60);
        saveData = GameObject.Find("saveData");
        // This runs before window is read below.
        saveData.SendMessage("LoadR");

        if(GManager.instance.window == 0) {
            Screen.fullScreen = false;
        }
        else {
            Screen.fullScreen = true;
        }
    }

    private void Update() {
        // Sent every frame, not once.
        flowchart.SendFungusMessage("logo" + GManager.instance.Lan);
    }
}
