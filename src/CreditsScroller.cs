/*
 * Scrolls the credits upward at 60 units per second until they have passed off the screen, then
 * disables itself and fires onFinish once. Reset must run before scrolling starts: it moves the
 * credits back to their start height, shows or hides the special ending, and works out where
 * scrolling stops.
 */
using System;
using UnityEngine;

public class CreditsScroller : MonoBehaviour {
    // career won with a legendary batch
    public static bool showSpecialEnding;

    const float speed = 60f;
    public Action onFinish;

    private float _startY;
    private float _endY;

    void Awake() {
        _startY = transform.localPosition.y;
    }

    public void Reset() {
        NGUITools.SetActive(transform.Find("SpecialEnding").gameObject, showSpecialEnding);

        Vector3 pos = transform.localPosition;
        pos.y = _startY;
        transform.localPosition = pos;

        // scrolled far enough once the top of the credits has left the screen
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
        // Example: a start of 0, credits 2000 tall and a manual height of 640 put the end at 2640.
        _endY = _startY + bounds.size.y + FizMain.Instance.uiRoot.manualHeight;
    }

    void Update() {
        Vector3 pos = transform.localPosition;
        pos.y += speed * Time.deltaTime;
        transform.localPosition = pos;

        if (pos.y >= _endY) {
            enabled = false;
            Action finish = onFinish;
            onFinish = null;
            if (finish != null) {
                finish();
            }
        }
    }
}
