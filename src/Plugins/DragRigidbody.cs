/*
 * Lets a touch drag bodies on the "WESW_BallonTouch" layer. It does this by attaching a kinematic
 * helper object to the hit point with a FixedJoint and moving that helper with the pointer. The
 * component subscribes to the static FingerGestures events in Start and unsubscribes in OnDestroy.
 * A press raycasts and attaches the helper, drag moves reposition it, and release destroys it.
 * Every handler reads Input.mousePosition instead of the finger position it is passed.
 */
using UnityEngine;
/// <summary>
/// Enables you to drag rigidbodies in your scene using the left mouse button.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class DragRigidbody : MonoBehaviour
{
    public float force = 600;
    public float damping = 6;
    Transform jointTrans;
    /// <summary>
    /// Screen-space depth of the grab point, reused on every move so the helper stays the same
    /// distance from the camera.
    /// </summary>
    float dragDepth; 
    /// <summary>
    /// Set only when a press hit a draggable body; it gates the move and release handlers.
    /// </summary>
    bool isMouseDown;
    
    void Start()
    {
        registerFingerGesture();
    }
    
    void OnDestroy()
    {
        // The events are static, so without this they would keep calling into a destroyed
        // component.
        unregisterFingerGesture();
    }

    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        HandleInputBegin(Input.mousePosition);
    }

    void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        // Releases that never began a drag are ignored, so HandleInputEnd always has a helper to
        // destroy.
        if( !isMouseDown)
        {
            return ;
        }
        
        HandleInputEnd(Input.mousePosition);
    }

    void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        if( !isMouseDown)
        {
            return ;
        }
        
        HandleInput(Input.mousePosition);
    }

    public void HandleInputBegin(Vector3 screenPosition)
    {
        var ray = Camera.main.ScreenPointToRay(screenPosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit) && (hit.transform.gameObject.layer == LayerMask.NameToLayer("WESW_BallonTouch")))
        {
            // Destroying any earlier helper keeps at most one joint attached to a body at a time.
            if (jointTrans != null)
            {
                Destroy(jointTrans.gameObject);
            }
            dragDepth = Camera.main.WorldToScreenPoint(hit.point).z;
            jointTrans = AttachFixedJoint(hit.rigidbody, hit.point);
            isMouseDown = true;
        }
    }
    
    public void HandleInput(Vector3 screenPosition)
    {
        if (jointTrans == null)
        {
            return;
        }

        // The pointer's z is replaced by the grab depth, because ScreenToWorldPoint takes z as the
        // distance from the camera.
        screenPosition.z = dragDepth;
        var worldPos = Camera.main.ScreenToWorldPoint(screenPosition);
        jointTrans.position = worldPos;
    }

    void registerFingerGesture()
    {
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
        FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
    }

    void unregisterFingerGesture()
    {
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
    }

    public void HandleInputEnd(Vector3 screenPosition)
    {
        // Expects a helper from HandleInputBegin; calls that come through the finger-up handler
        // are guarded by isMouseDown.
        Destroy(jointTrans.gameObject);
        isMouseDown = false;
    }

    Transform AttachJoint(Rigidbody rb, Vector3 attachmentPosition)
    {
        GameObject go = new GameObject("Attachment Point");
        go.transform.position = attachmentPosition;

        var newRb = go.AddComponent<Rigidbody>();
        newRb.isKinematic = true;

        var joint = go.AddComponent<ConfigurableJoint>();
        joint.connectedBody = rb;
        joint.configuredInWorldSpace = true;
        joint.xDrive = NewJointDrive(force, damping);
        joint.yDrive = NewJointDrive(force, damping);
        joint.zDrive = NewJointDrive(force, damping);
        joint.slerpDrive = NewJointDrive(force, damping);
        joint.rotationDriveMode = RotationDriveMode.Slerp;

        return go.transform;
    }

    /// <summary>
    /// The helper's rigidbody is kinematic, so physics does not move it. The FixedJoint makes the
    /// grabbed body follow the helper rigidly as it moves.
    /// </summary>
    Transform AttachFixedJoint(Rigidbody rb, Vector3 attachmentPosition)
    {
        GameObject go = new GameObject("Attachment Point");
        go.transform.position = attachmentPosition;

        var newRb = go.AddComponent<Rigidbody>();
        newRb.isKinematic = true;

        var joint = go.AddComponent<FixedJoint>();
        joint.connectedBody = rb;

        return go.transform;
    }

    JointDrive NewJointDrive(float force, float damping)
    {
        JointDrive drive = new JointDrive();
        drive.mode = JointDriveMode.Position;
        drive.positionSpring = force;
        drive.positionDamper = damping;
        drive.maximumForce = Mathf.Infinity;
        return drive;
    }

}
