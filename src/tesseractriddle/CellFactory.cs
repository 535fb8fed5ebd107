/*
 * Builds the eight cells of a tesseract once, in one shared instance, and answers topology
 * questions about them from lazily built tables keyed by id or by cell object: which cells border
 * a cell, which is its opposite, which ridge two cells share, and which ridges a cell has. Cell
 * calls back into this instance for its neighbor and opposite lookups, and the tables reuse the
 * eight cells made in the constructor, so dictionary keys match by reference.
 */
using System.Collections.Generic;

namespace com.quavozo.tesseractriddle
{
    internal abstract class CellFactory
    {
        protected static CellFactory gInstance;
        /// <summary>
        /// The constructor calls the virtual newCell, so a subclass override runs before that
        /// subclass's own constructor body and must not depend on fields it sets. Each id gets
        /// exactly one cell object here, and every table below reuses these references.
        /// </summary>
        protected CellFactory()
        {
            mXN = newCell(CellId.XN);
            mXP = newCell(CellId.XP);
            mYN = newCell(CellId.YN);
            mYP = newCell(CellId.YP);
            mZN = newCell(CellId.ZN);
            mZP = newCell(CellId.ZP);
            mWN = newCell(CellId.WN);
            mWP = newCell(CellId.WP);
        }
        /// <summary>
        /// Creates the singleton on first call as a RoomFactory; gInstance is assigned only after
        /// that constructor returns, so nothing reached from the constructor may call instance() or
        /// it would build another factory.
        /// </summary>
        internal static CellFactory instance()
        {
            if(gInstance == null)
            {
                gInstance = new RoomFactory();
            }
            return gInstance;
        }
        /// <summary>
        /// Hook for subclasses to supply their own Cell subtype; Player casts the cell found for WN
        /// to Room, which relies on the instance producing Room objects.
        /// </summary>
        protected virtual Cell newCell(CellId pCellId)
        {
            return new Cell(pCellId);
        }

        private readonly Cell mXN;
        private readonly Cell mXP;
        private readonly Cell mYN;
        private readonly Cell mYP;
        private readonly Cell mZN;
        private readonly Cell mZP;
        private readonly Cell mWN;
        private readonly Cell mWP;
        private Dictionary<Cell, Dictionary<Cell, RidgeId>> mCellRidgeMap;
        private Dictionary<Cell, List<RidgeId>> mCellsRidges;
        private Dictionary<CellId, Cell> mAll;
        private Dictionary<CellId, Cell[]> mNeigbors;
        private Dictionary<CellId, Cell> mOpposites;

        /// <summary>
        /// Only the pair order stored in cellRidgeMap resolves: toRidgeId(WN cell, XN cell) gives
        /// WN_XN, while the reverse order, or a cell paired with itself or its opposite, has no
        /// entry and the dictionary indexer throws KeyNotFoundException.
        /// </summary>
        internal RidgeId toRidgeId(Cell pOne, Cell pTwo)
        {
            return cellRidgeMap()[pOne][pTwo];
        }

        /// <summary>
        /// Returns the cached list itself, so changes a caller makes to it persist in later calls.
        /// </summary>
        internal List<RidgeId> ridgeIds(Cell pCell)
        {
            return cellsRidges()[pCell];
        }

