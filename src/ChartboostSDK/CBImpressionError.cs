/*
 * Lists the error codes an ad impression can report, each with a fixed integer value.
 */
namespace ChartboostSDK
{
	public enum CBImpressionError 
	{
		Internal = 0,
		InternetUnavailable = 1,
		TooManyConnections  = 2,
		WrongOrientation    = 3,
		FirstSessionInterstitialsDisabled = 4,
		NetworkFailure      = 5,
		NoAdFound           = 6,
		/// <summary>
		/// Code 7 has no name, so the numbering jumps from 6 to 8.
		/// </summary>
		ImpressionAlreadyVisible = 8,
		NoHostActivity      = 9,
		UserCancellation	= 10,
		InvalidLocation		= 11,
		VideoUnAvailable	= 12,
		VideoIdMissing		= 13,
		ErrorPlayingVideo	= 14,
		InvalidResponse		= 15,
		AssetsDownloadFailure = 16,
		ErrorCreatingView	= 17,
		ErrorDisplayingView	= 18,
	}
}
