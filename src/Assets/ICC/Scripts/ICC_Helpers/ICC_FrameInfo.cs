/*
 * Holds one animation frame's data; ICC_AnimateableSprite reads only frameName and duration.
 */
using UnityEngine;

public class ICC_FrameInfo {

    public string frameName;
    public float duration;
    public float scaleX = 1.0f;
    public float scaleY = 1.0f;

    public Vector2 anchorPoint = Vector2.zero;

    public Vector2 offSet = Vector2.zero;
}
