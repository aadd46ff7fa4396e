/*
 * Flips the shared DownloadUtility.downloadLocal flag when a tap lands on this object and shows
 * the new mode in the text mesh: a tap while local switches to live, and the reverse. Start
 * destroys the object at once, and OnDisable removes the tap handler.
 */
using UnityEngine;

public class LocalAndLiveDownload : MonoBehaviour
{
    public TextMesh _tempMesh;

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        GameObject obj2 = SampleBase.PickObject(fingerPos);
        if (obj2 == base.gameObject)
        {
            if (DownloadUtility.downloadLocal)
            {
                this._tempMesh.text = "Live";
                DownloadUtility.downloadLocal = false;
            }
            else
            {
                this._tempMesh.text = "Local";
                DownloadUtility.downloadLocal = true;
            }
        }
    }

    private void OnDisable()
    {
        FingerGestures.OnFingerTap -= new FingerGestures.FingerTapEventHandler(this.FingerGestures_OnFingerTap);
    }

    private void Start()
    {
        Destroy(base.gameObject);
    }

    private void Update()
    {
    }
}
