/*
 * Holds fields for rendering a contact list: a 150 row height, a cap of 50 contacts, the contact
 * data, the pictures and a scroll view. It has no methods.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
    public class AddressBookDemo : NPDisabledFeatureDemo
    {
		#region Fields

		private float		m_eachRowHeight				= 150f;
		private float		m_eachColumnWidth;

		private AddressBookContact[]		m_contactsInfo;

		private int			m_maxContactsToRender		= 50;

		private Texture[]	m_contactPictures; 

		private GUIScrollView	m_contactsScrollView		= null;

		#endregion
    }
}
