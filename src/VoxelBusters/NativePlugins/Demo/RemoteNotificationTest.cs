/*
 * Holds only an inspector-set NotificationType, shown as a flag mask through EnumMaskField.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class RemoteNotificationTest : NPDisabledFeatureDemo 
	{
		[SerializeField]
		[EnumMaskField (typeof (NotificationType))]
		private NotificationType	m_notificationType;
	}
}
