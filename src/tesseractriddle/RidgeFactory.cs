/*
 * Builds and caches the 24 walls of the room graph, one for each pair of the eight cells except
 * the four opposite pairs (WN/WP, XN/XP, YN/YP, ZN/ZP). A lazily created single instance
 * constructs every wall up front and looks the rooms up through CellFactory, so the cells must
 * already exist as Room objects. Walls are then reached in three ways: by RidgeId through a
 * dictionary, by room through a scan for the six walls that touch it, or by a room-and-gravity
 * pair.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.quavozo.tesseractriddle
{
  class RidgeFactory
  {
    private static RidgeFactory gInstance = null;
    private Dictionary<RidgeId, Wall> mAll;
    private Wall[] mAllArray;
    private readonly Wall WN_XN;
    private readonly Wall WN_XP;
    private readonly Wall WN_YN;
    private readonly Wall WN_YP;
    private readonly Wall WN_ZN;
    private readonly Wall WN_ZP;
    private readonly Wall WP_XN;
    private readonly Wall WP_XP;
    private readonly Wall WP_YN;
    private readonly Wall WP_YP;
    private readonly Wall WP_ZN;
    private readonly Wall WP_ZP;
    private readonly Wall XN_YN;
    private readonly Wall XN_YP;
    private readonly Wall XN_ZN;
    private readonly Wall XN_ZP;
    private readonly Wall XP_YN;
    private readonly Wall XP_YP;
    private readonly Wall XP_ZN;
    private readonly Wall XP_ZP;
    private readonly Wall YN_ZN;
    private readonly Wall YN_ZP;
    private readonly Wall YP_ZN;
    private readonly Wall YP_ZP;

    /// <summary>
    /// Created on the first call, which builds all 24 walls and so needs CellFactory's rooms to
    /// exist.
    /// </summary>
    internal static RidgeFactory instance()
    {
      if (gInstance == null)
      {
        gInstance = new RidgeFactory();
      }
      return gInstance;
    }

    /// <summary>
    /// The cast to Room throws if CellFactory returns another Cell subtype; because it is virtual
    /// and called from the constructor, an override runs before any subclass constructor body.
    /// </summary>
    protected virtual Wall newWall(CellId pOne, CellId pTwo)
    {
      return new Wall((Room)CellFactory.instance().find(pOne), (Room)CellFactory.instance().find(pTwo));
    }


    protected RidgeFactory()
    {

      WN_XN = newWall(CellId.WN, CellId.XN);
      WN_XP = newWall(CellId.WN, CellId.XP);
      WN_YN = newWall(CellId.WN, CellId.YN);
      WN_YP = newWall(CellId.WN, CellId.YP);
      WN_ZN = newWall(CellId.WN, CellId.ZN);
      WN_ZP = newWall(CellId.WN, CellId.ZP);
      WP_XN = newWall(CellId.WP, CellId.XN);
      WP_XP = newWall(CellId.WP, CellId.XP);
      WP_YN = newWall(CellId.WP, CellId.YN);
      WP_YP = newWall(CellId.WP, CellId.YP);
      WP_ZN = newWall(CellId.WP, CellId.ZN);
      WP_ZP = newWall(CellId.WP, CellId.ZP);
      XN_YN = newWall(CellId.XN, CellId.YN);
      XN_YP = newWall(CellId.XN, CellId.YP);
      XN_ZN = newWall(CellId.XN, CellId.ZN);
      XN_ZP = newWall(CellId.XN, CellId.ZP);
      XP_YN = newWall(CellId.XP, CellId.YN);
      XP_YP = newWall(CellId.XP, CellId.YP);
      XP_ZN = newWall(CellId.XP, CellId.ZN);
      XP_ZP = newWall(CellId.XP, CellId.ZP);
      YN_ZN = newWall(CellId.YN, CellId.ZN);
      YN_ZP = newWall(CellId.YN, CellId.ZP);
      YP_ZN = newWall(CellId.YP, CellId.ZN);
      YP_ZP = newWall(CellId.YP, CellId.ZP);
    }

    /// <summary>
    /// Built on the first call; Add throws on a repeated key, so each RidgeId may appear only once.
    /// The array copy follows the dictionary's enumeration order.
    /// </summary>
    internal Dictionary<RidgeId, Wall> all()
    {
      if (mAll == null)
      {
        mAll = new Dictionary<RidgeId, Wall>();
        mAll.Add(RidgeId.WN_XN, WN_XN);
        mAll.Add(RidgeId.WN_XP, WN_XP);
        mAll.Add(RidgeId.WN_YN, WN_YN);
        mAll.Add(RidgeId.WN_YP, WN_YP);
        mAll.Add(RidgeId.WN_ZN, WN_ZN);
        mAll.Add(RidgeId.WN_ZP, WN_ZP);
        mAll.Add(RidgeId.WP_XN, WP_XN);
        mAll.Add(RidgeId.WP_XP, WP_XP);
        mAll.Add(RidgeId.WP_YN, WP_YN);
        mAll.Add(RidgeId.WP_YP, WP_YP);
        mAll.Add(RidgeId.WP_ZN, WP_ZN);
        mAll.Add(RidgeId.WP_ZP, WP_ZP);
        mAll.Add(RidgeId.XN_YN, XN_YN);
        mAll.Add(RidgeId.XN_YP, XN_YP);
        mAll.Add(RidgeId.XN_ZN, XN_ZN);
        mAll.Add(RidgeId.XN_ZP, XN_ZP);
        mAll.Add(RidgeId.XP_YN, XP_YN);
        mAll.Add(RidgeId.XP_YP, XP_YP);
        mAll.Add(RidgeId.XP_ZN, XP_ZN);
        mAll.Add(RidgeId.XP_ZP, XP_ZP);
        mAll.Add(RidgeId.YN_ZN, YN_ZN);
        mAll.Add(RidgeId.YN_ZP, YN_ZP);
        mAll.Add(RidgeId.YP_ZN, YP_ZN);
        mAll.Add(RidgeId.YP_ZP, YP_ZP);

        mAllArray = new Wall[mAll.Count];
        int i = 0;
        foreach (Wall value in mAll.Values)
        {
          mAllArray[i++] = value;
        }
      }
      return mAll;
    }

    /// <summary>
    /// Calls all() only for its side effect of filling mAllArray.
    /// </summary>
    private Wall[] allArray()
    {
      if (mAllArray == null)
      {
        all();
      }
      return mAllArray;
    }

    internal Wall find(RidgeId pId)
    {
      return all()[pId];
    }

    /// <summary>
    /// Scans all walls and keeps those touching the room. Each room is in six of the 24 pairs, so
    /// six slots fit exactly; a seventh match would throw IndexOutOfRangeException and fewer would
    /// leave null entries.
    /// </summary>
    internal Wall[] forRoom(Room pRoom)
    {
      Wall[] room = new Wall[6];
      int i = 0;
      foreach (Wall wall in allArray())
      {
        if (wall.hasRoom(pRoom))
        {
          room[i++] = wall;
        }
      }
      WellenorAssertException.Assert(room.Length == 6);
      return room;
    }

    /// <summary>
    /// Returns the first wall whose isDefinedBy accepts the pair, or null when none does.
    /// </summary>
    internal Wall find(CellId pRoom, CellId pGravity)
    {
      foreach (Wall wall in allArray())
      {
        if (wall.isDefinedBy(pRoom, pGravity))
        {
          return wall;
        }
      }

      return null;
    }

  }
}
