/*
 * Sets a 60 fps frame-rate target and starts the in-app store connection. It loads the main menu
 * two seconds later.
 */
using Store;
using UnityEngine;
using Zenject;

public class LogoLoadMainMenu : MonoBehaviour {
    [Inject]
    private LevelChanger _levelChanger;
    [Inject]
    private IInAppManager _inappManager;

    private void Start() {
        Application.targetFrameRate = 60;
        _inappManager.Connection();
        // Invoke looks the method up by its name string, so renaming LoadMainMenu breaks this
        // delayed call.
        Invoke("LoadMainMenu", 2f);
    }

    private void LoadMainMenu() {
        _levelChanger.StartLoadLevel(LevelId.MainMenu, false);
    }
}
