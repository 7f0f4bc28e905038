using System;
using System.Media;

namespace SecureDataOrganizerApp
{
	/// <summary>
	/// Plays the program's feedback sounds, unless the user has not enabled sound feedback or
	/// sounds are muted for the moment. Every sound is the same silent placeholder.
	/// </summary>
	static class SoundManager
	{
		public enum SDM_SOUNDS
		{
			ls__UNDEFINED,
			ls__ACCEPT_MASTER_PASSWORD,
			ls__ALERT,
			ls__ALREADYOPEN,
			ls__CHANGELISTVIEWVIEW,
			ls__CHANGESORT,
			ls__CLOSERECORDPANEL,
			ls__DELETE1,
			ls__INCORRECTPASSWORD,
			ls__LISTVIEW_CHANGE_GROUPING,
			ls__LOGOUT,
			ls__MASTER_PASSWORD_REQUEST_HIDE,
			ls__MASTER_PASSWORD_REQUEST_SHOW,
			ls__MENUPOPUP,
			ls__MINIMIZETOSYSTEMTRAY,
			ls__OPENRECORDPANEL,
			ls__RECORD_RENAMED,
			ls__SIDEVIEWPOPUP,
			ls__TOOLBARBUTTONCLICK,
			ls__TRANSITION_SIDE_VIEW,
			ls__WELCOME
		}

		private const string PLACEHOLDER_SOUND_RESOURCE_NAME = "SecureDataOrganizerApp.Resources.silence.wav";

		/// <summary>
		/// On when the active user has not enabled sound feedback, and while no user is logged in.
		/// </summary>
		private static bool m_isMasterMuteOn = true;

		private static bool m_isTemporaryMuteOn = false;

		/// <summary>
		/// Silences sounds for a short stretch, such as start-up.
		/// </summary>
		public static bool TemporaryMute
		{
			get { return m_isTemporaryMuteOn; }
			set { m_isTemporaryMuteOn = value; }
		}

		public static void SetMasterMuteOn ( )
		{
			m_isMasterMuteOn = true;
		}	//end of SetMasterMuteOn

		public static void UpdateMasterMuteFromRegistry ( )
		{
			m_isMasterMuteOn = !RegistryManager.readRegistryKeyBoolForActiveUser ( RegistryManager.KEY__ENABLE_FEEDBACK_WITH_SOUND, RegistryManager.DEFAULT__ENABLE_FEEDBACK_WITH_SOUND );
		}	//end of UpdateMasterMuteFromRegistry

		public static void PlaySound ( SDM_SOUNDS sound )
		{
			PlaySound ( sound, true );
		}	//end of PlaySound

		/// <summary>
		/// With doHonorTemporaryMute false the sound plays through a temporary mute, though never
		/// through the master mute.
		/// </summary>
		public static void PlaySound ( SDM_SOUNDS sound, bool doHonorTemporaryMute )
		{
			if ( m_isMasterMuteOn || ( doHonorTemporaryMute && TemporaryMute ) )
			{
				return;
			}
			try
			{
				new SoundPlayer ( GeneralUtilities.getResourceAsStream ( PLACEHOLDER_SOUND_RESOURCE_NAME ) ).Play ( );
			}
			catch ( Exception exception )
			{
				// A machine without a sound device plays nothing.
				Console.Error.WriteLine ( "Sound " + sound + " not played: " + exception.Message );
			}
		}	//end of PlaySound

		public static void PlaySystemSound ( SystemSound systemSound )
		{
			if ( !m_isMasterMuteOn && !TemporaryMute )
			{
				systemSound.Play ( );
			}
		}	//end of PlaySystemSound
	}	//end of class SoundManager
}	//end of namespace SecureDataOrganizerApp
