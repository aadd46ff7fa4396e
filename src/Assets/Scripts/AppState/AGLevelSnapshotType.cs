// How a level snapshot of the parents' progress report reads its thresholds: as a share of right answers or as an error rate.
public enum AGLevelSnapshotType
{
	K_Percentage,
	K_Error
}
