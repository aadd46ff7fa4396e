// Home screen layout sizes (world units = iPad points): width of a game icon on phones and tablets, and the height of an icon row.
public class AGHSContants
{
	public static float ICON_WIDTH = 160f;
	public static float ICON_WIDTH_TAB = 200f;
	public static float ICON_HEIGHT = 200f;
}
