/*
 * Holds the PlayerPrefs key strings for the seven powerup counts, shared by the inventory bar and
 * the unlock panel.
 */
using UnityEngine;

public class Powerups {

	/* static string name of powerups */

	public static string DRAG_RINGS_POWERUP = "drag rings powerup";
	/// <summary>
	/// These fields are not readonly, so assigning one changes the key every reader uses.
	/// </summary>
	public static string RING_RECOVERY_POWERUP = "ring recovery powerup";
	public static string MAGNETIC_ROD_POWERUP = "magnetic rod powerup";
	public static string FREEZE_RING_LIQUID_POWERUP = "freeze ring liquid powerup";
	public static string STOP_BLACK_RINGS = "stop black rings powerup";
	public static string STOP_PUMPS = "stop pumps powerup";
	public static string REMOVE_MINE = "remove mine powerup";




}
