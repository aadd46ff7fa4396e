using System;
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Extension methods that build and edit single-quad sprites. Each quad's vertices are ordered
/// bottom-left, bottom-right, top-left, top-right, and most methods index those four directly.
/// </summary>
public static class Cocos2DExtensions
{
    public static GameObject CreateSpriteWithSize(this GameObject SpriteGameObject, string spriteName, float Width,
                                                  float Height, float AnchorX, float AnchorY, bool collider = true)
    {
        // Anchors arrive as fractions of the size and become offsets; e.g. Width 100, AnchorX 0.5
        // gives 50, so x spans -50 to 50.
        AnchorX *= Width;
        AnchorY *= Height;

        Vector3[] Vertices = new Vector3[4];
        Vector2[] TextureUVs = new Vector2[4];
        int[] triangles = new int[6];
        Vertices[0].x = -AnchorX;
        Vertices[0].y = -AnchorY;
        Vertices[1].x = Vertices[0].x + Width;
        Vertices[1].y = Vertices[0].y;
        Vertices[2].x = Vertices[0].x;
        Vertices[2].y = Vertices[0].y + Height;
        Vertices[3].x = Vertices[0].x + Width;
        Vertices[3].y = Vertices[0].y + Height;

        TextureUVs[0].x = 0;
        TextureUVs[0].y = 0;
        TextureUVs[1].x = 1;
        TextureUVs[1].y = 0;
        TextureUVs[2].x = 0;
        TextureUVs[2].y = 1;
        TextureUVs[3].x = 1;
        TextureUVs[3].y = 1;

        // Both triangles wind clockwise in the xy plane, so the quad faces a camera looking along
        // +z and is culled from behind.
        triangles[0] = 3;
        triangles[1] = 1;
        triangles[2] = 2;
        triangles[3] = 2;
        triangles[4] = 1;
        triangles[5] = 0;

        // mesh!
        Mesh SpriteMesh = new Mesh();
        SpriteMesh.name = spriteName;
        SpriteMesh.vertices = Vertices;
        SpriteMesh.uv = TextureUVs;
        SpriteMesh.triangles = triangles;
        SpriteMesh.RecalculateNormals();
        // The SpriteGameObject argument is replaced, not used; callers must take the returned
        // object.
        SpriteGameObject = new GameObject(spriteName);

        var filter = (MeshFilter) SpriteGameObject.AddComponent(typeof (MeshFilter));
        SpriteGameObject.AddComponent(typeof (MeshRenderer));
        filter.sharedMesh = SpriteMesh;
        SpriteMesh.RecalculateBounds();

        // The collider is added last, once the mesh and its bounds are in place.
        if (collider)
            SpriteGameObject.AddComponent(typeof (BoxCollider));
        return SpriteGameObject;
    }

    public static GameObject CreateSpriteWithSizeUsingSphereCollider(this GameObject SpriteGameObject,
                                                                     string spriteName, float Width, float Height,
                                                                     float AnchorX, float AnchorY, bool collider = true)
    {
        AnchorX *= Width;
        AnchorY *= Height;

        Vector3[] Vertices = new Vector3[4];
        Vector2[] TextureUVs = new Vector2[4];
        int[] triangles = new int[6];
        Vertices[0].x = -AnchorX;
        Vertices[0].y = -AnchorY;
        Vertices[1].x = Vertices[0].x + Width;
        Vertices[1].y = Vertices[0].y;
        Vertices[2].x = Vertices[0].x;
        Vertices[2].y = Vertices[0].y + Height;
        Vertices[3].x = Vertices[0].x + Width;
        Vertices[3].y = Vertices[0].y + Height;

        TextureUVs[0].x = 0;
        TextureUVs[0].y = 0;
        TextureUVs[1].x = 1;
        TextureUVs[1].y = 0;
        TextureUVs[2].x = 0;
        TextureUVs[2].y = 1;
        TextureUVs[3].x = 1;
        TextureUVs[3].y = 1;

        triangles[0] = 3;
        triangles[1] = 1;
        triangles[2] = 2;
        triangles[3] = 2;
        triangles[4] = 1;
        triangles[5] = 0;

        // mesh!
        Mesh SpriteMesh = new Mesh();
        SpriteMesh.name = spriteName;
        SpriteMesh.vertices = Vertices;
        SpriteMesh.uv = TextureUVs;
        SpriteMesh.triangles = triangles;
        SpriteMesh.RecalculateNormals();
        SpriteGameObject = new GameObject(spriteName);

        var filter = (MeshFilter) SpriteGameObject.AddComponent(typeof (MeshFilter));
        SpriteGameObject.AddComponent(typeof (MeshRenderer));
        filter.sharedMesh = SpriteMesh;
        SpriteMesh.RecalculateBounds();

        if (collider)
            SpriteGameObject.AddComponent(typeof (SphereCollider));
        return SpriteGameObject;
    }

