using UnityEngine;

namespace ChartboostSDK {
	public enum CBStatusBarBehavior {
		Ignore,			// Statusbar state does not effect Chartboost layout
		RespectButtons,	// Hide nav bar buttons if status bar is visible
		Respect,		// Respect Statusbar visibility
	}

    /// <summary>
    /// Values start at 1, so zero, the default of an unset field, names no member.
    /// </summary>
    public enum CBLevelType {
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA = 2,
        CHARACTER_LEVEL = 3,
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5
    }
}
