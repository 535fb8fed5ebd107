/*
 * Component holding an inspector-set fade delay, 0 by default.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle {
internal class Fadable : MonoBehaviour {
	[SerializeField]
	float iDelay = 0;
	
	public float delay(){
		return iDelay;
	}

}
}
