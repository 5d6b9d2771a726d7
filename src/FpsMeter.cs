/*
 * Shows frames per second as 1 / deltaTime beside the seconds since the last key or touch input,
 * refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FpsMeter : MonoBehaviour {
    private Text text;
    private float lastInputTime;

    private void Start() {
        text = GetComponent<Text>();
    }

    void Update() {
        if (Input.anyKey || Input.touchCount > 0) {
            lastInputTime = Time.time;
        }

        text.text = 1.0f / Time.deltaTime + " : " + (Time.time - lastInputTime);
    }
}
