/*
 * Singleton that owns every pickup object in the game. On first use it lazily creates one pickup
 * per room and per neighbor whose inbound gravity the game marks as holding a pickup. The pickups
 * are keyed by room and then by that gravity direction. Collecting a pickup nulls its entry.
 * destroyall destroys the objects and drops both maps, so the next access rebuilds them from the
 * current game.
 */
namespace com.quavozo.tesseractriddle {
    using System;
    using System.Collections.Generic;
    using UnityEngine;

	internal sealed class PickupManager {
		private static PickupManager gInstance ;

		/// <summary>
		/// Every room from CellFactory gets a map, which is empty when the room has no pickups; an
		/// entry becomes null once collected.
		/// </summary>
		private Dictionary<Room, Dictionary<Gravitydir, PickupStageobjIF>> mPickups ;
		/// <summary>
		/// Per-room cache of the non-null pickups, built on first request.
		/// </summary>
		private Dictionary<Room, List<PickupStageobjIF>> mPickupsByRoom ;

		internal static PickupManager instance() {
			if (gInstance == null) {
				gInstance = new PickupManager() ;
			}  

			return gInstance ;
		}

		internal void destroyall() {
			if (mPickups != null) {
				foreach (Room remove in CellFactory.instance().all().Values) {
					// Indexing each room is valid because pickups() adds a map for every room
					// CellFactory lists.
					foreach (var remove2 in mPickups[remove].Values) {
						if (remove2 != null && remove2.getGameObject() != null) {
							UnityEngine.Object.Destroy(remove2.getGameObject()) ;
						}
					}
				}
			}
			
			// Setting both maps to null makes the next call rebuild pickups for whatever game is
			// current then.
			mPickups = null ;
			mPickupsByRoom = null ;
		}
	
		internal List<PickupStageobjIF> pickupsByRoom(Room pRoom) {
			if (mPickupsByRoom == null) {
				mPickupsByRoom = new Dictionary<Room, List<PickupStageobjIF>>();
			}
	
			List<PickupStageobjIF> ret ;
			mPickupsByRoom.TryGetValue(pRoom, out ret) ;
			
			// The list is built once per room; a later doPickup nulls the map entry but leaves the
			// collected pickup in this list until destroyall.
			if (ret == null) {
				ret = new List<PickupStageobjIF>() ;
				
				foreach (var pickup in pickups()[pRoom].Values) {
					if (pickup != null) { 
						ret.Add(pickup) ;
					}
				}
				
				mPickupsByRoom.Add(pRoom, ret) ;
			}
			
			return ret ;
		}
	
		private Dictionary<Room, Dictionary<Gravitydir, PickupStageobjIF>> pickups() {
			// lazyload
			if (mPickups == null) {
		
				mPickups = new Dictionary<Room, Dictionary<Gravitydir, PickupStageobjIF>>() ;
			
				foreach (Room room in CellFactory.instance().all().Values) {
					Dictionary<Gravitydir, PickupStageobjIF> pickupsInThisRoom = new Dictionary<Gravitydir, PickupStageobjIF> () ;
					mPickups.Add(room, pickupsInThisRoom) ;
			
					foreach (Room neighboorg in room.neigbors()) {
						// A pickup belongs to the wall of room facing this neighbor and is keyed
						// by the neighbor's inbound gravity.
						if (Stage.game().hasPickup(room, neighboorg.inboundGravity()))  {
							// The object is created at the origin; the instantiated call below
							// positions and parents it.
							PickupStageobjIF pickup = UnityEngine.Object.Instantiate(Forinspector.pickup(), Vector3.zero, Quaternion.identity) ;
							Vector4 flattener = neighboorg.volume().asVector4() ;
							
							if (pickup is PickupNonDeformingStageobj) {
								// The position lies 0.9 of the way toward the neighbor: room at
								// (0,0,0,0) and neighbor (1,0,0,0) give (0.9,0,0,0).
								Transform4D t4d = new Transform4D(room.volume().asVector4() + flattener * 0.9f, neighboorg.inboundGravity()) ;
								(pickup as PickupNonDeformingStageobj).instantiated(t4d, Forinspector.hypercubeStageobj().transform) ;
							}
							else {
								(pickup as PickupStageobj).instantiated(room, Forinspector.hypercubeStageobj().transform, flattener) ;
							}

							pickupsInThisRoom.Add(neighboorg.inboundGravity(), pickup) ;
						}
					}
				}
			}
			
			return mPickups ;
		}
		
		internal bool doPickup(Room pRoom, Gravitydir orient, bool willWin) {
			// orient must be a key for this room, because the dictionary indexer throws
			// KeyNotFoundException for a missing key.
			var unpickupedPickup = pickups()[pRoom][orient] ;
			
			if (unpickupedPickup != null && unpickupedPickup.getGameObject() != null) {
				unpickupedPickup.doPickup(willWin) ;
				// The entry becomes null once collected, so a second call for the same slot
				// returns false.
				pickups()[pRoom][orient] = null ;

				return true ;
			}
			
			return false ;
		}
	
		internal void setAlpha(Room pRoom, float pPickupAlpha) {
			foreach (var pickup in pickups()[pRoom].Values) {
				if (pickup != null) {
					pickup.setAlpha(pPickupAlpha) ;
				}
			}
		}

		internal void update(Room pRoom, Matrix4x4 pRotation) {
			foreach (var pickup in pickups()[pRoom].Values) {
				// Entries whose game object is already destroyed are skipped.
				if (pickup != null && pickup.getGameObject() != null) {
					pickup.update(pRotation) ;
				}
			}
		}
	
		internal bool isPickedup(Room pRoom, Gravitydir orient) {
			var unpickupedPickup = pickups()[pRoom][orient] ;
			// After doPickup the entry is null: the pickup has been collected.
			return unpickupedPickup == null || unpickupedPickup.isPickedup();
		}
	}
}
