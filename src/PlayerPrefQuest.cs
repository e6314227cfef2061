using UnityEngine;

/// <summary>
/// Static counter shared by quest screens; it lasts only for the running process.
/// </summary>
public sealed class PlayerPrefQuest {

	/// <summary>
	/// All Condition in Game.
	/// </summary>
	public static int ClickButton=0;

}
