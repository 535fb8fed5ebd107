/*
 * Clickable collider of a door. It returns the Door of the DoorStageobj on its parent.
 */
using UnityEngine;

namespace  com.quavozo.tesseractriddle{
internal sealed class DoorClickableStageobj : ClickableStageobj {

	internal com.quavozo.tesseractriddle.Door door(){
		return  transform.parent.GetComponent<DoorStageobj>().door();
	}
}
}