    /*
	 * This Category Name Has the same name as the method above 
	 * However the only difference is that it has 4 variables instead of 6
	 * This message automatically assumes that the anchorpoint for x and y
	 * should be the middle of the sprite
	 */

    public static GameObject CreateSpriteWithSize(this GameObject SpriteGameObject, string spriteName, float Width,
                                                  float Height, bool collider = true)
    {
        return CreateSpriteWithSize(SpriteGameObject, spriteName, Width, Height, 0.5f, 0.5f, collider);
    }

    public static GameObject CreateSpriteWithSizeWithSpherCollider(this GameObject SpriteGameObject, string spriteName,
                                                                   float Width, float Height, bool collider = true)
    {
        return CreateSpriteWithSizeUsingSphereCollider(SpriteGameObject, spriteName, Width, Height, 0.5f, 0.5f, collider);
    }

    /*
     * Allow you to create the sprite straight away with a tex2d,
     * halving its size when HD assets are in use
     */
    
    public static GameObject CreateSpriteWithTexture2D(this GameObject SpriteGameObject, string SpriteName,
                                                       Texture2D SpriteTexture, bool collider = true,
                                                       bool ISHDTexture = true)
    {
        // The ISHDTexture argument is overwritten, so only AGUtility.UseHDAssets() decides; when
        // it is true a 512x256 texture gives a 256x128 quad, and odd sizes round down through
        // integer division.
        ISHDTexture = AGUtility.UseHDAssets();
        int width = ISHDTexture ? SpriteTexture.width / 2 : SpriteTexture.width;
        int height = ISHDTexture ? SpriteTexture.height / 2 : SpriteTexture.height;        
        GameObject gameObject = CreateSpriteWithSize(SpriteGameObject, SpriteName, width, height, collider);
        SetTexture2D(gameObject, SpriteTexture);
        return gameObject;
    }
	
	public static GameObject CreateSpriteWithTextureName(this GameObject SpriteGameObject, string SpriteName,
                                                       string SpriteTextureName, bool collider = true,
                                                       bool ISHDTexture = true)
    {
		var texture2D = LoadLocalGame.getAssetAccordingToAvailableResource(SpriteTextureName) as Texture2D;	
		
		if (texture2D == null) {
			Debug.Log ("Can't find Texture with name " + SpriteTextureName);
			// A missing texture logs and returns null, so callers must check the result.
			return null;
		}		
		
		return CreateSpriteWithTexture2D(SpriteGameObject, SpriteName, texture2D, collider, ISHDTexture);
	}

    /*
     * This method will automatically load the texture based on what 
     * is loaded by the CCSpriteFrameCache sharedSpriteFrameChche
     */
    public static GameObject CreateSpriteWithFrameName(this GameObject SpriteGameObject, string SpriteName,
                                                       string SpriteFrameName, bool ISHDTexture = true,
                                                       bool collider = true)
    {
        // The argument is overwritten here too; when UseHDAssets() is true the cached pixel size
        // is halved, e.g. 200x100 becomes 100x50.
        ISHDTexture = AGUtility.UseHDAssets();
        Vector2 textureSize = CCSpriteFrameCache.sharedSpriteFrameCache.GetSizeForFrameName(SpriteFrameName);
        textureSize.x = ISHDTexture ? (textureSize.x / 2) : textureSize.x;
        textureSize.y = ISHDTexture ? (textureSize.y / 2) : textureSize.y;
        GameObject gameObject = CreateSpriteWithSize(SpriteGameObject, SpriteName, textureSize.x, textureSize.y,
                                                     collider);
        // This sets the UVs and resizes the vertices again with a centered anchor, replacing the
        // size built just above.
        SetSpriteFrameWithName(gameObject, SpriteFrameName);
        // renderer.material gives this object its own material instance, so the shader change
        // stays local.
        SetShader (gameObject, "Unlit/Transparent");
        return gameObject;
    }

