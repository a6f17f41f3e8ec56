/*
 * Holds an inspector-set NotificationType, edited as a flag mask through EnumMaskField, and a list
 * for scheduled notification IDs that starts empty.
 */
using UnityEngine;
using System.Collections;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class NotificationDemo : NPDisabledFeatureDemo 
	{

		[SerializeField]
		[EnumMaskField (typeof (NotificationType))]
		private NotificationType		m_notificationType;

		private System.Collections.ArrayList m_scheduledNotificationIDList		= new System.Collections.ArrayList();

	}
}
