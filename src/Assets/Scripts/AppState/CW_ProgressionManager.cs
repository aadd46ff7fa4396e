// Circus World's programme: which pre-school (upper-case letter) games the loop offers the child at the level reached.
// They are offered until the child has passed the last level of "Recognizing Uppercase Letters" (category 128, whose
// status the Circus World data managers set to 1 then); after that the loop moves on to the K1 games.
public class CW_ProgressionManager
{
	const int UPPERCASE_CATEGORY_ID = 128;

	static CW_ProgressionManager sharedInstance;

	public static CW_ProgressionManager SharedInstance {
		get {
			if (sharedInstance == null)
				sharedInstance = new CW_ProgressionManager();
			return sharedInstance;
		}
	}

	public bool IsPreSchoolGameAvaiableOnCurrentLevel(int gameIndex)
	{
		CoreDataManager upperCase = new CoreDataManager(UPPERCASE_CATEGORY_ID);
		return upperCase.getCategoryStatus() == AGGameProgressionState.AGGameProgressionStateCurrent;
	}
}