    public static GameObject CreateSpriteWithFrameName(this GameObject SpriteGameObject, string SpriteName,
                                                       string SpriteFrameName, Texture2D TextureName,
                                                       bool ISHDTexture = true, bool collider = true)
    {
        GameObject gameObject = CreateSpriteWithFrameName(SpriteGameObject, SpriteName, SpriteFrameName, ISHDTexture,
                                                          collider);
        gameObject.renderer.material.mainTexture = TextureName;
        return gameObject;
    }
	
	public static GameObject CreateSpriteWithFrameName(this GameObject SpriteGameObject, string SpriteName,
	                                                   string SpriteFrameName, string TextureStringName,
	                                                   bool ISHDTexture = true, bool collider = true)
	{	
		Texture2D texture2D = LoadLocalGame.getAssetAccordingToAvailableResource(TextureStringName) as Texture2D;
		GameObject gameObject = CreateSpriteWithFrameName(SpriteGameObject, SpriteName, SpriteFrameName, texture2D,ISHDTexture, collider);
		return gameObject;
	}

    /*
     * This Method allows you to skew the x value using the MeshFilter
     * so you wouldn't have configure any new shader or anything
     * works on device and on editor.
     */

    public static void skewXSpriteTo(this GameObject gameObject, float value)
    {
        var filter = gameObject.GetComponent<MeshFilter>();
        var mesh = filter.mesh;

        // Works on the current vertices, so repeated calls compound rather than set an absolute
        // skew.
        var verts = mesh.vertices;

        // Only the top two vertices move, each by its own x times value; width 100 centered with
        // value 0.1 turns -50 into -55 and 50 into 45, shifting the top edge left by 5.
        verts[2].x += (verts[2].x*value);
        verts[3].x -= (verts[3].x*value);

        mesh.vertices = verts;
        mesh.RecalculateBounds();
    }

    /*
     * Same with the method aboubfe except it works on the Y Axis
     */

    public static void skewYSpriteTo(this GameObject gameObject, float value)
    {
        var filter = gameObject.GetComponent<MeshFilter>();
        var mesh = filter.mesh;

        var verts = mesh.vertices;

        // Height 100 centered with value 0.1: the left edge rises by 5 (-50 to -45, 50 to 55) and
        // the right edge drops by 5.
        verts[0].y -= (verts[0].y*value);
        verts[1].y += (verts[1].y*value);
        verts[2].y += (verts[2].y*value);
        verts[3].y -= (verts[3].y*value);

        mesh.vertices = verts;
        mesh.RecalculateBounds();
    }

    public static void resetSkewMeshBackToDefaultMesh(this GameObject tempObject)
    {
        CCSkewTo SkewComponentScript = tempObject.GetComponent<CCSkewTo>();

        if (SkewComponentScript == null)
            return;
        // The flag is set before the reset call; components are removed only when the reset
        // reports success.
        SkewComponentScript.hasCalledResetMesh = true;
        bool wasSuccess = SkewComponentScript.resetGameObjectMesh();
        if (wasSuccess)
        {
            // Every CCSkewTo on the object is destroyed, not only the one that reset; Destroy
            // takes effect at the end of the frame.
            Component[] components = tempObject.GetComponents<CCSkewTo>();
            foreach (CCSkewTo s in components)
            {
                Debug.Log("Removed Script:" + s);
                UnityEngine.Object.Destroy(s);
            }
        }
    }


    /*
     * This method will allow to put a skew animation without affecting any of the sprites
     * as this operation is done via a script
     */

    public static void AnimateSkewTo(this GameObject tempObject, float Xvalue, float Yvalue, float duration,
                                     CCSkewTo.OnSkewAnimationComplete completionDelegate = null)
    {
        // Each call adds a new component, so overlapping calls run as separate CCSkewTo instances.
        CCSkewTo skewComponentScript = tempObject.AddComponent<CCSkewTo>();
        skewComponentScript.SkewTo(Xvalue, Yvalue, duration, completionDelegate);
    }

    /*
     *Method will allow you to change the UVs and the vertices* 
     *mostly useful when using a texture2D as the base of the sprite
     *like an image or a tga type of texture
     */

