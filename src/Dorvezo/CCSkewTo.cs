// Skew animation component of the Cocos2D port (Dorvezo), behind Cocos2DExtensions.AnimateSkewTo / resetSkewMeshBackToDefaultMesh:
// moves the sprite mesh's vertices over the duration to the skew (x, y) of the mesh it had before the first skew, the way
// skewXSpriteTo / skewYSpriteTo skew it, then calls the completion delegate. The component stays until the mesh is reset.
using UnityEngine;

public class CCSkewTo : MonoBehaviour
{
	public delegate void OnSkewAnimationComplete();

	public bool hasCalledResetMesh;

	Vector3[] defaultVertices;
	Vector3[] startVertices;
	Vector3[] targetVertices;
	float duration;
	float elapsed;
	bool running;
	OnSkewAnimationComplete onSkewAnimationComplete;

	public void SkewTo(float x, float y, float duration, OnSkewAnimationComplete onSkewAnimationComplete)
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		startVertices = mesh.vertices;

		// the unskewed mesh is the one the first skew of this sprite started from; a newer skew replaces the one running
		foreach (CCSkewTo other in GetComponents<CCSkewTo>())
		{
			if (other == this)
				continue;
			if (defaultVertices == null && other.defaultVertices != null)
				defaultVertices = other.defaultVertices;
			other.running = false;
		}
		if (defaultVertices == null)
			defaultVertices = (Vector3[])startVertices.Clone();

		targetVertices = (Vector3[])defaultVertices.Clone();
		if (targetVertices.Length >= 4)
		{
			targetVertices[2].x += targetVertices[2].x * x;
			targetVertices[3].x -= targetVertices[3].x * x;
			targetVertices[0].y -= targetVertices[0].y * y;
			targetVertices[1].y -= targetVertices[1].y * y;
			targetVertices[2].y += targetVertices[2].y * y;
			targetVertices[3].y += targetVertices[3].y * y;
		}

		this.duration = duration;
		this.onSkewAnimationComplete = onSkewAnimationComplete;
		elapsed = 0;
		hasCalledResetMesh = false;
		running = true;
	}

	public bool resetGameObjectMesh()
	{
		running = false;
		if (defaultVertices == null)
			return false;
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter == null)
			return false;
		Mesh mesh = filter.mesh;
		mesh.vertices = defaultVertices;
		mesh.RecalculateBounds();
		return true;
	}

	void Update()
	{
		if (!running)
			return;
		if (hasCalledResetMesh)
		{
			running = false;
			return;
		}
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		Vector3[] vertices = new Vector3[targetVertices.Length];
		for (int i = 0; i < vertices.Length; i++)
			vertices[i] = t >= 1f || i >= startVertices.Length ? targetVertices[i] : Vector3.Lerp(startVertices[i], targetVertices[i], t);
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.vertices = vertices;
		mesh.RecalculateBounds();
		if (t >= 1f)
		{
			running = false;
			if (onSkewAnimationComplete != null)
				onSkewAnimationComplete();
		}
	}
}
