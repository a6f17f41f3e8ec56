/*
 * Adds no members, so it behaves only as its NPDisabledFeatureDemo base.
 */
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
	public class BillingDemo : NPDisabledFeatureDemo 
	{
	}
}
