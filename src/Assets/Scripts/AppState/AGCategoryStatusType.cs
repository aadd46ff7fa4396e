// Status of a skill category in the child's progress (CoreDataManager.getCategoryStatus): 0 until its last level is passed, then 1.
public enum AGCategoryStatusType
{
	k_NotStarted = 0,
	k_InProgress = 1
}
