/// <summary>
/// Two category IDs: id_Food is 0 and id_AlplabeticOrder is 1.
/// </summary>
public enum NamingFruits_CategoryID
	{
		id_Food,
		id_AlplabeticOrder
	}
