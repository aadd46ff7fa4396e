/*
 * Contract for per-child data: study and session time logging, profile name, image and ID, star
 * counts, news feed and level stats, purchases, dashboard passcode and subscription.
 */
using System.Collections;

interface CHILD {
	void saveStudyTime();

	void saveSessionTime(string _name, double _time, string _mode);

	void switchChild ();

	string getChildName();

    string getCurrentChildID();
	
	int getChildCount();

	byte[] getChildImage();

	string getChildDefaultImageName();

	float getChildTotalTime();

	void incrementStarCount();

	void setStarCount(int star);

	int getStarCount();

	ArrayList getDailyTimeLogsForChild();

	void generateNewsFeedForSkill(string _skill, int _skillId, int _level, AGNewsFeedType _type);

	ArrayList getAllNewsFeed();

	/// <summary>
	/// Records one level result for a category: its thresholds, the score obtained, whether it
	/// passed and a snapshot type.
	/// </summary>
	void saveLevelStatsDictionaryForSkillId(int _categoryID, string _categoryName, int _level, int _minThreshold, int _maxThreshold, int _obtainedThreshold, bool _hasPassed, string _snapshotType);

	int TeacherTabFrequencyForSkillID(int _categoryID);

	void UpdateCurrentChild();

	bool isGamePurchased(string purchaseId);

	string GetDeviceInfo();

    void saveImageToGallery(byte[] imageData, string _title, string _description);

	void GoToDashboardWithoutPasscode();

	string getDasboardPasscodeValue();

	bool getDashboardPasscodeEnabled();

	/// <summary>
	/// Returns an AGAccountStatus rather than a bool; its None value is -1.
	/// </summary>
	AGAccountStatus isSubscribed();

	void SubscribeNow();
}
