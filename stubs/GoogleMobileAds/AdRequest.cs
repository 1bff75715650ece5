// Stand-in for Google Mobile Ads' AdRequest, AdSize and AdFailedToLoadEventArgs (GoogleMobileAds.Api).
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	// Only named by the game's banner client interface.
	public class AdSize {
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}
}
