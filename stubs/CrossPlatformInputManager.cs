// A small replacement for the cross-platform input manager of the engine maker's sample assets,
// written from its callers: each named axis keeps the last value set, for a controller to read.
using System.Collections.Generic;

namespace UnitySampleAssets.CrossPlatformInput {

	public static class CrossPlatformInputManager {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void SetAxis(string name, float value) {
			axes[name] = value;
		}

		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0f;
	}
}