        /// <summary>
        /// Each cell borders every cell except itself and its opposite, giving six neighbors; for
        /// example XN borders WN, WP, YN, YP, ZN and ZP but not XP. The same array instance is
        /// returned on every call for an id.
        /// </summary>
        internal Cell[] neigbors(CellId pId)
        {
            if(mNeigbors == null)
            {
                mNeigbors = new Dictionary<CellId, Cell[]>();
                mNeigbors.Add(CellId.WN, new Cell[]{mXN,mXP,mYN,mYP,mZN,mZP});
                mNeigbors.Add(CellId.WP, new Cell[]{mXN,mXP,mYN,mYP,mZN,mZP});
                mNeigbors.Add(CellId.XN, new Cell[]{mWN,mWP,mYN,mYP,mZN,mZP});
                mNeigbors.Add(CellId.XP, new Cell[]{mWN,mWP,mYN,mYP,mZN,mZP});
                mNeigbors.Add(CellId.YN, new Cell[]{mWN,mWP,mXN,mXP,mZN,mZP});
                mNeigbors.Add(CellId.YP, new Cell[]{mWN,mWP,mXN,mXP,mZN,mZP});
                mNeigbors.Add(CellId.ZN, new Cell[]{mWN,mWP,mXN,mXP,mYN,mYP});
                mNeigbors.Add(CellId.ZP, new Cell[]{mWN,mWP,mXN,mXP,mYN,mYP});
            }
            return mNeigbors[pId];
        }
        /// <summary>
        /// Pairs the negative and positive cell on each of the four axes, so looking up the
        /// opposite of an opposite returns the starting cell.
        /// </summary>
        internal Cell opposite(CellId pId)
        {
            if(mOpposites == null)
            {
                mOpposites = new Dictionary<CellId, Cell>();
                mOpposites.Add(CellId.WN, mWP);
                mOpposites.Add(CellId.WP, mWN);
                mOpposites.Add(CellId.XN, mXP);
                mOpposites.Add(CellId.XP, mXN);
                mOpposites.Add(CellId.YN, mYP);
                mOpposites.Add(CellId.YP, mYN);
                mOpposites.Add(CellId.ZN, mZP);
                mOpposites.Add(CellId.ZP, mZN);
            }
            return mOpposites[pId];
        }

        /// <summary>
        /// Cached map of the eight cells; an id outside them, such as INVALID, is absent, so find
        /// throws KeyNotFoundException for it.
        /// </summary>
        internal Dictionary<CellId, Cell> all()
        {
            if(mAll == null)
            {
                mAll = new Dictionary<CellId, Cell>();
                mAll.Add(CellId.XN, mXN);
                mAll.Add(CellId.XP, mXP);
                mAll.Add(CellId.YN, mYN);
                mAll.Add(CellId.YP, mYP);
                mAll.Add(CellId.ZN, mZN);
                mAll.Add(CellId.ZP, mZP);
                mAll.Add(CellId.WN, mWN);
                mAll.Add(CellId.WP, mWP);

            }
            return mAll;
        }

        internal Cell find(CellId pId)
        {
            return all()[pId];
        }

        /// <summary>
        /// Each of the eight lists holds six ridge ids, one per neighbor, giving 24 distinct ridges
        /// in all, each listed under both of its cells.
        /// </summary>
        private Dictionary<Cell, List<RidgeId>> cellsRidges()
        {
            if(mCellsRidges == null)
            {
                mCellsRidges = new Dictionary<Cell, List<RidgeId>>();
                List<RidgeId> ids;
                ids = new List<RidgeId>();
                mCellsRidges.Add(mWN, ids);
                ids.Add(RidgeId.WN_XN);
                ids.Add(RidgeId.WN_XP);
                ids.Add(RidgeId.WN_YN);
                ids.Add(RidgeId.WN_YP);
                ids.Add(RidgeId.WN_ZN);
                ids.Add(RidgeId.WN_ZP);
                
                ids = new List<RidgeId>();
                mCellsRidges.Add(mWP, ids);
                ids.Add(RidgeId.WP_XN);
                ids.Add(RidgeId.WP_XP);
                ids.Add(RidgeId.WP_YN);
                ids.Add(RidgeId.WP_YP);
                ids.Add(RidgeId.WP_ZN);
                ids.Add(RidgeId.WP_ZP);
                
                ids = new List<RidgeId>();
                mCellsRidges.Add(mXN, ids);
                ids.Add(RidgeId.XN_YN);
                ids.Add(RidgeId.XN_YP);
                ids.Add(RidgeId.XN_ZN);
                ids.Add(RidgeId.XN_ZP);
                ids.Add(RidgeId.WN_XN);
                ids.Add(RidgeId.WP_XN);
                
                   ids = new List<RidgeId>();
                mCellsRidges.Add(mXP, ids);
                ids.Add(RidgeId.XP_YN);
                ids.Add(RidgeId.XP_YP);
                ids.Add(RidgeId.XP_ZN);
                ids.Add(RidgeId.XP_ZP);
                ids.Add(RidgeId.WN_XP);
                ids.Add(RidgeId.WP_XP);
                
                   ids = new List<RidgeId>();
                mCellsRidges.Add(mYN, ids);
                ids.Add(RidgeId.YN_ZN);
                ids.Add(RidgeId.YN_ZP);
                ids.Add(RidgeId.WN_YN);
                ids.Add(RidgeId.WP_YN);
                ids.Add(RidgeId.XN_YN);
                ids.Add(RidgeId.XP_YN);
                
                   ids = new List<RidgeId>();
                mCellsRidges.Add(mYP, ids);
                ids.Add(RidgeId.YP_ZN);
                ids.Add(RidgeId.YP_ZP);
                ids.Add(RidgeId.WN_YP);
                ids.Add(RidgeId.WP_YP);
                ids.Add(RidgeId.XN_YP);
                ids.Add(RidgeId.XP_YP);
                
                   ids = new List<RidgeId>();
                mCellsRidges.Add(mZN, ids);
                ids.Add(RidgeId.WN_ZN);
                ids.Add(RidgeId.WP_ZN);
                ids.Add(RidgeId.XN_ZN);
                ids.Add(RidgeId.XP_ZN);
                ids.Add(RidgeId.YP_ZN);
                ids.Add(RidgeId.YN_ZN);
                
                   ids = new List<RidgeId>();
                mCellsRidges.Add(mZP, ids);
                ids.Add(RidgeId.WN_ZP);
                ids.Add(RidgeId.WP_ZP);
                ids.Add(RidgeId.XN_ZP);
                ids.Add(RidgeId.XP_ZP);
                ids.Add(RidgeId.YN_ZP);
                ids.Add(RidgeId.YP_ZP);
            }
            return mCellsRidges;
        }
        
