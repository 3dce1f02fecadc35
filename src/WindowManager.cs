/*
 * Switches screens listed in GameDefine.instance.listWindow, each WindowInfo tying a name and
 * GameWindow value to a root object. Opening fades fadeImage to opaque over 0.5s on unscaled time,
 * hides every active window, shows each matching entry, resets the main camera to (0,0,-10) and
 * fades back out. Lookups scan the same list in order and return the first match.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class WindowInfo {
    public string name;
    public GameWindow gameWindow;
    public GameObject windowObject;
}

public class WindowManager : MonoBehaviour {
    public static void OpenWindow(string name) {
        // The swap runs only once the fade completes, so windows change behind a fully covered
        // screen.
        GameDefine.instance.fadeImage.DOFade(1, 0.5f).SetUpdate(true).OnComplete(() => {
            for (int i = 0; i < GameDefine.instance.listWindow.Count; i++) {
                if (GameDefine.instance.listWindow[i].windowObject.activeInHierarchy) {
                    GameDefine.instance.listWindow[i].windowObject.SetActive(false);
                }
                // Every entry whose name matches is shown, not only the first.
                if (GameDefine.instance.listWindow[i].name == name) {
                    GameDefine.instance.listWindow[i].windowObject.SetActive(true);
                }
            }

            Camera.main.transform.position = new Vector3(0, 0, -10);

            GameDefine.instance.fadeImage.DOFade(0, 0.5f).SetUpdate(true);
        });
    }

    public static void OpenWindow(GameWindow window) {
        GameDefine.instance.fadeImage.DOFade(1, 0.5f).SetUpdate(true).OnComplete(() =>
        {
            for (int i = 0; i < GameDefine.instance.listWindow.Count; i++) {
                if (GameDefine.instance.listWindow[i].windowObject.activeInHierarchy) {
                    GameDefine.instance.listWindow[i].windowObject.SetActive(false);
                }
                if (GameDefine.instance.listWindow[i].gameWindow == window) {
                    GameDefine.instance.listWindow[i].windowObject.SetActive(true);
                }
            }

            Camera.main.transform.position = new Vector3(0, 0, -10);

            GameDefine.instance.fadeImage.DOFade(0, 0.5f).SetUpdate(true);
        });
    }

    /// <summary>
    /// Returns the first active window's name, or string.Empty when none is active.
    /// </summary>
    public static string GetOpeningWindowName() {
        for (int i = 0; i < GameDefine.instance.listWindow.Count; i++) {
            if (GameDefine.instance.listWindow[i].windowObject.activeInHierarchy) {
                return GameDefine.instance.listWindow[i].name;
            }
        }
        return string.Empty;
    }

    public static GameWindow GetOpeningWindow() {
        for (int i = 0; i < GameDefine.instance.listWindow.Count; i++) {
            if (GameDefine.instance.listWindow[i].windowObject.activeInHierarchy) {
                return GameDefine.instance.listWindow[i].gameWindow;
            }
        }
        // With no active window, returns a value outside all defined GameWindow members.
        return (GameWindow)9999;
    }

    public static GameObject GetWindowObject(string windowName) {
        for (int i = 0; i < GameDefine.instance.listWindow.Count; i++) {
            if (GameDefine.instance.listWindow[i].name == windowName) {
                return GameDefine.instance.listWindow[i].windowObject;
            }
        }
        // No entry with that name gives null.
        return null;
    }
}
