/// <summary>
/// Holds default width and hardness settings for an eraser tool.
/// </summary>
public class BWTNEraserTool {
	public float width = 30f;
	public float hardness = 100f;
	
	public BWTNEraserTool 	() {
	
	}
	
	}