         /// <summary>
         /// Built in one direction only: W cells map to all X, Y and Z cells, X cells to Y and Z
         /// cells, Y cells to Z cells, and Z cells have no outer entry, giving 6+6+4+4+2+2 = 24
         /// entries.
         /// </summary>
         private Dictionary<Cell, Dictionary<Cell, RidgeId>> cellRidgeMap()
         {
            if(mCellRidgeMap == null)
            {
                mCellRidgeMap = new Dictionary<Cell, Dictionary<Cell, RidgeId>>();

                Dictionary<Cell, RidgeId> ridgemap;

                ridgemap = new Dictionary<Cell, RidgeId>();
                mCellRidgeMap.Add(mWN, ridgemap);
                ridgemap.Add(mXN, RidgeId.WN_XN);
                ridgemap.Add(mXP, RidgeId.WN_XP);
                ridgemap.Add(mYN, RidgeId.WN_YN);
                ridgemap.Add(mYP, RidgeId.WN_YP);
                ridgemap.Add(mZN, RidgeId.WN_ZN);
                ridgemap.Add(mZP, RidgeId.WN_ZP);

                ridgemap = new Dictionary<Cell, RidgeId>();
                mCellRidgeMap.Add(mWP, ridgemap);
                ridgemap.Add(mXN, RidgeId.WP_XN);
                ridgemap.Add(mXP, RidgeId.WP_XP);
                ridgemap.Add(mYN, RidgeId.WP_YN);
                ridgemap.Add(mYP, RidgeId.WP_YP);
                ridgemap.Add(mZN, RidgeId.WP_ZN);
                ridgemap.Add(mZP, RidgeId.WP_ZP);

                ridgemap = new Dictionary<Cell, RidgeId>();
                mCellRidgeMap.Add(mXN, ridgemap);
                ridgemap.Add(mYN, RidgeId.XN_YN);
                ridgemap.Add(mYP, RidgeId.XN_YP);
                ridgemap.Add(mZN, RidgeId.XN_ZN);
                ridgemap.Add(mZP, RidgeId.XN_ZP);

                ridgemap = new Dictionary<Cell, RidgeId>();
                mCellRidgeMap.Add(mXP, ridgemap);
                ridgemap.Add(mYN, RidgeId.XP_YN);
                ridgemap.Add(mYP, RidgeId.XP_YP);
                ridgemap.Add(mZN, RidgeId.XP_ZN);
                ridgemap.Add(mZP, RidgeId.XP_ZP);

                ridgemap = new Dictionary<Cell, RidgeId>();
                mCellRidgeMap.Add(mYN, ridgemap);
                ridgemap.Add(mZN, RidgeId.YN_ZN);
                ridgemap.Add(mZP, RidgeId.YN_ZP);

                ridgemap = new Dictionary<Cell, RidgeId>();
                mCellRidgeMap.Add(mYP, ridgemap);
                ridgemap.Add(mZN, RidgeId.YP_ZN);
                ridgemap.Add(mZP, RidgeId.YP_ZP);               
            }
            return mCellRidgeMap;
         }
    }
}
