/*
 * Maps each cell to the axis and side it lies on, as an axis index 0–3 for X, Y, Z and W, a sign
 * of −1 or 1, and the matching unit Vector4. The eight definitions are built on the first lookup
 * and shared afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.quavozo.tesseractriddle {
  sealed class VolumeDefinition {
    /// <summary>
    /// Static cache, filled on the first call.
    /// </summary>
    private static Dictionary<CellId, VolumeDefinition> gAll = null;

    private int mV4Idx;
    private int mValAtV4Idx;

    private Vector4 mVectorDir;

    /// <summary>
    /// YN gives index 1, value −1 and direction (0, −1, 0, 0). INVALID has no entry, so the
    /// dictionary indexer throws for it.
    /// </summary>
    internal static VolumeDefinition volumeForCellId(CellId pCellId) {
      if (gAll == null) {
        gAll = new Dictionary<CellId, VolumeDefinition>();
        gAll.Add(CellId.WN, new VolumeDefinition(3, -1));
        gAll.Add(CellId.WP, new VolumeDefinition(3, 1));
        gAll.Add(CellId.XN, new VolumeDefinition(0, -1));
        gAll.Add(CellId.XP, new VolumeDefinition(0, 1));
        gAll.Add(CellId.YN, new VolumeDefinition(1, -1));
        gAll.Add(CellId.YP, new VolumeDefinition(1, 1));
        gAll.Add(CellId.ZN, new VolumeDefinition(2, -1));
        gAll.Add(CellId.ZP, new VolumeDefinition(2, 1));
      }
      return gAll[pCellId];
    }

    private VolumeDefinition(int pV4Idx, int pValAtV4Idx) {
      mV4Idx = pV4Idx;
      mValAtV4Idx = pValAtV4Idx;
      
      // Only indices 0–3 are valid; any other index reaches the assertion.
      switch (mV4Idx) {
        case 0: // X
          mVectorDir = new Vector4(mValAtV4Idx, 0, 0, 0);
        break;
        case 1: // Y
          mVectorDir = new Vector4(0, mValAtV4Idx, 0, 0);
        break;
        case 2: // Z
          mVectorDir = new Vector4(0, 0, mValAtV4Idx, 0);
        break;
        case 3: // W
          mVectorDir = new Vector4(0, 0, 0, mValAtV4Idx);
        break;
        default:
          WellenorAssertException.Assert(false);
        break;
      }
    }

    internal int v4Idx() {
      return mV4Idx;
    }
    
    internal int valAtV4Idx() {
      return mValAtV4Idx;
    }

    internal Vector4 asVector4() {
      return mVectorDir;
    }

  }

}
