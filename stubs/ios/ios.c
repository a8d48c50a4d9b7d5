/* iOS stand-in for the device: the native side of GotoReviewsItunse. On a phone it opens the store's
   review page; here it says that the page was asked for. Built as lib__Internal.so (ios.targets). */
#include <stdio.h>

void _GoToReviewsItunse(void)
{
	puts("iOS stand-in: the store's review page was asked for");
	fflush(stdout);
}
