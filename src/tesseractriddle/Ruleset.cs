/*
 * Tracks whether the splash screen is open; ad hoc doors are allowed only while it is closed, and
 * it starts closed.
 */
namespace com.quavozo.tesseractriddle
{
	internal sealed class Ruleset
	{
		private bool mSplashscreenOpen;
		
		internal Ruleset()
		{
			mSplashscreenOpen = false;
		}

        internal void splashscreenOpen()
        {
            mSplashscreenOpen = true;
        }

        internal void splashscreenClosed()
        {
            mSplashscreenOpen = false;
        }

		internal bool adhocDoors()
		{
			return !mSplashscreenOpen;
		}
	}
}
