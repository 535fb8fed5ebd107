/*
 * Makes the cell factory create a Room object for every cell id it builds.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle
{
  sealed class RoomFactory : CellFactory
  {
    internal RoomFactory()
    {
    }

    protected override Cell newCell(CellId pCellId)
    {
      return new Room(pCellId);
    }
  }
}
