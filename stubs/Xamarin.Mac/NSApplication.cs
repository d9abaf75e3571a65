// Stand-in for Xamarin.Mac, the macOS host that is not available here.
namespace AppKit {
	public static class NSApplication {
		/// <summary>
		/// Nothing to set up without macOS.
		/// </summary>
		public static void Init() {
		}
	}
}
