/*
 * Names the 24 ridges, one for each pair of cells on different axes; opposite cells such as XN and
 * XP share none.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle {
  enum RidgeId {
    WN_XN = 0,
    WN_XP = 1,
    WN_YN = 2,
    WN_YP = 3,
    WN_ZN = 4,
    WN_ZP = 5,
    WP_XN = 6,
    WP_XP = 7,
    WP_YN = 8,
    WP_YP = 9,
    WP_ZN = 10,
    WP_ZP = 11,
    XN_YN = 12,
    XN_YP = 13,
    XN_ZN = 14,
    XN_ZP = 15,
    XP_YN = 16,
    XP_YP = 17,
    XP_ZN = 18,
    XP_ZP = 19,
    YN_ZN = 20,
    YN_ZP = 21,
    YP_ZN = 22,
    YP_ZP = 23
  }

}
