/*
 * A cell of the puzzle with a gravity direction taken from its cell id and lazily built lookups of
 * its six walls and their doors. Walls and doors come from RidgeFactory.forRoom, are mapped to
 * their stage objects and are cached on first use. wallByGravity keys each wall by the inbound
 * gravity of the room on its far side, and doorsByGravity builds and caches one list per gravity.
 * Pickup state and drawing are handed to the PickupManager singleton, keyed by this room.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.quavozo.tesseractriddle
{
  sealed class Room : Cell
  {

    /// <summary>
    /// Fixed at construction from the cell id; other rooms use it as the key for the wall they
    /// share with this room.
    /// </summary>
    private Gravitydir mInboundGravity;

    private WallStageobj[] mWalls = null;
    private List<DoorStageobj> mDoors = null;
    private Dictionary<Gravitydir, WallStageobj> mWallByGravity = null;
    private Dictionary<Gravitydir, List<DoorStageobj>> mDoorsByGravity = null;


    internal Room(CellId pCellId) : base(pCellId)
    {
      mInboundGravity = Gravitydir.findGravity(pCellId);
    }

    internal int oid()
    {
      return (int)id();
    }

    internal bool doPickup(Gravitydir orient, bool willWin)
    {
      return PickupManager.instance().doPickup(this, orient, willWin);
    }

    internal bool isPickedup(Gravitydir orient)
    {
      return PickupManager.instance().isPickedup(this, orient);
    }

    internal void update(Matrix4x4 pRotation)
    {
      PickupManager.instance().update(this, pRotation);
    }

    internal Gravitydir inboundGravity()
    {
      return mInboundGravity;
    }

    /// <summary>
    /// Applies one alpha to every wall, one to every door and a third to the pickups through
    /// PickupManager; the first call also builds the wall and door caches.
    /// </summary>
    internal void setAlpha(float pWallAlpha, float pDoorAlpha, float pPickupAlpha)
    {
      foreach (WallStageobj wall in walls())
      {
        wall.setAlpha(pWallAlpha);
      }
      foreach (DoorStageobj door in doors())
      {
        door.setAlpha(pDoorAlpha);
      }
      PickupManager.instance().setAlpha(this, pPickupAlpha);

    }

    /// <summary>
    /// Built once, with each wall keyed by the far room's inbound gravity; Add throws if two
    /// neighbours share a gravity, and asking for a gravity with no wall throws
    /// KeyNotFoundException.
    /// </summary>
    internal WallStageobj wallByGravity(Gravitydir pGravity)
    {
      if (mWallByGravity == null)
      {
        mWallByGravity = new Dictionary<Gravitydir, WallStageobj>();
        foreach (WallStageobj wall in walls())
        {
          Room otherRoom = wall.wall().otherRoom(this);
          mWallByGravity.Add(otherRoom.inboundGravity(), wall);
        }
      }
      return mWallByGravity[pGravity];
    }

    /// <summary>
    /// Each gravity's list is built on first request from this room's doors whose gravitydir
    /// matches, plus every door of the wall facing that gravity; later calls return the same cached
    /// list object.
    /// </summary>
    internal List<DoorStageobj> doorsByGravity(Gravitydir pGravity)
    {
      if (mDoorsByGravity == null)
      {
        mDoorsByGravity = new Dictionary<Gravitydir, List<DoorStageobj>>();
      }

      List<DoorStageobj> list;
      mDoorsByGravity.TryGetValue(pGravity, out list);
      if (list == null)
      {
        list = new List<DoorStageobj>();
        mDoorsByGravity.Add(pGravity, list);

        foreach (DoorStageobj door in doors())
        {
          if (door.door().gravitydir() == pGravity)
          {
            list.Add(door);
          }
        }

        Wall wall = wallByGravity(pGravity).wall();
        List<Door> pickupdoors = Door.forWall(wall);
        foreach (Door door in pickupdoors)
        {
          list.Add(DoorStageobj.find(door));
        }
      }

      return list;
    }

    /// <summary>
    /// One entry per neighbour; the foreach casts each Cell to Room, so a neighbour that is not a
    /// Room throws InvalidCastException.
    /// </summary>
    internal List<Gravitydir> pickupPostions()
    {
      List<Gravitydir> list = new List<Gravitydir>();
      Cell[] neighbors = neigbors();
      foreach (Room neigbor in neighbors)
      {
        list.Add(neigbor.inboundGravity());
      }
      return list;
    }

    /// <summary>
    /// Six slots match forRoom's fixed length.
    /// </summary>
    private WallStageobj[] walls()
    {
      if (mWalls == null)
      {
        mWalls = new WallStageobj[6];
        Wall[] walls = RidgeFactory.instance().forRoom(this);
        int i = 0;
        foreach (Wall ridg in walls)
        {
          mWalls[i++] = WallStageobj.find(ridg);
        }
      }
      return mWalls;
    }

    private List<DoorStageobj> doors()
    {
      if (mDoors == null)
      {
        mDoors = new List<DoorStageobj>();
        foreach (Wall ridge in RidgeFactory.instance().forRoom(this))
        {
          foreach (Door door in Door.forWall(ridge))
          {
            mDoors.Add(DoorStageobj.find(door));
          }
        }
      }
      return mDoors;
    }

  }
}
