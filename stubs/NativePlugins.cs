// Replacement for the VoxelBusters native plugins: the review prompt and the store page are device services,
// so plain stand-ins print what they would show or open; the settings are plain values; the demo base and the
// types the demos declare fields of are empty.
using System;
using UnityEngine;
using VoxelBusters.NativePlugins;

public static class NPBinding
{
	public static readonly NPUtility Utility = new NPUtility();
}

namespace VoxelBusters.NativePlugins
{
	public class NPUtility
	{
		public readonly NPRateMyApp RateMyApp = new NPRateMyApp();

		public void OpenStoreLink(string applicationID) { Debug.Log("[store] " + applicationID); }
	}

	public class NPRateMyApp
	{
		// Asks only while the rate setting is on.
		public void AskForReviewNow()
		{
			if (NPSettings.Utility.RateMyApp.IsEnabled) Debug.Log("[review] asks the player for a review");
		}
	}

	public static class NPSettings
	{
		public static readonly ApplicationSettings Application = new ApplicationSettings();
		public static readonly UtilitySettings Utility = new UtilitySettings();

		public class ApplicationSettings { public string StoreIdentifier; }
		public class UtilitySettings { public RateMyAppSettings RateMyApp = new RateMyAppSettings(); }
		public class RateMyAppSettings { public bool IsEnabled = true; }
	}

	public class NPDisabledFeatureDemo : MonoBehaviour { }
	public class AddressBookContact { }
	public class Leaderboard { }
	public enum eLeaderboardTimeScope { }
	[Flags] public enum NotificationType { }
}

namespace VoxelBusters.Utility
{
	public class GUIScrollView { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class EnumMaskFieldAttribute : Attribute
	{
		public EnumMaskFieldAttribute(Type enumType) { }
	}
}
