/*
 * Keeps the best move count and best time reached for each points total, flags new records to the
 * high score display as pickups happen, and saves or loads both tables through a nested Filing
 * subclass. Each table has one slot per points value, where 0 means no record yet. The saved text
 * has the form version={1},bestmove={...},besttime={...}, and loading accepts only version 1.
 */
using com.quavozo.tesseractriddle;
using System.Collections.Generic;

namespace com.quavozo.tesseractriddle
{
	internal sealed class GameHistory
	{
        private const int MAX_POINTS = 50;
        private GameHistory.Filing mFiling;
        private int[] mBestMoves;
        private float[] mBestTimes;

        internal GameHistory()
        {
            mBestMoves = new int[MAX_POINTS];
            mBestTimes = new float[MAX_POINTS];
        }

        internal void newGame()
        {
            Forinspector.highScore().clear();
        }

        /// <summary>
        /// points indexes both tables directly, so it must be below MAX_POINTS. Reaching a points
        /// value for the first time announces a points record and stores moves and time silently;
        /// later visits announce only strictly better values, for example 12 moves after a stored
        /// 15.
        /// </summary>
        internal void doPickup(Game game)
        {
            int points = game.points();
            int moves = game.moves();
            Forinspector.highScore().clear();

            if (mBestMoves[points] == 0) 
            { 
                Forinspector.highScore().pointsRecord(); 
            }
            if (mBestMoves[points] == 0 || moves < mBestMoves[points])
            { 
                bool isfirst = (mBestMoves[points] == 0);
                mBestMoves[points] = moves;
                if (!isfirst)
                {
                    Forinspector.highScore().moveRecord(moves);
                }
            }
            float age = game.age();
            if (mBestTimes[points] == 0 || age < mBestTimes[points])
            { 
                bool isfirst = (mBestTimes[points] == 0);
                mBestTimes[points] = age;
                if (!isfirst)
                {
                    Forinspector.highScore().timeRecord(age);
                }
            }
        }



        /// <summary>
        /// The filer is created once and holds this object so it can read and write the private
        /// tables directly.
        /// </summary>
        private GameHistory.Filing filing()
        {
            if (mFiling == null)
            {
                mFiling = new GameHistory.Filing(this);
            }
            return mFiling;
        }
        internal void write()
        {
            filing().write();
        }
        /// <summary>
        /// Tables are cleared before reading so slots absent from the file stay 0, and cleared
        /// again when the file proves invalid so no partly read data remains.
        /// </summary>
        internal void read()
        {
            GameHistory.Filing f = filing();
            mBestMoves = new int[MAX_POINTS];
            mBestTimes = new float[MAX_POINTS];
            f.read();
            if (!f.valid())
            {
                mBestMoves = new int[MAX_POINTS];
                mBestTimes = new float[MAX_POINTS];
            }
        }

        private class Filing : com.quavozo.tesseractriddle.Filing
        {
            protected const string VERSION_TYPE = "version";
            private const string BEST_MOVE_TYPE = "bestmove";
            private const string BEST_TIME_TYPE = "besttime";
            private GameHistory mGame;
            private int mVersion;

            internal Filing(GameHistory pGame) 
            {
                mGame = pGame;
            }
            protected override string fileName() 
            {
                return "gamehistory.txt";
            }

            protected override string dataToWrite()
            {
                string data = "version={" + 1.ToString() + "}";
                data += ",";
                data += "bestmove={" + listToJson(new List<int>(mGame.mBestMoves)) + "}";
                data += ",";
                data += "besttime={" + listToJson(new List<float>(mGame.mBestTimes)) + "}";

                return data;
            }
            /// <summary>
            /// The root contents must begin with the version item: it is parsed first, and only
            /// version 1 lets the remaining items be processed, otherwise FilingException is
            /// raised. Each item is dispatched back into this method by the name before its equals
            /// sign.
            /// </summary>
            protected override void process(string pType, string pContents)
            {
                string tokenType;
                string tokenValue;
                if (pType == FILEROOT_TYPE)
                {
                    string innerContents = this.tillItemEnd(ref pContents);
                    bothSidesOfEquals(ref innerContents, out tokenType, out tokenValue);
                    process(tokenType, tokenValue);
                    if (mVersion == 1)
                    {
                        List<string> stringItems = this.toItems(ref pContents);
                        foreach (string stringItem in stringItems)
                        {
                            string stringItem2 = stringItem;
                            bothSidesOfEquals(ref stringItem2, out tokenType, out tokenValue);
                            process(tokenType, tokenValue);
                        }
                    } else {
                        throw new FilingException("bad file version");
                    }
                }
                else if (pType == VERSION_TYPE)
                {
                    mVersion = toInt(pContents);
                }
                else if (pType == BEST_MOVE_TYPE)
                {
                    // Values fill slots from index 0 in file order, so the file must hold at most
                    // MAX_POINTS values per table.
                    List<string> items = this.toItems(ref pContents);

                    int idx = 0;
                    foreach (string item in items)
                    {
                        int val = toInt(item);
                        mGame.mBestMoves[idx++] = val;
                    }
                }
                else if (pType == BEST_TIME_TYPE)
                {
                    List<string> items = this.toItems(ref pContents);

                    int idx = 0;
                    foreach (string item in items)
                    {
                        float val = toFloat(item);
                        mGame.mBestTimes[idx++] = val;
                    }
                }                
            }
        }
    }
}
