using UnityEngine;

/// <summary>
/// Builds the collider child for one drawing shape and gives this renderer one material per shape
/// index.
/// </summary>
public class SHW_DS_CreateMeshes : MonoBehaviour {
	
	public Vector2[] UVs; 			//To create UV - mapping
	public int[]     Triangles; 	//To create faces 
	public Material shapeMeshMat;
	public GameObject parentDrawingObj;
	
	/// <summary>
	/// Used to create the various properties for all the Drawing shapes i.e box, capsule, sphere collider 
	/// as well as mesh properties for the mesh collider
	/// </summary>
	/// <param name="shapeIndex">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <param name="shapeName">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="type">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="xSize">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="ySize">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="radius">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="xCenter">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="yCenter">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="vertices">
	/// A <see cref="Vector3[]"/>
	/// </param>
	public void createMeshesProperties(int shapeIndex, string shapeName, string imageName, string type, float xSize, float ySize, 
                                       float radius, float xCenter,float yCenter, Vector3[] vertices)
	{
		// Only the exact string MeshCollider builds a mesh from the vertices. Any other type
		// string is added as a component by name and sized from the size, radius and center
		// values.
		if(type == "MeshCollider")
		{
			createMeshWithSize(shapeName,shapeIndex.ToString(),type,vertices);
		}
		else
		{
			setPropertiesOfShape(shapeName,shapeIndex.ToString(),type,xSize,ySize, radius,xCenter,yCenter);
		}
		
		//To clone textures		
		string imagePath = SHW_DS_Constants._Shapes_1_10+imageName;
		cloneTexturesForShape(shapeIndex, imagePath);
		
		//set shape's position out of the Camera so as to take it's clone and display on the image buttons
		transform.position = new Vector3(0.0f, 700.0f, -300.0f);
	}
	
	/*
	 * This method is used to clone the textures for various shapes.
	 */
	public void cloneTexturesForShape(int index, string getPath)
	{
		
		// renderer.materials returns a copy, so the new material is set in the copy and the array
		// is assigned back. index must be below the renderer's material count.
		Material[] shapeMaterials = renderer.materials;
		shapeMaterials[index] = new Material(Shader.Find("Unlit/Transparent"));
		renderer.materials = shapeMaterials;
		renderer.materials[index].shader = Shader.Find ("Unlit/Transparent");
		renderer.materials[index].name  = "Mat_"+index;
		// The loaded texture is instantiated so each material holds its own texture object.
		Texture2D shapeTexture = Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(getPath)) as Texture2D;
		renderer.materials[index].mainTexture = shapeTexture;
	}	
	
	/*
	 * Used to set various creation properties for mesh colliders
	 */
	void createMeshWithSize(string shapeName, string shapeName_Indexes, string colliderName, Vector3[] newVertices)
	{
		GameObject newGameObject = null;
		Mesh mesh		 = new Mesh();
		mesh.name		 = shapeName;
		// Triangles index into newVertices, and UVs needs one entry per vertex, so all three
		// arrays must follow the same vertex layout.
		mesh.vertices	 = newVertices;
		mesh.uv			 = UVs; //To restore moved uv-map to it's previous position after rotation
		mesh.triangles   = Triangles;
		mesh.RecalculateNormals();
		
		//Create a game object for the shape
		newGameObject 					= new GameObject(shapeName_Indexes);
		MeshFilter meshfilter 			= (MeshFilter)newGameObject.AddComponent(typeof(MeshFilter));
		newGameObject.AddComponent(typeof(MeshRenderer));
		newGameObject.renderer.material = shapeMeshMat;
		meshfilter.sharedMesh 			= mesh;
		mesh.RecalculateBounds();
		
		//Get mesh and assign it to mesh collider
		MeshCollider collider = ((MeshCollider)newGameObject.AddComponent(colliderName));
		collider.sharedMesh = mesh;
		
		//set the position of the newly created object
		newGameObject.transform.parent 		= transform;
		// shapeName_Indexes must parse as an integer. Each index sits one unit further back in z,
		// e.g. index 3 gives z -28.
		newGameObject.transform.localPosition = new Vector3(-0.5f,-0.70051f,-25.0f-int.Parse(shapeName_Indexes));
		newGameObject.transform.parent.name	= shapeName;
		
	}
	
	/*
	 * Used to set the various properties for all other colliders
	 */
	void setPropertiesOfShape(string shapeName, string shapeIndex, string colliderName, float xSize, float ySize, float radius,float xCenter,float yCenter)
	{
		
		gameObject.name 			= shapeName;
		GameObject shape 		 	= null;
		shape 						= Instantiate(LoadLocalGame.getAssetAccordingToAvailableResource(SHW_DS_Constants._prefabsPath +"Shape"))as GameObject;
		
		//Assign the patent to Plane_2 - a new empty gameobject that holds all the shapes drawn as a parent, and reset all of its transform parameters
		shape.transform.parent 		 = transform;
		shape.transform.localPosition  = new Vector3(0.0f,0.0f,0.0f);
		shape.transform.localScale  = new Vector3(1.0f,1.0f,1.0f);
		
		// The collider is added by type name. Only Box, Capsule and Sphere are sized below; any
		// other name keeps its default size.
		shape.AddComponent(colliderName);
		shape.name 				= shapeIndex;
		
		if(colliderName == "BoxCollider")
		{
			BoxCollider bCollider = shape.gameObject.GetComponent<BoxCollider>();
			bCollider.size = new Vector3(xSize,ySize,1.0f);
			bCollider.center = new Vector3(xCenter,yCenter,0.0f);
		}
		else if(colliderName == "CapsuleCollider")
		{
			CapsuleCollider cCollider = shape.gameObject.GetComponent<CapsuleCollider>();
			cCollider.height = ySize;
			// The capsule radius comes from xSize, not from the radius argument.
			cCollider.radius = xSize;
		}
		else if(colliderName == "SphereCollider")
		{
			SphereCollider sCollider = shape.gameObject.GetComponent<SphereCollider>();
			sCollider.radius = radius;
			if(shapeName == "Heart")
			{
				// Only Heart has its sphere center pushed to z 300.
				sCollider.center = new Vector3(xCenter,yCenter,300.0f);
			}
			else
			{
				sCollider.center = new Vector3(xCenter,yCenter,0.0f);				
			}
		}
		
	}
	
	
	/// <summary>
	/// Destroy the shape after the animation of rotations are over.
	/// </summary>
	public void destroyShape()
	{
		Destroy(gameObject.transform.gameObject);
	}
}
