/*
 * Adds no members, so it behaves only as its NPDisabledFeatureDemo base.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class NetworkConnectivityDemo : NPDisabledFeatureDemo 
	{       
	}
}