    public static void ChangeVerticesSizeTo(this GameObject gameObject, float Width, float Height, float AnchorX,
                                     float AnchorY)
    {
        AnchorX *= Width;
        AnchorY *= Height;

        var filter = gameObject.GetComponent<MeshFilter>();
        // sharedMesh is edited in place; every object using this mesh changes with it.
        var mesh = filter.sharedMesh;

        var TextureUvs = mesh.uv;
        // The vertex array is sized from the UV count and only the first four are set, so the mesh
        // needs at least four UVs; triangles are left untouched.
        var Vertices = new Vector3[TextureUvs.Length];
        Vertices[0].x = -AnchorX;
        Vertices[0].y = -AnchorY;
        Vertices[1].x = Vertices[0].x + Width;
        Vertices[1].y = Vertices[0].y;
        Vertices[2].x = Vertices[0].x;
        Vertices[2].y = Vertices[0].y + Height;
        Vertices[3].x = Vertices[0].x + Width;
        Vertices[3].y = Vertices[0].y + Height;
        mesh.vertices = Vertices;
        mesh.RecalculateBounds();
    }
	
	/* 
	 * Changes a mesh vertices with a currently present anchor point using a width and height
	 */
	public static void ChangeVerticesSizeTo(this GameObject gameObject, float Width, float Height)
	{
		// Always recenters the anchor rather than keeping the mesh's current one.
		ChangeVerticesSizeTo(gameObject, Width, Height, 0.5f, 0.5f);
	}

	public static void SetSpriteFrameWithName(this GameObject gameObject, string FrameName, bool ISHDTexture = true)
	{
		ISHDTexture = AGUtility.UseHDAssets();
		// UVs are set first, then the vertices are resized to the halved or full frame size with a
		// centered anchor; the argument is overwritten as above.
		CCSpriteFrameCache.sharedSpriteFrameCache.setUVsForSpriteFrameName(gameObject, FrameName);
		Vector2 textureSize = CCSpriteFrameCache.sharedSpriteFrameCache.GetSizeForFrameName(FrameName);
		textureSize.x = ISHDTexture? (textureSize.x / 2): textureSize.x;
		textureSize.y = ISHDTexture? (textureSize.y / 2): textureSize.y;
		ChangeVerticesSizeTo(gameObject, textureSize.x, textureSize.y);
	}
	
	/*
	 * Method will allow you to set a texture, the uvs default to unchanged<br>
	 * pass true if you want the Uvs reset to identity
	 */
	public static void SetTexture2D(this GameObject gameObject, Texture2D Texture, bool IdentityUvs = false)
	{
		// Identity UVs are applied before the texture; by default the current UVs are kept.
		if (IdentityUvs)
		{
			setUVsToIdentity(gameObject);	
		}
		gameObject.renderer.material.mainTexture = Texture;
	}
	
	public static void SetTexture2D(this GameObject gameObject, string TexturePath, bool IdentityUvs = false)
	{	
		var texture2D = LoadLocalGame.getAssetAccordingToAvailableResource(TexturePath) as Texture2D;		
		SetTexture2D(gameObject, texture2D, IdentityUvs);
	}
	

    /*
     * This allows you to set a texture 2D with verticies size
     * useful when you are doing the old cocos2d setTexture 
     * and you need to reset the verticesSize
     */

    public static void setTexture2DWithVerticesSize(this GameObject gameObject, Texture2D SpriteTexture, float Width,
                                                    float Height, bool IdentityUVs = true)
    {
        // Resizing recenters the anchor; unlike SetTexture2D, identity UVs are the default here.
        gameObject.SetTexture2D(SpriteTexture);
        gameObject.ChangeVerticesSizeTo(Width, Height);
        if (IdentityUVs)
            gameObject.setUVsToIdentity();
    }
	

    public static void setTexture2DWithVerticesSize(this GameObject gameObject, string SpriteTexturePath, float Width,
                                                    float Height, bool IdentityUVs = true)
    {
        gameObject.SetTexture2D(SpriteTexturePath);
        gameObject.ChangeVerticesSizeTo(Width, Height);
        if (IdentityUVs)
            gameObject.setUVsToIdentity();
    }

    /*
     * This method will set the UVs back to default i.e (0,0),(1,0),(0,1),(1,1)
     */

