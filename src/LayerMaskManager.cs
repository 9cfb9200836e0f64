/*
 * Shared masks: IgnoreOnlyPlayer selects every layer except 15, and GroundMasks selects only layer
 * 14.
 */
using UnityEngine;

public static class LayerMaskManager
{
	public static LayerMask IgnoreOnlyPlayer = ~(1 << 15);
	public static LayerMask GroundMasks = 1 << 14;

}
