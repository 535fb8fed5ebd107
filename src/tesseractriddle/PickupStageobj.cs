namespace com.quavozo.tesseractriddle {
    using System.Collections.Generic;
    using UnityEngine;

	// ok, it's a little silly, but a lot of code can be reused between 
	// DoorStageobj, WallStageobj and PickupStageobj, therefore I created this. Now, is this
	// nicer?
	// it's also easier to implmenet GameState.setAlpha this way :-)
	// so now I can indeed fade pickups (too)
	internal sealed class PickupStageobj : HexahedronStageobj, PickupStageobjIF {
		private float mPickedupTime ;

		public GameObject getGameObject() {
			return gameObject ;
		}

		internal void instantiated(Room room, Transform pParent, Vector4 flattener) {
			VolumeDefinition volume = room.volume() ;
			List<RidgeId> ridges = CellFactory.instance().ridgeIds(room) ; 
			instantiated(volume, ridges, flattener) ;

			transform.parent = pParent;
			
			update(Forinspector.hypercubeStageobj().rotation()) ;
		}

		public void doPickup(bool willWin) {
			// don't call it pickup, because PickupManager has this name
			var flyingpickup = Instantiate(Forinspector.pickupFlying(), new Vector3(0, -0.64f, 0), Quaternion.identity) ;
			flyingpickup.GetComponent<PickupFlying>().instantiated(willWin) ;
			Destroy(gameObject) ;

			mPickedupTime = Time.time ;
		}

		public void setAlpha(float pAlpha) {
			// Fades every facet together.
			foreach (FacetStageobj x in walls()) {
				x.setAlpha(pAlpha) ;
			}
		}
	
		public bool isPickedup() {
			return mPickedupTime != 0;
		}
	}
}
