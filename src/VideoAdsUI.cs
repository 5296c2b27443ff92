/*
 * Shows a timed revive offer whose bar drains over Countdown seconds; ShowVideo hides it and
 * revives, while timeout or Reject hides it and prepares game over.
 */
using UnityEngine;
using UnityEngine.UI;


public class VideoAdsUI : MonoBehaviour
{
    public float Countdown;
    float _countdown;

    public Image Progress;

    void OnEnable() {
        // Each time the panel is shown the timer is reset, so a reopened offer starts full.
        _countdown = Countdown;
        UpdateProgress();
    }
    void Update () {
        _countdown -= Time.deltaTime;
        UpdateProgress();
        if (_countdown <= 0) {
            Reject ();
        }
    }

    public void ShowVideo() {
        // Deactivating first stops Update, so the countdown can't also reject.
        gameObject.SetActive (false);
        MainCanvas.Main.lostScript.Revive ();
        
    }
    void UpdateProgress() {
        Progress.fillAmount = Mathf.Clamp01 (_countdown / Countdown);
    }
    public void Reject() {
        gameObject.SetActive (false);
        MainCanvas.Main.lostScript.PrepareGameOver ();
    }
}
