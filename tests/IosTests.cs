// The store's review page asked through the iOS stand-in (stubs/ios).
using Xunit;

public class IosTests
{
	[Fact]
	public void GoToReviewsReachesTheNativeSide()
	{
		Assert.Null(Record.Exception(GotoReviewsItunse.GoToReviewsItunse));
	}
}
