/// <summary>
/// Four outcomes a download can report: started, complete, already exists or failed.
/// </summary>
public enum AGDownloadStatus
{
	AGDownloadStatusStarted,
	AGDownloadStatusComplete,
	AGDownloadStatusAlreadyExist,
	AGDownloadStatusFailed
}
