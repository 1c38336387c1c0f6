// Stand-in for NGUI, the UI library: the widgets' members that the game's scripts use, nothing drawn.
using System.Collections;
using UnityEngine;

public class UILabel : MonoBehaviour {
    public string text = "";
}

public class UISlider : MonoBehaviour {
    public float value;
}

public class UIToggle : MonoBehaviour {
    public bool startsActive;
    bool started, state;

    // As NGUI does: the toggle takes its starting state at Start; a value set before then is that state.
    public bool value {
        get { return started ? state : startsActive; }
        set { if (started) state = value; else startsActive = value; }
    }

    void Start() {
        started = true;
        state = startsActive;
    }
}

public class UIButton : MonoBehaviour {
    public bool isEnabled = true;
    public Sprite hoverSprite2D;
}

public class UIPlayTween : MonoBehaviour {
    // The tween's target is enabled, plays for two seconds and is disabled again.
    public void Play(bool forward) {
        gameObject.SetActive(true);
        StartCoroutine(HideAfterPlay());
    }

    IEnumerator HideAfterPlay() {
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
    }
}

public class UIScrollView : MonoBehaviour {
    // Nothing scrolls here.
    public void ResetPosition() { }
}

public class UICamera : MonoBehaviour {
    public static GameObject selectedObject;
}

public class UIKeyNavigation : MonoBehaviour { }

public static class NGUITools {
    public static void SetActive(GameObject go, bool state) {
        if (go != null) go.SetActive(state);
    }

    public static bool GetActive(GameObject go) {
        return go != null && go.activeInHierarchy;
    }
}