    public static void setUVsToIdentity(this GameObject gameObject)
    {
        var filter = gameObject.GetComponent<MeshFilter>();
        var mesh = filter.sharedMesh;

        // The UV array length follows the vertex count; only the first four are set, and any
        // others stay (0, 0).
        var TextureUvs = mesh.vertices;
        var uvs = new Vector2[TextureUvs.Length];
        uvs[0].x = 0;
        uvs[0].y = 0;
        uvs[1].x = 1;
        uvs[1].y = 0;
        uvs[2].x = 0;
        uvs[2].y = 1;
        uvs[3].x = 1;
        uvs[3].y = 1;
        mesh.uv = uvs;
        mesh.RecalculateBounds();
    }


    /*
     *Method allows you to set the shader of the mesh easily should work both on the editor and 
     *on the actual device
     */

    public static void SetShader(this GameObject gameObject, string ShaderName)
    {
        gameObject.renderer.material.shader = Shader.Find(ShaderName);
    }

    /*
     * Method allows you to set the color with a thre floats value
     * when you have a color3b the colorRGB in this method is a color4B
     * so the alpha has to be passed as well
     */

    public static void SetColor(this GameObject gameObject, Color ColorRGBA)
    {
        gameObject.renderer.material.color = ColorRGBA;
    }

    public static void SetColor(this GameObject gameObject, float R, float G, float B, float A)
    {
        gameObject.renderer.material.color = new Color(R, G, B, A);
    }

    public static void SetOpacity(this GameObject gameObject, float Opicty)
    {
        Color color = gameObject.renderer.material.color;
        color.a = Opicty;
        gameObject.renderer.material.color = color;
    }

    /*
     * Method should automatically keep the vertices in their proper place 
     * and also the width and the height
     */
    public static void SetAnchorPoint(this GameObject gameObject,
                                      float AnchorX = 0.5f,
                                      float AnchorY = 0.5f)
    {
        var filter = gameObject.GetComponent<MeshFilter>();
        var mesh = filter.sharedMesh;

        // Size comes from the mesh bounds, so a skewed mesh reports its wider bounding size; a
        // 100x50 quad gives 100 and 50 and is rebuilt around the new anchor.
        gameObject.ChangeVerticesSizeTo(mesh.bounds.extents.x*2, mesh.bounds.extents.y*2, AnchorX, AnchorY);
    }

    public static Vector2 GetAnchorPoint(this GameObject gameObject)
    {
        var filter = gameObject.GetComponent<MeshFilter>();
        var mesh = filter.sharedMesh;

        var Width = mesh.bounds.extents.x*2;
        var Height = mesh.bounds.extents.y*2;

        var vertices = mesh.vertices;
        // Vertex 0 is the bottom-left corner; at (-25, -50) in a 100x100 quad this gives (0.25,
        // 0.5). A zero-sized mesh gives non-finite values.
        Vector2 anchorPoints = new Vector2(-vertices[0].x/Width, -vertices[0].y/Height);

        Debug.Log("AnchorPoint:" + anchorPoints);

        return anchorPoints;
    }


    /*
     * Asyncronous method that you call within the gameObject 
     * you can pass in your numberOfRepeats as well with a onCompletion delegate somewhere
     */

    public static void AnimateWithFrames(this GameObject gameObject, List<string> frames, float fps,
                                         bool RestoreOrignalFrame, float numberOfRepeats = 1,
                                         CCAnimate.OnAnimationComplete onAnimationComplete = null)
    {
        // Each call adds another CCAnimate, while StopFrameAnimation stops only the first one
        // found.
        var spriteAnimationComponentScript = gameObject.AddComponent<CCAnimate>();
        spriteAnimationComponentScript.AnimateWithFrames(frames, fps, RestoreOrignalFrame, numberOfRepeats,
                                                         onAnimationComplete);
    }

    public static void StopFrameAnimation(this GameObject gameObject, bool restoreOrignalFrame = true)
    {
        var spriteAnimationComponentScript = gameObject.GetComponent<CCAnimate>();
        // An object without CCAnimate makes this a no-op.
        if (spriteAnimationComponentScript != null) spriteAnimationComponentScript.StopAnimation(restoreOrignalFrame);
    }

    /*
     * These methods all should be pretty straight forward
     */

    public static Vector2[] GetCurrentUV(this GameObject gameObject)
    {
        var filter = gameObject.GetComponent<MeshFilter>();
        var mesh = filter.sharedMesh;
        // Mesh.uv returns a copy; edits to the returned array take effect only through
        // SetMainMeshUVTo.
        return mesh.uv;
    }

