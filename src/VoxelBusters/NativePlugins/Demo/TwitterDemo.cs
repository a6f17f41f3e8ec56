/*
 * Holds inspector-editable share content: a default message, a default link and an optional image.
 * It has no methods.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

namespace VoxelBusters.NativePlugins.Demo
{
	public class TwitterDemo : NPDisabledFeatureDemo 
	{
		[SerializeField]
		private string 		m_shareMessage	= "this is what I wanted to share";
		[SerializeField]
		private string 		m_shareURL 		= "http://www.voxelbusters.com";
		[SerializeField]
		private Texture2D 	m_shareImage;
	}
}
