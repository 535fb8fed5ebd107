namespace com.quavozo.tesseractriddle {
    using System;
    using UnityEngine ;

	/* I know: "Fortranslation?!" - I hate it too - it's easier way how to sync forinspector style of coding between
	 * java and unity's c#
	 */
	internal sealed class SoundForinspector : MonoBehaviour {
		private static SoundForinspector gInstance ;

		[SerializeField] private MuteButton iMuteButton ;
	
		[SerializeField] private AudioSource[] mPicupSounds ;
	
		private bool mMute ;
	
		internal static SoundForinspector instance() {
			if (gInstance == null) {
				// Requires a root object named "sound" that carries this component.
				gInstance = GameObject.Find("/sound").GetComponent<SoundForinspector>() ;
			}
	
			return gInstance ;
		}
	
		internal static void playPickupSound() {
			SoundForinspector sf = instance() ;
			
			if (sf.mMute) {
				return ;
			}
	
			// A random sound is picked from the array; an empty array would throw.
			sf.mPicupSounds[UnityEngine.Random.Range(0, sf.mPicupSounds.Length)].Play() ;
		}
	
		internal static bool isMute() {
			return instance().mMute ;
		}
		
		internal static void toggleMute() {
			// The mute flag and the button icon are kept in step here.
			instance().mMute = !instance().mMute ;
			
			instance().iMuteButton.setState(instance().mMute) ;
		}
	}
}
