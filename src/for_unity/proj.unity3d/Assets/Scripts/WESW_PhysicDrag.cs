/*
 * Pulls a Rigidbody toward the mouse with a clamped force while the mouse is held on it.
 * OnMouseDown turns off gravity and freezes rotation, FixedUpdate pushes the body toward the
 * cursor on every physics step, and OnMouseUp restores gravity and lets the body turn around Z
 * again. Multi-touch is switched off for as long as the component is enabled.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class WESW_PhysicDrag : MonoBehaviour {
    public Camera cam;
	private Rigidbody myRigidbody;
    private bool canMove;
    /// <summary>
    /// toVel turns distance into a target velocity and maxVel caps that velocity; gain turns the
    /// velocity error into force and maxForce caps that force.
    /// </summary>
    public float toVel = 5f, maxVel = 100f, maxForce = 1000f, gain = 50f;
	private GameObject connectedObject;
	/// <summary>
	/// Nothing in this class changes this offset, so the point pulled toward the cursor is the
	/// body's own position.
	/// </summary>
	private Vector3 differenceBWAnchor = Vector3.zero;
	
    
        // Use this for initialization
        void Start() {									
            myRigidbody = rigidbody;

            // If no camera is assigned in the inspector, the scene's MainCamera is used instead.
            if (!cam) {
                cam = Camera.main;
            }
			
            if (!cam) {
                Debug.LogError("Can't find camera tagged MainCamera");
                return;
            }
        }
		
		
		void OnEnable() {
			// Turned off so only one pointer drives the mouse events while dragging.
			Input.multiTouchEnabled = false;
		}
		
		void OnDisable() {
			Input.multiTouchEnabled = true;
		}
		
		void OnMouseDown () {
			canMove = true;
            myRigidbody.useGravity=false;
			myRigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		}
		
		void OnMouseDrag () {
			Vector3 mouse =  new Vector3(cam.ScreenToWorldPoint(Input.mousePosition).x, cam.ScreenToWorldPoint(Input.mousePosition).y, this.gameObject.transform.position.z);
		}
		
		void OnMouseUp () {
			myRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			canMove = false;
            myRigidbody.useGravity=true;
		}
		
		void createNewBody(Vector3 pos){
			connectedObject = new GameObject();
			connectedObject.transform.position =  pos;
			Rigidbody2D rigidBody2D = connectedObject.AddComponent<Rigidbody2D>();
			rigidBody2D.gravityScale = 0;
			HingeJoint hingeJoint = connectedObject.AddComponent<HingeJoint>();
            hingeJoint.anchor =  hingeJoint.connectedAnchor = new Vector2(0.5f, 0.5f);
			hingeJoint.connectedBody = myRigidbody;
		
			canMove = true;
		}
		
        // Update is called once per frame
        void Update() {
				if (Input.GetMouseButtonDown(0)) {
					Debug.Log("Mouse down 0");
				}else if (Input.GetMouseButtonDown(1)) {
					Debug.Log("Mouse down 1");
				}
        }

			void FixedUpdate() {
				if (!canMove) {
                    return;
				}
				Vector3 mouse =  Input.mousePosition;
				Vector3 desired =  cam.ScreenToWorldPoint(mouse);       
				desired.z = this.gameObject.transform.position.z;
				// Worked number: with the cursor 2 units to the right and the body at rest, the
				// desired velocity is 5 × 2 = 10, and the force is 50 × 10 = 500, which is under
				// maxForce 1000.
				Vector3 directionVector = desired - (transform.position + differenceBWAnchor);
				directionVector.z = 0;
				
				// toVel를 통해서 얻은 벡터를 구해야 할 최대의 속도로 제한
				Vector3 toVelocity = Vector3.ClampMagnitude(toVel * directionVector, maxVel);
				
				Vector3 veriance = toVelocity - new Vector3(rigidbody.velocity.x , rigidbody.velocity.y , rigidbody.velocity.z);
				
				// 가속도를 제한해서 최대 힘으로 쓰이지 않도록 해준다.
				Vector3 forceVector = Vector3.ClampMagnitude(gain * veriance,  maxForce);
				
				myRigidbody.AddForce(forceVector);
				
				// Eases Z rotation back toward zero. Because the lerp factor grows with Time.time,
				// it reaches 1 after 200 seconds of play, and from then on the rotation snaps to
				// zero on every step.
				float currentZ= this.gameObject.transform.rotation.eulerAngles.z;
				float newZ = Mathf.LerpAngle(currentZ , 0, Time.time * 0.005f);
				this.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,newZ));
			}
    }
