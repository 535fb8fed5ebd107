/*
 * Wraps one cell id with its volume and lazily fetches its neighbor and opposite cells from the
 * shared factory singleton, caching each answer on first use.
 */
namespace com.quavozo.tesseractriddle
{
    internal class Cell
    {
        protected const int MAX_CELL_ID = 10;
        protected CellId mId;
        private VolumeDefinition mVolume;
        private Cell[] mNeigbors;
        private Cell mOposite;

        /// <summary>
        /// Neighbors and opposite are fetched lazily rather than here because the factory builds
        /// cells inside its own constructor, before instance() has stored it, so a lookup here
        /// would start another factory.
        /// </summary>
        internal Cell(CellId pId)
        {
            mId = pId;
            mVolume = VolumeDefinition.volumeForCellId(mId);
        }

        internal CellId id()
        {
        	return mId;
        }

        internal VolumeDefinition volume()
        {
            return mVolume;
        }

        internal Cell[] neigbors()
        {
            if(mNeigbors == null)
            {
                mNeigbors = CellFactory.instance().neigbors(mId);
            }
            return mNeigbors;
        }

        internal Cell opposite()
        {
            if(mOposite == null)
            {
                mOposite = CellFactory.instance().opposite(mId);
            }
            return mOposite;
        }
    }

    
}
