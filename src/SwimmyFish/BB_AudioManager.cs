/*
 * Plays sound effects by list index through one shared instance that survives scene loads, so
 * callers need only the static PlaySFX.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SwimmyFish
{
	public class BB_AudioManager : MonoBehaviour 
	{
		public List<AudioClip> m_sfxList;

		public const int SFX_HM_SCRAPE = 0;
		public const int SFX_DING = 2;
		public const int SFX_WS_CLICK = 3;

		static BB_AudioManager m_instance;

		// Use this for initialization
		void Awake () 
		{
			// A second copy from a later scene destroys itself, keeping the first copy and its
			// clip list.
			if(m_instance)
			{
				Destroy(this.gameObject);
			}
			else
			{
				m_instance = this;
				DontDestroyOnLoad(this.gameObject);
				Debug.Log("AudioManager Awake");
			}
		}
		
		public static void PlaySFX(int index)
		{
			if(m_instance.m_sfxList.Count > index)
			{
				AudioSource.PlayClipAtPoint(m_instance.m_sfxList[index], Vector3.zero);
			}
		}
	}
}
