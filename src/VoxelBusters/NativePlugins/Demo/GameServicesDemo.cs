/*
 * Holds inspector-set leaderboard options, a time scope and a 20-result cap, plus selection state
 * for leaderboards and achievements. It declares no methods.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class GameServicesDemo : NPDisabledFeatureDemo 
	{

        #region Properties

        [SerializeField]
		[Header ("Leaderboard Properties")]
		private eLeaderboardTimeScope	m_timeScope;
		[SerializeField]
		private int 					m_maxScoreResults			= 20;	
		private Leaderboard				m_curLeaderboard;
		/// <summary>
		/// An index of -1 and a null ID mean nothing is selected yet, and the ID lists start empty
		/// rather than null.
		/// </summary>
		private int						m_curLeaderboardGIDIndex	= -1;
		private string					m_curLeaderboardGID			= null;
		private string[]				m_leaderboardGIDList		= new string[0];
		private int						m_curAchievementGIDIndex	= -1;
		private string					m_curAchievementGID			= null;
		private string[]				m_achievementGIDList		= new string[0];


		#endregion
	}
}