    public static Vector3[] GetCurrentVertices(this GameObject gameObject)
    {
        var filter = gameObject.GetComponent<MeshFilter>();
        var mesh = filter.sharedMesh;
        return mesh.vertices;
    }

    public static void SetMainMeshUVTo(this GameObject gameObject, Vector2[] uv)
    {
        var filter = gameObject.GetComponent<MeshFilter>();
        var mesh = filter.sharedMesh;
        mesh.uv = uv;
    }

    public static void SetMainMeshVerticesTo(this GameObject gameObject, Vector3[] vertices)
    {
        var filter = gameObject.GetComponent<MeshFilter>();
        var mesh = filter.sharedMesh;
        mesh.vertices = vertices;
    }

    /*
     * Methods that flips the mesh
     */

    public static void FlipX(this GameObject gameObject)
    {
        // Negative scale also mirrors children and colliders; a second call restores the original.
        var scaleValues = gameObject.transform.localScale;
        scaleValues.x *= -1;
        gameObject.transform.localScale = scaleValues;
    }

    public static void FlipY(this GameObject gameObject)
    {
        var scaleValues = gameObject.transform.localScale;
        scaleValues.y *= -1;
        gameObject.transform.localScale = scaleValues;
    }

    /*
     * These methods are for general converions specially for 
     * childFrom
     */

    public static Vector2 ToVector2FromNSStringPos(this String stringPos)
    {
        // Braces become spaces rather than being removed, and NumberStyles.Float allows that
        // whitespace, so "{10,20}" yields (10, 20). A part that fails to parse becomes 0, and
        // input without a comma throws IndexOutOfRangeException.
        stringPos = stringPos.Replace('{', ' ');
        stringPos = stringPos.Replace('}', ' ');
        char[] delimeters = {','};
        string[] result = stringPos.Split(delimeters);
        double x = 0;
        double.TryParse(result[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x);
        double y = 0;
        double.TryParse(result[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y);
        return new Vector2((float) x, (float) y);
    }

    public static Vector3 ToVector3FromNSStringPos(this String stringPos)
    {
        stringPos = stringPos.Replace('{', ' ');
        stringPos = stringPos.Replace('}', ' ');
        char[] delimeters = {','}; 
        string[] result = stringPos.Split(delimeters);
        double x = 0;
        double.TryParse(result[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x);
        double y = 0;
        double.TryParse(result[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y);
        // z defaults to 1 when the string holds only x and y.
        double z = 1;
        if (result.Length > 2)
        {
            double.TryParse(result[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out z);
        }
        return new Vector3((float) x, (float) y, (float) z);
    }

    public static Color ToColor(this String colorString)
    {
        char[] delimeters = {','};
        string[] result = colorString.Split(delimeters);
        double r = 0;
        // Parsed with the current culture, unlike the position parsers, and expected in 0..255;
        // "255,128,0" gives about (1, 0.5, 0) with alpha 1. Fewer than three parts throws.
        double.TryParse(result[0], out r);
        double g = 0;
        double.TryParse(result[1], out g);
        double b = 0;
        double.TryParse(result[2], out b);
        return new Color((float) r/255, (float) g/255, (float) b/255);
    }


    /*
     * Converts from unity3d coordinates to cocos2dx coordinates
     */

    public static Vector3 UnityToCocos2D(this Vector3 unityPosition)
    {
        // Shifts the origin by (512, 384); e.g. (0, 0, z) becomes (512, 384, z). Cocos2dToUnity
        // subtracts the same offsets.
        unityPosition.x += 512.0f;
        unityPosition.y += 384.0f;
        return unityPosition;
    }


    /*
     * IF you didn't notice this Cocos2D considers the center of the world as 0,0
     * but unity doesn't like this. so the 512 and 384 is supposed to be the width of the level
     * so you will have to add that when porting from cocos2dx to unity
     * WARNING: Porting from unity to cocos2dx dosen't need this as we already have a multiplier
     */

    public static Vector2 Cocos2dToUnity(this Vector2 unityPosition)
    {
        unityPosition.x -= 512.0f;
        unityPosition.y -= 384.0f;
        return unityPosition;
    }

    public static Vector3 Cocos2dToUnity(this Vector3 unityPosition)
    {
        unityPosition.x -= 512.0f;
        unityPosition.y -= 384.0f;
        // z is forced to 1 whatever the input, so a round trip through UnityToCocos2D does not
        // keep z.
        unityPosition.z = 1.0f;
        return unityPosition;
    }
}
