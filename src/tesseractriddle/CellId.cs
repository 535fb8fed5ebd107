/*
 * The eight cells, a negative and a positive side for each of the axes X, Y, Z and W; INVALID
 * marks none.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle {
  enum CellId {
    XN = 0, XP = 1,
		YN = 2, YP = 3,
		ZN = 4, ZP = 5,
		WN = 6, WP = 7,
		INVALID = -1
	}
}
