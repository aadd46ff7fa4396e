/*
 * Shows one sprite from allSprites as a timer image, chosen from a progress fraction.
 */
using UnityEngine;

public class CW_BC_TimerSprites : MonoBehaviour {

    public Sprite[] allSprites;
    private SpriteRenderer spRenderer;
    private int currProgress;

    void Start()
    {
        spRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    public void SetProgress(float _progress)
    {
        if (allSprites == null || spRenderer == null) {
            return;
        }
       
        // Progress 0.6 becomes index 30. Values of 0.98 and above clamp to 49, so allSprites needs
        // at least 50 entries. Calls made before Start do nothing.
        _progress = _progress * 50;
        int theProgress = (int) _progress;
        if (theProgress < 0) theProgress = 0;
        if (theProgress > 49) theProgress = 49;

        spRenderer.sprite = allSprites[theProgress];
    }

}
