/// <summary>
/// Two category IDs: id_Colors is 0 and id_2DShapes is 1.
/// </summary>
public enum  SimpleColors_CategoryID{
		id_Colors,
		id_2DShapes
	}
